using System;
using System.Runtime.InteropServices;

namespace MELSALIO.Imports
{
	public class Shell32
	{
		/// <summary>
		/// SHObjectProperties: the object is a file or folder path.
		/// </summary>
		public const uint SHOP_FILEPATH = 0x00000002;

		/// <summary>
		/// Shows the Properties window of a shell object, without waiting for it to close. A null
		/// page opens the first page.
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		public static extern bool SHObjectProperties(IntPtr hwnd, uint shopObjectType, string pszObjectName, string pszPropertyPage);
	}
}
