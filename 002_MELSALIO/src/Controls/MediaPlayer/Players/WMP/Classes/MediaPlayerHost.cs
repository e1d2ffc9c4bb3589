/*
 * Hosts a Windows Media Player ActiveX control in a Windows Forms AxHost and puts a guarded
 * wrapper around it. When the control is created, AttachInterfaces wraps the OCX and its controls
 * object into typed interfaces. Every other member checks those references and swallows COM
 * exceptions, returning false, 0 or an empty string instead. Open loads a URL and caches the
 * current media, which Duration reads, and resets the cached seek capability that Seek probes
 * lazily. Positions and durations cross this class in milliseconds and are converted to and from
 * the player's seconds.
 */
using System.Windows.Forms;
using System.Drawing.Design;

using MELSALIO.MediaPlayer.Interop.WMP;

namespace MELSALIO.Controls.MediaPlayer.Players.WMP.Classes
{
    public class MediaPlayerHost : AxHost
    {
        #region Data Members and related
        public static string[] c_strProgIDs = new string[] { "WMPlayer.OCX.7" };
        /// <summary>
        /// Typed player interface set in AttachInterfaces; when it is null, the members below fall
        /// back to their defaults.
        /// </summary>
        IMediaPlayer m_oPlayer = null;
        IMediaControls m_oControls = null;
        /// <summary>
        /// Media wrapper taken in Open after the URL is set and cleared in AttachInterfaces, so
        /// Duration reports 0 until a file is opened.
        /// </summary>
        IMediaData m_oMedia = null;
        /// <summary>
        /// Three-state cache for whether currentPosition can be set: -1 not yet probed, 0 known
        /// unavailable, 1 available.
        /// </summary>
        static int c_nCapsUnknown = -1;
        static int c_nCapsUnavailable = 0;
        static int c_nCapsAvailable = 1;
        int m_nCapsSeek = c_nCapsUnknown;

        /// <summary>
        /// Names the integer play-state codes; playState exposes the raw int, and its failure value
        /// 0 matches wmppsUndefined.
        /// </summary>
        public enum PlayStates
        {
            wmppsUndefined = 0,
            wmppsStopped = 1,
            wmppsPaused = 2,
            wmppsPlaying = 3,
            wmppsScanForward = 4,
            wmppsScanReverse = 5,
            wmppsBuffering = 6,
            wmppsWaiting = 7,
            wmppsMediaEnded = 8,
            wmppsTransitioning = 9,
            wmppsReady = 10,
            wmppsReconnecting = 11,
            wmppsLast = 12
        };
        #endregion

        public MediaPlayerHost(string strClsid) : base(strClsid)
        {
        }

