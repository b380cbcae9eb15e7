using System;
using System.Drawing;
using System.Text;

namespace GTFramework.Helpers
{
	public enum LinkedWindowType
	{
		/// <summary>
		/// Окно неизвестного вида
		/// </summary>
		Default
	}

	/// <summary>
	/// Окно, принимающее таскер: то, что находится в точке экрана
	/// </summary>
	public class TikerArgs
	{
		public TikerArgs(Point screenPoint)
		{
			WindowPtr = WindowsAPI.GetAncestor(WindowsAPI.WindowFromPoint(screenPoint), WindowsAPI.GA_ROOT);
			var caption = new StringBuilder(256);
			WindowsAPI.GetWindowText(WindowPtr, caption, caption.Capacity);
			WindowCaption = caption.ToString();
			WindowKind = LinkedWindowType.Default;
		}

		public IntPtr WindowPtr { get; private set; }
		public string WindowCaption { get; private set; }
		public LinkedWindowType WindowKind { get; private set; }
	}
}
