// Stand-in for the system wave output volume (Classes/VolumeControl/Volume.cs, winmm waveOutGetVolume and
// waveOutSetVolume), compiled off Windows, where there is no winmm. It keeps the level for the process.
using System;

namespace MELSALIO.Classes.VolumeControl
{
    public class Volume
    {
        private static int m_nVolume = 0xFFFF;

        public static int GetVolume()
        {
            return m_nVolume;
        }

        /// <summary>
        /// Keeps the level as the device would, cut to 0..65535.
        /// </summary>
        public static void SetVolume(int nVolume)
        {
            m_nVolume = (int)((UInt32)nVolume & 0xFFFF);
        }
    }
}
