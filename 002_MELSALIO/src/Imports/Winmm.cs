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
        static extern public Int32 mciSendString(String strCommand, StringBuilder strReturn, Int32 iReturnLength, IntPtr hwndCallback);

        /// <summary>
        /// The wave output volume: the left channel in the low word, the right one in the high
        /// word, each 0..0xFFFF. A zero handle means the first device.
        /// </summary>
        [DllImport("winmm", EntryPoint = "waveOutGetVolume")]
        static extern public Int32 waveOutGetVolume(IntPtr hwo, out UInt32 dwVolume);

        [DllImport("winmm", EntryPoint = "waveOutSetVolume")]
        static extern public Int32 waveOutSetVolume(IntPtr hwo, UInt32 dwVolume);
    }
}
