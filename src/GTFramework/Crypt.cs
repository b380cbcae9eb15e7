using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GTFramework
{
	internal static class Crypt
	{
		public static byte[] Encrypt(byte[] data, string password)
		{
			var rd = Rijndael.Create();
			var pdb = new PasswordDeriveBytes(password, null);

			var key = pdb.GetBytes(16);
			var iv = new byte[16];

			var ict = rd.CreateEncryptor(key, iv);
			var memoryStream = new MemoryStream();
			var cryptoStream = new CryptoStream(memoryStream, ict, CryptoStreamMode.Write);
			cryptoStream.Write(data, 0, data.Length);
			cryptoStream.FlushFinalBlock();

			return memoryStream.ToArray();
		}
		public static string Encrypt(string data, string password)
		{
			return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(data), password));
		}

		public static byte[] Decrypt(byte[] data, string password)
		{
			using (var s = new BinaryReader(InternalDecrypt(data, password)))
				return s.ReadBytes(data.Length);
		}
		public static string Decrypt(string data, string password)
		{
			using (var s = new StreamReader(InternalDecrypt(Convert.FromBase64String(data), password)))
				return s.ReadToEnd();
		}
		private static CryptoStream InternalDecrypt(byte[] data, string password)
		{
			var rd = Rijndael.Create();
			var pdb = new PasswordDeriveBytes(password, null);

			var key = pdb.GetBytes(16);
			var iv = new byte[16];
			
			var dct = rd.CreateDecryptor(key, iv);
			var ms = new MemoryStream(data);
			var cryptoStream = new CryptoStream(ms, dct, CryptoStreamMode.Read);

			return cryptoStream;
		}

	}
}
