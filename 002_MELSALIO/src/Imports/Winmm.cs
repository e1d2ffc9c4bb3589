using System;
using System.Text;
using System.Runtime.InteropServices;

namespace MELSALIO.Imports
{
    //****************************************************************************
    //
    //****************************************************************************
    public class Winmm
    {
        /// <summary>
        /// Resolves to winmm.dll. The MCI status text is written into strReturn, up to
        /// iReturnLength characters.
        /// </summary>
        [DllImport("winmm", EntryPoint = "mciSendString")]
        static extern public Int64 mciSendString(String strCommand, StringBuilder strReturn, Int32 iReturnLength, IntPtr hwndCallback);
    }
}
