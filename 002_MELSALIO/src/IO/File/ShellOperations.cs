using System;
using MELSALIO.Imports;

namespace MELSALIO.IO.File {
	/// <summary>
	/// Shell actions on files.
	/// </summary>
	public class ShellOperations {
		/// <summary>
		/// Opens the shell's Properties window of a file or folder; false when it cannot be shown.
		/// </summary>
		public static bool ShowPropertiesDiaog(string sPath) {
			return Shell32.SHObjectProperties(IntPtr.Zero, Shell32.SHOP_FILEPATH, sPath, null);
		}
	}
}
