/*
 * Declares ole32's CoInitialize, which initialises COM on the calling thread.
 */
using System;
using System.Runtime.InteropServices;

namespace MELSALIO.Imports
{
	public class Ole32
	{
		[DllImport("ole32.dll")] public static extern int CoInitialize(IntPtr oPtrReserved);
	}
}
