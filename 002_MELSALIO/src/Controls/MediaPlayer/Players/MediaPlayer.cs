/*
 * Hosts one of three playback backends (an MCI audio player, a WMP media player or a Flash player)
 * inside one black control, and forwards the MediaPlayerBase calls to whichever backend opened the
 * current file. Open picks the backend by the file's extension, creates each backend lazily on
 * first use and raises it above the others; later calls go through m_oCurrentPlayer. A 20 ms timer
 * polls the active backend to apply a pending start seek and to raise PlayEnded near the end. The
 * m_bStoppedManually flag, set by Open, Stop and Close and cleared by Play, Pause and Seek, keeps
 * that event from repeating on every tick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using MELSALIO.Controls.MediaPlayer.Players.MCI;
using MELSALIO.Controls.MediaPlayer.Players.WMP;
using MELSALIO.Controls.MediaPlayer.Players.SWF;

namespace MELSALIO.Controls.MediaPlayer.Players
{
    public class MediaPlayer : MELSALIO.Controls.UserControl, MELSALIO.Controls.MediaPlayer.Players.MediaPlayerBase
    {
        public MediaPlayer()
        {
            InitializeComponent();

            this.BackColor = System.Drawing.Color.Black;

            // The timer runs from construction on, before any file is open; each tick returns at
            // once until m_oCurrentPlayer is set.
            m_oTimer.Interval = 20;
            m_oTimer.Tick += new EventHandler(timer_Tick);
            m_oTimer.Enabled = true;
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MediaPlayer";
            this.Size = new System.Drawing.Size(441, 376);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Path last opened successfully; Open resets it to empty before trying the backends.
        /// </summary>
        private string m_sCurrentFile = "";
        /// <summary>
        /// Duration cached from the active backend; 0 means not yet known, which makes Duration and
        /// the timer ask the backend again.
        /// </summary>
        private double m_dCurrentDuration = 0;
        /// <summary>
        /// Pending start position as a fraction of the duration, applied by PerformFirstSeek; 0 or
        /// less means none is pending.
        /// </summary>
        private double m_dCurrentSeek = 0;

        /// <summary>
        /// The backend that opened the current file, one of the three fields below; every public
        /// member forwards to it and does nothing when it is null.
        /// </summary>
        private MediaPlayerBase m_oCurrentPlayer = null;

        /// <summary>
        /// True while PlayEnded must not be raised: after Open, Stop or Close, and right after the
        /// event itself fires.
        /// </summary>
        private bool m_bStoppedManually = false;

        //player MCI
        private AudioPlayer m_oPlayerMCI = null;

        //player WMP
        private WMP.MediaPlayer m_oPlayerWMP = null;

        //player SWF
        private FlashPlayer m_oPlayerSWF = null;

        private Timer m_oTimer = new Timer();

        /// <summary>
        /// Runs every 20 ms; any exception from the backends is swallowed, so a failing query only
        /// skips that tick.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (null == m_oCurrentPlayer)
                    return;

                if (m_oCurrentPlayer == m_oPlayerWMP)
                {
                    if (m_oPlayerWMP.PlayState ==
                     WMPLib.WMPPlayState.wmppsMediaEnded
                     || m_oPlayerWMP.PlayState == WMPLib.WMPPlayState.wmppsStopped
                     || m_oPlayerWMP.PlayState == WMPLib.WMPPlayState.wmppsReady)
                    {
                        // For WMP, an ended, stopped or ready state raises PlayEnded only when
                        // Open, Stop, Close or an end already raised did not set the manual-stop
                        // flag, and no Pause holds the file.
                        if (null != PlayEnded && !m_bStoppedManually && !m_oPlayerWMP.IsPaused)
                        {
                            m_bStoppedManually = true;
                            PlayEnded(this, null);
                        }
                    }
                }
                // The duration is asked for again on each tick until the backend reports a value
                // of at least 1.
                if (m_dCurrentDuration < 1)
                    m_dCurrentDuration = this.Duration;
 
                // Durations under 10 count as not usable yet, so neither the start seek nor the
                // end check runs until a longer duration is known.
                if (m_dCurrentDuration < 10)
                    return;


                // Retries a pending start seek on each tick until the backend reports that
                // playback has moved past it.
                this.PerformFirstSeek();

                double dPosition = this.Position;
                // Treats anything within 100 of the end as finished. For example, with a duration
                // of 60000 the event fires from position 59900 onward, once: the flag is set before
                // the handlers run, so a Play or Seek of theirs clears it again.
                if (dPosition >= this.m_dCurrentDuration-100)
                {
                    if (null != PlayEnded && !m_bStoppedManually)
                    {
                        m_bStoppedManually = true;
                        PlayEnded(this, null);
                    }
                }
                
            }
            catch
            {
            }
        }

        private void playerWMP_FullscreenChanged(object sender, EventArgs e)
        {
            ArrangeControls();
        }

        /// <summary>
        /// An empty path falls back to the current file, and audio is tried before SWF, the reverse
        /// of the order in Open; returns false when neither backend opens the file.
        /// </summary>
        private bool OpenNonWMP(string sPath)
        {
            try
            {
                if (sPath.Length < 1)
                    sPath = m_sCurrentFile;

                // Same extension key as in Open, so the same whole-extension match applies.
                string ext = Path.GetExtension(sPath).ToLower() + ";";
                //audio with MCI

                if (c_sFilterAUDIO.IndexOf(ext) >= 0)
                {
                    if (this.OpenMCI(sPath))
                        return true;
                }
                if (c_sFilterSWF.IndexOf(ext) >= 0)
                {
                    if (this.OpenSWF(sPath))
                        return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Creates the MCI backend on the first call and adds it as a full-size child only if it
        /// reports itself valid; an invalid instance stays stored, so every later call returns
        /// false without creating another.
        /// </summary>
        private bool OpenMCI(string sFilePath)
        {
            try
            {
                if (null == m_oPlayerMCI)
                {
                    this.SuspendLayout();

                    m_oPlayerMCI = new AudioPlayer();
                    if (null != m_oPlayerMCI && m_oPlayerMCI.IsValid)
                         this.AddViewControl(m_oPlayerMCI);

                    this.ResumeLayout();
                }

                if (!m_oPlayerMCI.IsValid)
                    return false;

                // Raising it above the other backends makes it the visible one among the stacked
                // children.
                m_oPlayerMCI.BringToFront();

                // The current player and file change only when the open succeeds; on failure the
                // previous backend stays current.
                if (m_oPlayerMCI.Open(sFilePath))
                {
                    m_oCurrentPlayer = m_oPlayerMCI;
                    m_sCurrentFile = sFilePath;
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Same create, validate, raise and open sequence as OpenMCI, for the Flash backend.
        /// </summary>
        private bool OpenSWF(string sFilePath)
        {
            try
            {
                if (null == m_oPlayerSWF)
                {
                    this.SuspendLayout();

                    m_oPlayerSWF = new FlashPlayer();
                    if (null != m_oPlayerSWF && m_oPlayerSWF.IsValid)
                         this.AddViewControl(m_oPlayerSWF);

                    this.ResumeLayout();
                }

                if (!m_oPlayerSWF.IsValid)
                    return false;

                m_oPlayerSWF.BringToFront();

                if (m_oPlayerSWF.Open(sFilePath))
                {
                    m_oCurrentPlayer = m_oPlayerSWF;
                    m_sCurrentFile = sFilePath;
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }


        /// <summary>
        /// Same sequence as OpenMCI, for the WMP backend, which also rearranges the children
        /// whenever its fullscreen state changes.
        /// </summary>
        private bool OpenWMP(string sFilePath)
        {
            try
            {
                if (null == m_oPlayerWMP)
                {
                    this.SuspendLayout();

                    m_oPlayerWMP = new WMP.MediaPlayer();
                    if (null != m_oPlayerWMP && m_oPlayerWMP.IsValid)
                    {
                        m_oPlayerWMP.FullscreenChanged += new EventHandler(playerWMP_FullscreenChanged);
                         this.AddViewControl(m_oPlayerWMP);
                    }
                    this.ResumeLayout();
                }

                if (!m_oPlayerWMP.IsValid)
                    return false;

                m_oPlayerWMP.BringToFront();

                if (m_oPlayerWMP.Open(sFilePath))
                {
                    m_oCurrentPlayer = m_oPlayerWMP;
                    m_sCurrentFile = sFilePath;
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Fills the whole client area and anchors all four sides, so the child keeps filling the
        /// control as it resizes; tab stop is turned off for it.
        /// </summary>
        private void AddViewControl(Control oControl)
        {
            oControl.Dock = DockStyle.None;
            oControl.Bounds = new System.Drawing.Rectangle(0, 0, this.Width, this.Height);
            oControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            oControl.TabStop = false;
            oControl.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(oControl);
        }

        /// <summary>
        /// Extension lists in the form "*.ext;". Only the SWF and AUDIO lists are consulted when
        /// opening here; any file they do not open goes to WMP.
        /// </summary>
        public const string c_sFilterOGG = "*.ogg;";
        public const string c_sFilterBASS = "*.aac;*.alac;*.als;*.ape;*.flac;*.m4a;*.mac;*.mpc;*.tta;*.wv;*.it;*.mo3;*.mod;*.mtm;*.s3m;*.s3d;*.umx;*.xm;";
        public const string c_sFilterSWF = "*.swf;";
        public const string c_sFilterFLV = "*.flv;";
        public const string c_sFilterDVD = "*.vob;*.ifo;";
        public const string c_sFilterGABEST = "*.mts;*.m2ts;*.ts;*.tp;*.tsbuffer;*.mp4;*.3gp;";
        public const string c_sFilterFFDSHOW = "*.h264;";
        public const string c_sFilterPLAYLIST = "*.pls;*.m3u;*.wpl;*.xspf;*.asx;*.wvx;*.wax;";
        public const string c_sFilterVIDEO = "*.avi;*.mpg;*.mpe;*.mpeg;*.wmv;*.asf;*.mov;*.dv;*.dv-avi;*.dvr-ms;*.m1v;*.mp2v;*.mpv2;*.wm;*.wmx;*.wmd;*.wmz;*.divx;*.xvid;*.dat;*.ogm;*.mts;*.m2ts;*.ts;*.tp;*.tsbuffer;*.mp4;*.3gp;*.h264;";
        public const string c_sFilterAUDIO = "*.cda;*.wav;*.mp3;*.mid;*.midi;*.rmi;*.mpa;*.mp2;*.wma;*.aif;*.aiff;*.aifc;*.aic;*.au;*.snd;*.kar;*.ac3;*.gsm;*.aac;*.alac;*.als;*.ape;*.flac;*.m4a;*.mac;*.mpc;*.tta;*.wv;*.it;*.mo3;*.mod;*.mtm;*.s3m;*.s3d;*.umx;*.xm;*.ogg;";

        /// <summary>
        /// Turns the pending fraction into a position: with m_dCurrentSeek 0.25 and a duration of
        /// 200000, it seeks to 50000. The pending value stays set until the backend reports a
        /// position of at least 10, so the timer repeats the seek until playback is under way.
        /// </summary>
        private void PerformFirstSeek()
        {
            if (m_dCurrentSeek <= 0)
                return;

            if (m_dCurrentDuration <= 0)
                return;

            try
            {
                double dSeek = (m_dCurrentSeek * m_dCurrentDuration);
                if( !this.Seek(dSeek))
                    return;

                if (this.Position >= 10)
                    m_dCurrentSeek = 0;
            }
            catch
            {
            }
        }


        #region MediaPlayerBase Members

        /// <summary>
        /// False while no file is open, otherwise the active backend's own validity.
        /// </summary>
        public bool IsValid
        {
            get 
            {
                if (null == m_oCurrentPlayer)
                    return false;
                return m_oCurrentPlayer.IsValid;
            }
        }

        public string CurrentFile
        {
            get
            {
                return m_sCurrentFile;
            }
        }

        public double CurrentDuration
        {
            get
            {
                return m_dCurrentDuration;
            }
        }

        public double CurrentSeek
        {
            get
            {
                return m_dCurrentSeek;
            }
            set
            {
                m_dCurrentSeek = value;
            }

        }

        public bool IsPaused
        {
            get 
            { 
                if (null == m_oCurrentPlayer)
                    return false;
                return m_oCurrentPlayer.IsPaused;
            }
        }

        public double Position
        {
            get
            {
                if (null == m_oCurrentPlayer)
                    return 0;
               return m_oCurrentPlayer.Position;
            }
            set
            {
                if (null == m_oCurrentPlayer)
                    return;
                m_oCurrentPlayer.Position = value;
            }
        }

        /// <summary>
        /// Asks the backend only while the cached value is 0 or less; once positive it is kept
        /// until the next Open resets it.
        /// </summary>
        public double Duration
        {
            get
            {
                if (null == m_oCurrentPlayer)
                    return 0;
                if (m_dCurrentDuration <= 0)
                    m_dCurrentDuration = m_oCurrentPlayer.Duration;
                return m_dCurrentDuration;
            }
        }

        public bool IsVisual
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Tries SWF first, then MCI for audio extensions, then WMP for any file, including one
        /// whose first choice failed to open.
        /// </summary>
        public bool Open(string sFilePath)
        {
            m_sCurrentFile = "";
            m_dCurrentDuration = 0;
            // Nothing has played yet, so a ready or stopped state is no end until Play.
            m_bStoppedManually = true;

            if (null == sFilePath || sFilePath.Length < 1)
                return false;

            // Appending ';' makes the match cover the whole extension: "Song.MP3" gives ".mp3;",
            // found inside "*.mp3;", while ".mp" gives ".mp;", found in no list. A path without an
            // extension gives ";", which occurs in every list, so all three backends are tried.
            string ext = Path.GetExtension(sFilePath).ToLower() + ";";

            //SWF
            if (c_sFilterSWF.IndexOf(ext) >= 0)
            {
                if (this.OpenSWF(sFilePath))
                    return true;
            }

            //audio with MCI
            if (c_sFilterAUDIO.IndexOf(ext) >= 0)
            {
                if (this.OpenMCI(sFilePath))
                    return true;
            }

            if (this.OpenWMP(sFilePath))
                return true;

            // When every backend fails, m_oCurrentPlayer still refers to the previously opened
            // backend, while CurrentFile and the cached duration stay cleared.
            return false;
        }

        /// <summary>
        /// Sets the flag first so that the stop it causes is not reported as a play end; the result
        /// is that of the backend's Close, and the Stop result is dropped.
        /// </summary>
        public bool Close()
        {
            if (null == m_oCurrentPlayer)
                return false;

            m_bStoppedManually = true;
            m_oCurrentPlayer.Stop();
            return m_oCurrentPlayer.Close();
        }

        /// <summary>
        /// Clearing the flag re-arms PlayEnded for this run.
        /// </summary>
        public bool Play()
        {
            if (null == m_oCurrentPlayer)
                return false;
            m_bStoppedManually = false;
            return m_oCurrentPlayer.Play();
        }

        /// <summary>
        /// The start fraction is stored before playing. If the duration is still unknown, the
        /// immediate PerformFirstSeek does nothing and the timer applies the fraction later.
        /// </summary>
        public bool Play(double dStartPositionPercent)
        {
            if (null == m_oCurrentPlayer)
                return false;

            m_bStoppedManually = false;
            m_dCurrentSeek = dStartPositionPercent;

            if (!m_oCurrentPlayer.Play())
                return false;

            this.PerformFirstSeek();

            return true;
        }

        /// <summary>
        /// Clears the flag like Play, so the timer's near-end check, which ignores IsPaused, can
        /// still fire for a paused backend positioned near the end.
        /// </summary>
        public bool Pause()
        {
            if (null == m_oCurrentPlayer)
                return false;
            m_bStoppedManually = false;
            return m_oCurrentPlayer.Pause();
        }

        public bool Stop()
        {
            if (null == m_oCurrentPlayer)
                return false;
            m_bStoppedManually = true;
            return m_oCurrentPlayer.Stop();
        }

        /// <summary>
        /// Clears the flag, so reaching the end again after a seek raises PlayEnded again;
        /// PerformFirstSeek also goes through this method.
        /// </summary>
        public bool Seek(double dPosition)
        {
            if (null == m_oCurrentPlayer)
                return false;
            m_bStoppedManually = false;
            return m_oCurrentPlayer.Seek(dPosition);
        }

        /// <summary>
        /// Raised from the timer with null event args, at most once between a call that clears the
        /// flag and the next end.
        /// </summary>
        public event EventHandler PlayEnded;

        #endregion

        /// <summary>
        /// Resets every child to fill the client area with all four anchors. Layout is suspended
        /// only once a child actually differs, so an already arranged control triggers no suspend
        /// or resume.
        /// </summary>
        public void ArrangeControls()
        {
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
            AnchorStyles style = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;


            bool bWasSuspended = false;
            for (int i = 0; i < this.Controls.Count; i++)
            {
                Control oControl = this.Controls[i];

                if (oControl.Bounds == rect && oControl.Dock == DockStyle.None && oControl.Anchor == style)
                    continue;

                if (false == bWasSuspended)
                {
                    this.SuspendLayout();
                    bWasSuspended = true;
                }
                oControl.Dock = DockStyle.None;
                oControl.Bounds = rect;
                oControl.Anchor = style;
            }
            if( bWasSuspended )
                this.ResumeLayout();
            
        }
    }
}
