using System;
using System.Runtime.InteropServices;

namespace MELSALIO.Imports
{
	/// <summary>
	/// Some useful P/Invoke functions from Kernel32.dll
	/// </summary>
	public class Kernel32
	{
		[ DllImport( "kernel32", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, SetLastError = true ) ]
		public static extern IntPtr LoadLibrary(
				string lpFileName
		);
		
		/// <summary>
		/// Export names are ANSI in the module's table, so the name is marshalled as ANSI.
		/// </summary>
		[ DllImport( "kernel32", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, SetLastError = true ) ]
		public static extern IntPtr GetProcAddress(
				IntPtr hModule,
				string lpProcName
		);
		
		[ DllImport( "kernel32", EntryPoint = "FreeLibrary", SetLastError = true ) ]
		public static extern bool FreeLibrary(
				IntPtr hModule
		);
	}
}
