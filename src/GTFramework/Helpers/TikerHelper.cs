using System;
using System.Collections.Generic;

namespace GTFramework.Helpers
{
	/// <summary>
	/// Передаёт тикер в связанные окна
	/// </summary>
	public class TikerHelper
	{
		/// <summary>
		/// Набирает в каждом окне тикер и Enter
		/// </summary>
		public void SetTikers(List<TikerArgs> windows, string tiker)
		{
			foreach (var window in windows)
				foreach (var c in tiker + "\r")
					WindowsAPI.PostMessage(window.WindowPtr, WindowsAPI.WM_CHAR, (IntPtr)c, IntPtr.Zero);
		}
	}
}
