/*
 * Opens one media file as a named MCI device through a shared Core and tracks it. Open sends the
 * open command under the given alias, switches the device to millisecond time, turns on exact
 * seeking and caches the length as Duration. Position asks the device each time it is read. Name
 * is the alias that every later command addresses, here and in Player and Volume.
 */
using System.Windows.Forms;

namespace MELSALIO.Controls.MediaPlayer.Players.MCI.Classes
{
    public class File
    {
        private Core m_oCore = null;
        private string m_strName = "";
        private string m_strFilePath = "";
        private ulong m_nDuration = 0u;
        private bool m_bOpened = false;

        // Properties

        public string Name { get { return m_strName; } }
        public string FilePath { get { return m_strFilePath; } }
        public bool Opened { get { return m_bOpened; } }
        public ulong Duration { get { return m_nDuration; } }
        /// <summary>
        /// Returns 0 when no file is open or the status query fails, so 0 can also be a real
        /// position at the start.
        /// </summary>
        public ulong Position { get { if (null == m_oCore) return 0; if (!this.m_bOpened) return 0; ulong n = 0; if (!m_oCore.Receive("status " + m_strName + " position", ref n)) return 0; return n; } }

        // Constructor

        public File(Core oCore)
        {
            m_oCore = oCore;
        }

        // Methods

        public bool Open(string strFilePath, string strName, IWin32Window oOwnerWindow)
        {
            if (null == m_oCore) return false;
            try
            {
                // Reopening first closes the current alias. If that close fails, Open fails and
                // the old file stays open.
                if (this.m_bOpened) if (!Close()) return false;
                // With an owner window, the video is drawn as a child of that window, whose handle
                // is written as a decimal number.
                string strParent = oOwnerWindow != null ? " parent " + oOwnerWindow.Handle.ToInt64().ToString() + " style child" : "";
                if (!m_oCore.Send("open \"" + strFilePath + "\" type mpegvideo alias " + strName + strParent)) return false;
                // Milliseconds must be set before the length is read, otherwise Duration comes
                // back in the device's default units.
                // On failure here the device is already open, so its alias is closed again.
                if (!m_oCore.Send("set " + strName + " time format milliseconds") || !m_oCore.Send("set " + strName + " seek exactly on")
                    || !m_oCore.Receive("status " + strName + " length", ref m_nDuration))
                {
                    m_oCore.Send("close " + strName);
                    return false;
                }
                // Name, FilePath and Opened change only after every step has succeeded. When the
                // length reply is not a number, Duration is left at 0, because TryParse clears its
                // output.
                m_strName = strName;
                m_strFilePath = strFilePath;
                m_bOpened = true;
                return true;
            }
            catch
            {
            }
            return false;
        }

        public bool Close()
        {
            try
            {
                if (null == m_oCore) return false;
                // Closing when nothing is open counts as success.
                if (!m_bOpened) return true;
                if (!m_oCore.Send("close " + this.m_strName)) return false;
                // Opened stays true when the close command fails. Name and FilePath are kept after
                // a successful close.
                m_bOpened = false;
                return true;
            }
            catch
            {
            }
            return false;
        }
    }
}
