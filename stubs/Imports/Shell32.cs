// Stand-in for shell32 (002_MELSALIO/src/Imports/Shell32.cs), compiled off Windows, where the shell's
// Properties window does not exist. SHObjectProperties shows the file's or folder's properties read
// through System.IO in a small window of its own.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MELSALIO.Imports
{
	public class Shell32
	{
		public const uint SHOP_FILEPATH = 0x00000002;

		/// <summary>
		/// Opens a modeless window listing name, folder, size, dates and attributes of the path;
		/// false, as on Windows, when the path is neither a file nor a folder.
		/// </summary>
		public static bool SHObjectProperties( IntPtr hwnd, uint shopObjectType, string pszObjectName, string pszPropertyPage )
		{
			FileSystemInfo oInfo = System.IO.File.Exists( pszObjectName ) ? (FileSystemInfo)new FileInfo( pszObjectName ) : new DirectoryInfo( pszObjectName );
			if ( shopObjectType != SHOP_FILEPATH || !oInfo.Exists )
				return false;

			string sText = "Name:\t" + oInfo.Name + "\r\nFolder:\t" + Path.GetDirectoryName( oInfo.FullName );
			if ( oInfo is FileInfo )
				sText += "\r\nSize:\t" + ( (FileInfo)oInfo ).Length.ToString( "#,0" ) + " bytes";
			sText += "\r\nCreated:\t" + oInfo.CreationTime + "\r\nModified:\t" + oInfo.LastWriteTime +
				"\r\nAccessed:\t" + oInfo.LastAccessTime + "\r\nAttributes:\t" + oInfo.Attributes;

			Form oForm = new Form();
			oForm.Text = oInfo.Name + " Properties";
			oForm.ClientSize = new Size( 420, 150 );
			oForm.StartPosition = FormStartPosition.CenterScreen;
			oForm.MinimizeBox = false;
			TextBox oBox = new TextBox();
			oBox.Multiline = true;
			oBox.ReadOnly = true;
			oBox.Dock = DockStyle.Fill;
			oBox.Text = sText;
			oForm.Controls.Add( oBox );
			oForm.Show();
			return true;
		}
	}
}
