// Stand-in for kernel32's module loader (Imports/Kernel32.cs), compiled off Windows, where no DLL can be
// loaded. It loads the stand-in codec modules of stubs/codecs/: small text files whose "clsid=" line names
// the COM class they serve. Their DllRegisterServer / DllUnregisterServer write / delete
// HKCR\CLSID\{clsid}\InprocServer32 = module path, which is what a registered filter leaves behind.
// Any other file is not a module here: LoadLibrary answers IntPtr.Zero.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace MELSALIO.Imports
{
	public class Kernel32
	{
		/// <summary>
		/// An export of a stand-in module; called through User32.CallWindowProc as its pointer.
		/// </summary>
		private delegate IntPtr Export( IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam );
		
		private class Module
		{
			public string Path;
			public string CLSID;
			public List<Export> Exports = new List<Export>();
		}
		
		private static readonly Dictionary<IntPtr, Module> m_oModules = new Dictionary<IntPtr, Module>();
		private static int m_iLastHandle = 0;
		
		public static IntPtr LoadLibrary( string lpFileName )
		{
			if ( !File.Exists( lpFileName ) )
				return IntPtr.Zero;
			foreach ( string strLine in File.ReadAllLines( lpFileName ) ) {
				if ( !strLine.StartsWith( "clsid=" ) )
					continue;
				lock ( m_oModules ) {
					IntPtr hModule = new IntPtr( ++m_iLastHandle );
					m_oModules[ hModule ] = new Module { Path = Path.GetFullPath( lpFileName ), CLSID = strLine.Substring( 6 ).Trim() };
					return hModule;
				}
			}
			return IntPtr.Zero;
		}
		
		public static IntPtr GetProcAddress( IntPtr hModule, string lpProcName )
		{
			Module oModule;
			lock ( m_oModules ) {
				if ( !m_oModules.TryGetValue( hModule, out oModule ) )
					return IntPtr.Zero;
			}
			string strKey = @"CLSID\" + oModule.CLSID;
			Export oExport;
			if ( lpProcName == "DllRegisterServer" ) {
				oExport = delegate {
					using ( Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey( strKey + @"\InprocServer32" ) )
						oKey.SetValue( "", oModule.Path );
					return IntPtr.Zero;
				};
			} else if ( lpProcName == "DllUnregisterServer" ) {
				oExport = delegate {
					Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree( strKey, false );
					return IntPtr.Zero;
				};
			} else
				return IntPtr.Zero;
			// The module keeps its exports alive until it is freed, as a loaded DLL keeps its code.
			oModule.Exports.Add( oExport );
			return Marshal.GetFunctionPointerForDelegate( oExport );
		}
		
		public static bool FreeLibrary( IntPtr hModule )
		{
			lock ( m_oModules )
				return m_oModules.Remove( hModule );
		}
	}
}
