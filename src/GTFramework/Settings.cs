using System;
using System.IO;
using System.Xml.Serialization;
using System.Linq;
using System.Net;

namespace GTFramework
{
	public class Settings
	{
		public static Settings Default { get; set; } = new Settings();
		public string SettingsPath { get { return "GT_ChatSettings"; } }

		public string Login { get; set; }
		public ushort ID { get; set; }
		private static readonly string MYPASS = "PLACEHOLDER_SETTINGS_PASSWORD";
		[XmlIgnore]
		public string Password { get; set; }
		public string Passwords { get { return Crypt.Encrypt(Password, MYPASS); } set { Password = Crypt.Decrypt(value, MYPASS); } }
		public XMLIPEndPoint REP_UDP { get; set; }
		public XMLIPEndPoint REP_TCP { get; set; }
		public ushort LEP_UDP { get; set; }
		public ushort LEP_TCP { get; set; }
		public bool UseUDP { get; set; }
		public string UpdateFile { get; set; }
		public string UpdateFileVersionS { get { return UpdateFileVersion.ToString(); } set { UpdateFileVersion = Version.Parse(value); } }
		[XmlIgnore]
		public Version UpdateFileVersion { get; set; }
		[XmlIgnore]
        public Version UpdaterVersion { get; set; }
        public string UpdaterVersionS { get { return UpdaterVersion.ToString(); } set { UpdaterVersion = Version.Parse(value); } }
		public bool FirstLunchAfterUpdate { get; set; }
		public int Delay { get; set; }

		public Settings()
		{
			Delay = 30;
			FirstLunchAfterUpdate = true;
			Login = "";
			Password = "";
			REP_UDP = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 9000);
			UpdateFile = "";
			UpdateFileVersion = Version.Parse("1.0");
			UpdaterVersion = Version.Parse("1.0");
            LEP_UDP = 9010;
            LEP_TCP = 9011;
			Default = this;
		}
		public void Save(string FileName = "Settings.config")
		{
			var SR = new XmlSerializer(GetType());
			try
			{
				using (FileStream s = new FileStream(FileName, FileMode.Create, FileAccess.Write))
				{
					SR.Serialize(s, this);
				}
			}
			catch (Exception)
			{
				
			}
		}

		public static Settings Load(string FileName = "Settings.config")
		{
			if (!File.Exists(FileName))
				return new Settings();
			XmlSerializer xs = new XmlSerializer(typeof(Settings));
			using (FileStream s = new FileStream(FileName, FileMode.Open, FileAccess.Read))
				return (Settings)xs.Deserialize(s);
		}
	}
}
