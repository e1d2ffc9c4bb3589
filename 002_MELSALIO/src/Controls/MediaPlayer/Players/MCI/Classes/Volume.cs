/*
 * Keeps the audio settings of one File and pushes each change to the device as an MCI setaudio
 * command through the shared Core. Getters return the cached values and never query the device.
 * Open and Close only bind or drop the File and resend nothing, so after a new file is bound the
 * device and the cache can differ until each setting is assigned again. Balance is turned into
 * left and right volumes through those two setters.
 */
using System;
using System.Globalization;

namespace MELSALIO.Controls.MediaPlayer.Players.MCI.Classes
{
    public class Volume
    {
        private Core m_oCore = null;
        private File m_oFile = null;
        private bool m_bMuteAll = false;
        private bool m_bMuteLeft = false;
        private bool m_bMuteRight = false;
        /// <summary>
        /// Volumes, treble and bass use 0 to 1000, starting at 1000. Balance uses -1000 to 1000,
        /// with 0 centred.
        /// </summary>
        private int m_nVolumeRight = 1000;
        private int m_nVolumeLeft = 1000;
        private int m_nVolumeTotal = 1000;
        private int m_nVolumeTreble = 1000;
        private int m_nVolumeBass = 1000;
        private int m_nBalance = 0;

        // Properties

        public bool MuteAll { get { return m_bMuteAll; } set { if (m_oFile == null || null == m_oCore) return; m_bMuteAll = value; if (m_bMuteAll) m_oCore.Send("setaudio " + m_oFile.Name + " off"); else m_oCore.Send("setaudio " + m_oFile.Name + " on"); } }
        public bool MuteLeft { get { return m_bMuteLeft; } set { if (m_oFile == null || null == m_oCore) return; m_bMuteLeft = value; if (m_bMuteLeft) m_oCore.Send("setaudio " + m_oFile.Name + " left off"); else m_oCore.Send("setaudio " + m_oFile.Name + " left on"); } }
        public bool MuteRight { get { return m_bMuteRight; } set { if (m_oFile == null || null == m_oCore) return; m_bMuteRight = value; if (m_bMuteRight) m_oCore.Send("setaudio " + m_oFile.Name + " right off"); else m_oCore.Send("setaudio " + m_oFile.Name + " right on"); } }
        /// <summary>
        /// The value is clamped before it is cached, so 1500 is stored and sent as 1000, and -5 as
        /// 0.
        /// </summary>
        public int VolumeTotal { get { return m_nVolumeTotal; } set { if (m_oFile == null || m_oCore == null || !m_oFile.Opened) return; m_nVolumeTotal = Math.Min(Math.Max(0, value), 1000); m_oCore.Send("setaudio " + m_oFile.Name + " volume to " + m_nVolumeTotal.ToString(NumberFormatInfo.InvariantInfo)); } }
        public int VolumeLeft { get { return m_nVolumeLeft; } set { if (m_oFile == null || m_oCore == null || !m_oFile.Opened) return; m_nVolumeLeft = Math.Min(Math.Max(0, value), 1000); m_oCore.Send("setaudio " + m_oFile.Name + " left volume to " + m_nVolumeLeft.ToString(NumberFormatInfo.InvariantInfo)); } }
        public int VolumeRight { get { return m_nVolumeRight; } set { if (m_oFile == null || m_oCore == null || !m_oFile.Opened) return; m_nVolumeRight = Math.Min(Math.Max(0, value), 1000); m_oCore.Send("setaudio " + m_oFile.Name + " right volume to " + m_nVolumeRight.ToString(NumberFormatInfo.InvariantInfo)); } }
        public int VolumeTreble { get { return m_nVolumeTreble; } set { if (m_oFile == null || m_oCore == null || !m_oFile.Opened) return; m_nVolumeTreble = Math.Min(Math.Max(0, value), 1000); m_oCore.Send("setaudio " + m_oFile.Name + " treble to " + m_nVolumeTreble.ToString(NumberFormatInfo.InvariantInfo)); } }
        public int VolumeBass { get { return m_nVolumeBass; } set { if (m_oFile == null || m_oCore == null || !m_oFile.Opened) return; m_nVolumeBass = Math.Min(Math.Max(0, value), 1000); m_oCore.Send("setaudio " + m_oFile.Name + " bass to " + m_nVolumeBass.ToString(NumberFormatInfo.InvariantInfo)); } }
        /// <summary>
        /// A negative balance lowers the right side and a positive one lowers the left. For
        /// example, -300 gives left 1000 and right 700, and 250 gives left 750 and right 1000. Each
        /// side goes through its own setter, so two commands are sent and any earlier VolumeLeft or
        /// VolumeRight value is overwritten.
        /// </summary>
        public int Balance { get { return m_nBalance; } set { if (m_oFile == null || m_oCore == null || !m_oFile.Opened) return; m_nBalance = Math.Min(Math.Max(-1000, value), 1000); if (m_nBalance < 0) { this.VolumeLeft = 1000; this.VolumeRight = 1000 + m_nBalance; } else { this.VolumeLeft = 1000 - m_nBalance; this.VolumeRight = 1000; } } }

        // Constructor

        public Volume(Core oCore)
        {
            m_oCore = oCore;
        }

        // Methods

        public bool Open(File oFile)
        {
            // No cached setting is sent to the newly bound file.
            m_oFile = oFile;
            return true;
        }

        public bool Close()
        {
            m_oFile = null;
            return true;
        }
    }
}
