// Stand-in for the Windows Media Player ActiveX control (Players/WMP/Classes/MediaPlayerHost.cs, an AxHost),
// compiled off Windows, where no ActiveX control can be created and a shown AxHost hangs the program. A
// plain Control with the members WMP.MediaPlayer calls: Open reads the length of an AVI from its main
// header (any other file is refused) and starts it, as the control does by default; the position runs
// by the clock while playing, and pause, stop and seek act on it. Nothing is seen or heard.
// Common.GetClsidFromProgId finds it by its ProgId.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace MELSALIO.Controls.MediaPlayer.Players.WMP.Classes
{
    [ProgId("WMPlayer.OCX.7"), Guid("6BF52A52-394A-11D3-B153-00C04F79FAA6")]
    public class MediaPlayerHost : Control
    {
        public static string[] c_strProgIDs = new string[] { "WMPlayer.OCX.7" };

        public enum PlayStates
        {
            wmppsUndefined = 0,
            wmppsStopped = 1,
            wmppsPaused = 2,
            wmppsPlaying = 3,
            wmppsMediaEnded = 8,
            wmppsReady = 10
        };

        private PlayStates m_eState = PlayStates.wmppsUndefined;
        private double m_dDuration = 0;
        private double m_dStart = 0;
        private DateTime m_oStarted;

        public MediaPlayerHost(string strClsid)
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public bool IsValid { get { return true; } }
        public string uiMode { get; set; }
        public bool enabled { get; set; }
        public bool enableContextMenu { get; set; }
        public bool fullScreen { get; set; }
        public bool stretchToFit { get; set; }
        public bool windowlessVideo { get; set; }

        /// <summary>
        /// At the end of the item the state turns to MediaEnded and the position back to 0, as
        /// the control does.
        /// </summary>
        public int playState
        {
            get
            {
                if (PlayStates.wmppsPlaying == m_eState && m_dStart + (DateTime.UtcNow - m_oStarted).TotalMilliseconds >= m_dDuration)
                {
                    m_dStart = 0;
                    m_eState = PlayStates.wmppsMediaEnded;
                }
                return (int)m_eState;
            }
        }

        /// <summary>
        /// An empty path closes the current item. The length is dwMicroSecPerFrame times
        /// dwTotalFrames of the "avih" header that opens an AVI's "hdrl" list.
        /// </summary>
        public bool Open(string strFilePath)
        {
            m_eState = PlayStates.wmppsUndefined;
            m_dDuration = 0;
            m_dStart = 0;
            if (0 == strFilePath.Length) return true;
            try
            {
                using (FileStream oStream = System.IO.File.OpenRead(strFilePath))
                {
                    byte[] arHeader = new BinaryReader(oStream).ReadBytes(56);
                    if (arHeader.Length < 56 || "RIFF" != Encoding.ASCII.GetString(arHeader, 0, 4) || "AVI LIST" != Encoding.ASCII.GetString(arHeader, 8, 8)
                        || "hdrlavih" != Encoding.ASCII.GetString(arHeader, 20, 8)) return false;
                    m_dDuration = (double)BitConverter.ToUInt32(arHeader, 32) * BitConverter.ToUInt32(arHeader, 48) / 1000;
                }
            }
            catch
            {
                return false;
            }
            return Play();
        }

        public bool Play()
        {
            if (0 == m_dDuration) return false;
            if (PlayStates.wmppsPlaying != (PlayStates)playState) m_oStarted = DateTime.UtcNow;
            m_eState = PlayStates.wmppsPlaying;
            return true;
        }

        public bool Pause()
        {
            if (0 == m_dDuration) return false;
            if (PlayStates.wmppsPlaying != (PlayStates)playState) return true;
            m_dStart = Position;
            m_eState = PlayStates.wmppsPaused;
            return true;
        }

        public bool Stop()
        {
            if (0 == m_dDuration) return false;
            m_dStart = 0;
            m_eState = PlayStates.wmppsStopped;
            return true;
        }

        public bool Seek(double dPosition)
        {
            if (0 == m_dDuration) return false;
            m_dStart = Math.Max(0, Math.Min(dPosition, m_dDuration));
            m_oStarted = DateTime.UtcNow;
            return true;
        }

        /// <summary>
        /// Milliseconds, as the host reports them.
        /// </summary>
        public double Position
        {
            get
            {
                if (PlayStates.wmppsPlaying != (PlayStates)playState) return m_dStart;
                return Math.Min(m_dStart + (DateTime.UtcNow - m_oStarted).TotalMilliseconds, m_dDuration);
            }
        }

        public double Duration { get { return m_dDuration; } }
    }
}
