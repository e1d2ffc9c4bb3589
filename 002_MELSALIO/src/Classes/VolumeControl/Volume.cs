using System;
using MELSALIO.Imports;

namespace MELSALIO.Classes.VolumeControl
{
    /// <summary>
    /// The system wave output volume, 0..65535, set on both channels alike.
    /// </summary>
    public class Volume
    {
        /// <summary>
        /// The left channel's level.
        /// </summary>
        public static int GetVolume()
        {
            UInt32 nVolume = 0;
            Winmm.waveOutGetVolume(IntPtr.Zero, out nVolume);
            return (int)(nVolume & 0xFFFF);
        }

        public static void SetVolume(int nVolume)
        {
            UInt32 nChannel = (UInt32)nVolume & 0xFFFF;
            Winmm.waveOutSetVolume(IntPtr.Zero, nChannel | (nChannel << 16));
        }
    }
}
