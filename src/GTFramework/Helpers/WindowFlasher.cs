using System;
using System.Runtime.InteropServices;

namespace GTFramework.Helpers
{
	/// <summary>
	/// Мигание окна на панели задач
	/// </summary>
	public static class WindowFlasher
	{
		/// <summary>
		/// Флаги FLASHWINFO.dwFlags
		/// </summary>
		public enum FlashMode : uint
		{
			Stop = 0,
			/// <summary>FLASHW_ALL | FLASHW_TIMER: заголовок и кнопка, пока не остановят</summary>
			FlashAllContinuously = 3 | 4
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct FLASHWINFO
		{
			public uint cbSize;
			public IntPtr hwnd;
			public FlashMode dwFlags;
			public uint uCount;
			public uint dwTimeout;
		}

		[DllImport("user32.dll")]
		private static extern bool FlashWindowEx(ref FLASHWINFO info);

		public static bool FlashWindowEx(IntPtr handle, FlashMode mode)
		{
			var info = new FLASHWINFO
			{
				cbSize = (uint)Marshal.SizeOf(typeof(FLASHWINFO)),
				hwnd = handle,
				dwFlags = mode,
				uCount = uint.MaxValue
			};
			return FlashWindowEx(ref info);
		}
	}
}
