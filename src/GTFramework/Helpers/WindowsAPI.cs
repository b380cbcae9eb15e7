using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace GTFramework.Helpers
{
	/// <summary>
	/// Функции user32, которыми пользуются помощники
	/// </summary>
	public static class WindowsAPI
	{
		internal const uint GA_ROOT = 2;
		internal const uint WM_CHAR = 0x0102;

		[DllImport("user32.dll")]
		public static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		internal static extern IntPtr WindowFromPoint(Point point);

		[DllImport("user32.dll")]
		internal static extern IntPtr GetAncestor(IntPtr hWnd, uint flags);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		internal static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		internal static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
	}
}