        /// <summary>
        /// AxHost calls this once the ActiveX control exists. The media cache is cleared first,
        /// then the OCX is wrapped as IMediaPlayer and its controls object as IMediaControls, in
        /// that order because the second wrap reads controls from the first.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                m_oMedia = null;
                this.m_oPlayer = (IMediaPlayer)MELSALIO.Classes.Wrappers.COM.COMWrapper.Wrap(this.GetOcx(), typeof(IMediaPlayer));
                this.m_oControls = (IMediaControls)MELSALIO.Classes.Wrappers.COM.COMWrapper.Wrap(this.m_oPlayer.controls, typeof(IMediaControls));
            }
            catch
            {
                // Any failure leaves both references null, so IsValid reports false rather than a
                // half-attached state.
                this.m_oPlayer = null;
                this.m_oControls = null;
            }
        }

        /// <summary>
        /// True only when both wraps succeeded; Play, Pause, Stop, Seek and Position depend on the
        /// controls object.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return (null != this.m_oPlayer) && (null != m_oControls);
            }
        }

        public string URL
        {
            get
            {
                // Each property below follows this pattern: with no player, or when the COM call
                // throws, the getter returns a default (empty string, false or 0) and the setter
                // does nothing.
                if (null == this.m_oPlayer) return "";
                try
                {
                    return this.m_oPlayer.URL;
                }
                catch
                {
                    return "";
                }
            }
            set
            {
                // Routed through Open so the media cache and seek capability are refreshed with
                // the new URL; Open's success flag is dropped.
                this.Open(value);
            }
        }

        public string uiMode
        {
            get
            {
                if (null == this.m_oPlayer) return "";
                try
                {
                    return this.m_oPlayer.uiMode;
                }
                catch
                {
                    return "";
                }
            }
            set
            {
                if (null == this.m_oPlayer) return;
                try
                {
                    this.m_oPlayer.uiMode = value;
                }
                catch
                {
                }
            }
        }

        public bool enabled
        {
            get
            {
                if (null == this.m_oPlayer) return false;
                try
                {
                    return this.m_oPlayer.enabled;
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                if (null == this.m_oPlayer) return;
                try
                {
                    this.m_oPlayer.enabled = value;
                }
                catch
                {
                }
            }
        }

        public bool enableContextMenu
        {
            get
            {
                if (null == this.m_oPlayer) return false;
                try
                {
                    return this.m_oPlayer.enableContextMenu;
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                if (null == this.m_oPlayer) return;
                try
                {
                    this.m_oPlayer.enableContextMenu = value;
                }
                catch
                {
                }
            }
        }

        public bool fullScreen
        {
            get
            {
                if (null == this.m_oPlayer) return false;
                try
                {
                    return this.m_oPlayer.fullScreen;
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                if (null == this.m_oPlayer) return;
                try
                {
                    this.m_oPlayer.fullScreen = value;
                }
                catch
                {
                }
            }
        }

        public bool stretchToFit
        {
            get
            {
                if (null == this.m_oPlayer) return false;
                try
                {
                    return this.m_oPlayer.stretchToFit;
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                if (null == this.m_oPlayer) return;
                try
                {
                    this.m_oPlayer.stretchToFit = value;
                }
                catch
                {
                }
            }
        }

        public bool windowlessVideo
        {
            get
            {
                if (null == this.m_oPlayer) return false;
                try
                {
                    return this.m_oPlayer.windowlessVideo;
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                if (null == this.m_oPlayer) return;
                try
                {
                    this.m_oPlayer.windowlessVideo = value;
                }
                catch
                {
                }
            }
        }

        public int playState
        {
            get
            {
                if (null == this.m_oPlayer) return 0;
                try
                {
                    return this.m_oPlayer.playState;
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Sets the player's URL, then wraps its currentMedia for Duration and marks seek
        /// capability unknown so it is probed again for this media. Returns false with no player or
        /// when any step throws, and in that case m_oMedia keeps its previous value.
        /// </summary>
        public bool Open(string strFilePath)
        {
            if (null == this.m_oPlayer) return false;
            try
            {
                this.m_oPlayer.URL = strFilePath;
                this.m_oMedia = (IMediaData)MELSALIO.Classes.Wrappers.COM.COMWrapper.Wrap(this.m_oPlayer.currentMedia, typeof(IMediaData));
                m_nCapsSeek = c_nCapsUnknown;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Play, Pause and Stop forward to the controls object and return true only when that call
        /// returns without throwing; false also covers controls that were never attached.
        /// </summary>
        public bool Play()
        {
            try
            {
                if (null == this.m_oControls) return false;
                this.m_oControls.play();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Pause()
        {
            try
            {
                if (null == this.m_oControls) return false;
                this.m_oControls.pause();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Stop()
        {
            try
            {
                if (null == this.m_oControls) return false;
                this.m_oControls.stop();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Takes the target position in milliseconds. The first call after Open asks the controls
        /// whether currentPosition is available and caches a yes. A no leaves the cache unknown, so
        /// the next call asks again. An exception marks seeking unavailable, and later calls return
        /// false until Open resets it.
        /// </summary>
        public bool Seek(double dPosition)
        {
            try
            {
                if (null != this.m_oControls)
                {
                    if (m_nCapsSeek == c_nCapsUnavailable) return false;
                    if (m_nCapsSeek == c_nCapsUnknown)
                    {
                        bool bIsAvail = this.m_oControls.get_isAvailable("currentPosition");
                        if (bIsAvail) m_nCapsSeek = c_nCapsAvailable;
                    }
                    if (m_nCapsSeek == c_nCapsAvailable)
                    {
                        // The player works in seconds: a request of 90000 ms sets currentPosition
                        // to 90.
                        m_oControls.currentPosition = dPosition / 1000;
                        return true;
                    }
                }
            }
            catch
            {
                m_nCapsSeek = c_nCapsUnavailable;
            }
            return false;
        }

        /// <summary>
        /// Reads the position in milliseconds (2.5 s becomes 2500) and returns 0 when the controls
        /// are missing or the read fails; the setter goes through Seek and discards its result.
        /// </summary>
        public double Position
        {
            get
            {
                try
                {
                    if (null != m_oControls) return 1000 * m_oControls.currentPosition;
                }
                catch
                {
                }
                return 0;
            }
            set
            {
                this.Seek(value);
            }
        }

        /// <summary>
        /// Length of the media cached by Open, converted from seconds to milliseconds; 0 if nothing
        /// was opened or the read throws.
        /// </summary>
        public double Duration
        {
            get
            {
                try
                {
                    if (null != m_oMedia) return 1000 * m_oMedia.duration;
                }
                catch
                {
                }
                return 0;
            }
        }
    }
}
