/*
 * Wraps a MediaPlayerHost ActiveX control in a UserControl and implements MediaPlayerBase on top
 * of it: open, close, play, pause, stop, seek, fullscreen, and readouts of state, position and
 * duration. CreatePlayer builds the host lazily, and the IsValid getter calls it, so most commands
 * create the player on first use and rebuild it if the current one has become invalid. Pause state
 * is kept locally in m_bPaused and cleared by every command other than Pause. A 40 ms WinForms
 * timer, started by Open and stopped by Close, keeps forcing the player out of fullscreen and
 * raises FullscreenChanged each time it has to.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

using MELSALIO.Classes;
using MELSALIO.Classes.Wrappers.COM;

using MELSALIO.Controls.MediaPlayer.SDI;
using MELSALIO.Controls.MediaPlayer.Players.WMP.Classes;

namespace MELSALIO.Controls.MediaPlayer.Players.WMP 
{
    //****************************************************************************
    //
    //****************************************************************************
    public class MediaPlayer : System.Windows.Forms.UserControl, MediaPlayerBase
    {
	    //****************************************************************************
	    //
	    //****************************************************************************
        public event System.EventHandler FullscreenChanged;

        //****************************************************************************
        //
        //****************************************************************************
        public bool IsValid
        {
            // Reading IsValid has side effects: it may create the hosted player, or dispose it and
            // create a new one.
            get { return CreatePlayer(); }
        }

        //****************************************************************************
        //
        //****************************************************************************
        public bool IsPaused
        {
            get
            {
                if (!this.IsValid)
                    return false;

                // True only between a successful Pause and the next Open, Play, Stop or Close.
                return m_bPaused;
            }
        }

        //****************************************************************************
        //
        //****************************************************************************
        public int PlayState
        {
            get
            {
                try
                {
                    // Unlike the commands, the readouts use the field directly and never create a
                    // player; with no player, or on a COM error, they return 0.
                    if (null != m_oPlayer)
                        return m_oPlayer.playState;
                }
                catch
                {
                }

                return 0;
            }
        }

        //****************************************************************************
        //
        //****************************************************************************
        public double Position
        {
            get
            {
                try
                {
                    if (null != m_oPlayer)
                        return m_oPlayer.Position;
                }
                catch
                {
                }

                return 0;
            }

            set
            {
                // Goes through the clamped Seek; its success flag is not returned, so a failed
                // seek has no visible effect.
                Seek(value);
            }
        }

        //****************************************************************************
        //
        //****************************************************************************
        public double Duration
        {
	        get
            {
                try
                {
			        if (null != m_oPlayer)
				        return m_oPlayer.Duration;
                }
                catch
                {
                }

		        return 0;
	        }
        }

        //****************************************************************************
        //
        //****************************************************************************
        public bool Open(string strFilePath)
        {
	        try
            {
                if (!CreatePlayer())
                    return false;

                m_bPaused = false;

                // The display settings are reapplied on every open, the same as at creation except
                // for enabled.
                m_oPlayer.uiMode = "none";
                m_oPlayer.enableContextMenu = false;
                m_oPlayer.stretchToFit = true;
				m_oPlayer.windowlessVideo = true;

                // Open the file
                // Need to remove fullscreen mode shortly after playing a media file
                m_oTimerRemoveFullscreen.Enabled = true;
		        // Returns the host's own result for opening the path; the timer enabled just above
		        // keeps running until Close.
		        return m_oPlayer.Open(strFilePath);
	        }
            catch
            {
	        }

	        return false;
        }

        //****************************************************************************
        //
        //****************************************************************************
        public bool Close()
        {
            // The fullscreen timer is stopped first, so no tick touches a player that is being
            // emptied.
            m_oTimerRemoveFullscreen.Enabled = false;

            // Opening an empty path unloads the current media; IsValid may create a player just
            // for this. Close reports true in every case.
            if (this.IsValid)
		        m_oPlayer.Open("");

            m_bPaused = false;
	        return true;
        }

        //****************************************************************************
        //
        //****************************************************************************
        public bool Play()
        {
	        if (!this.IsValid)
		        return false;

            m_bPaused = false;

	        // The local paused flag is cleared even if the host's Play then fails.
	        return m_oPlayer.Play();
        }

        //****************************************************************************
        //
        //****************************************************************************
        public bool Pause()
        {
            if (!this.IsValid)
                return false;

            // The flag is set only when the host accepts the pause, so a failed Pause leaves
            // IsPaused unchanged.
            if (!m_oPlayer.Pause())
                return false;

            // WMP may alter the playstate, so keep it in sync internally
	        m_bPaused = true;
	        return true;
        }

        //****************************************************************************
        //
        //****************************************************************************
        public bool Stop()
        {
	        if (!this.IsValid)
		        return false;

	        m_bPaused = false;
	        return m_oPlayer.Stop();
        }

        //****************************************************************************
        //
        //****************************************************************************
        public bool Seek(double dPosition)
        {
            try
            {
                // Seek uses only an existing player and never creates one, so before any player
                // exists it returns false.
                if (null == m_oPlayer)
                    return false;

                // Clamp to the range 0 to duration
                if (dPosition < 0)
                    dPosition = 0;
                // Example: with a duration of 120, a request of 150 becomes 120 and -5 becomes 0.
                // The duration is read from the player at call time.
                if (dPosition >= m_oPlayer.Duration)
                    dPosition = m_oPlayer.Duration;

                m_oPlayer.Seek(dPosition);
                return true;
            }
            catch
            {
            }

	        return false;
        }

        //****************************************************************************
        //
        //****************************************************************************
        public void ViewFullscreen(bool bSet)
        {
	        try
            {
		        if (null == m_oPlayer)
			        return;

		        m_oPlayer.fullScreen = bSet;
	        }
            catch
            {
	        }
        }

        //****************************************************************************
        //
        //****************************************************************************
        private bool CreatePlayer()
        {
	        // A live, valid player is reused; this is the fast path taken on every IsValid read.
	        if ((m_oPlayer != null) && (m_oPlayer.IsValid))
		        return true;

	        // Get the most recent version of the Windows Media Player; an invalid one goes first
	        if (null != m_oPlayer) { this.Controls.Remove(m_oPlayer); m_oPlayer.Dispose(); }
	        m_oPlayer = null;

            // ProgIDs are tried from the last entry to the first, and the first one that yields a
            // host without throwing is kept.
            for (int n = MediaPlayerHost.c_strProgIDs.Length - 1; n >= 0; n--)
            {
                try
                {
                    // If a ProgID does not resolve, or its control fails to construct, the
                    // exception lands in the catch below, which moves on to the next entry.
                    string strClsid = Common.GetClsidFromProgId(MediaPlayerHost.c_strProgIDs[n]);
                    m_oPlayer = new MediaPlayerHost(strClsid);

                    if (null == m_oPlayer)
                        continue;

                    // Player was instantiated, continue
                    this.SuspendLayout();
                    // The host is added as a child and set up inside SuspendLayout/ResumeLayout so
                    // layout runs once. Dock Fill makes it follow this control's client area and
                    // overrides the location and size set just before.
                    this.Controls.Add(m_oPlayer);
                    m_oPlayer.BeginInit();

                    m_oPlayer.Name = "MediaPlayer";
                    m_oPlayer.Location = new System.Drawing.Point(1, 1);
                    m_oPlayer.Size = new System.Drawing.Size(this.Width - 2, this.Height - 2);
                    m_oPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
                    m_oPlayer.TabStop = false;
                    m_oPlayer.EndInit();

                    // Configure Player
                    m_oPlayer.uiMode = "none";
                    m_oPlayer.enableContextMenu = false;
                    m_oPlayer.enabled = false;
                    m_oPlayer.stretchToFit = true;
                    m_oPlayer.windowlessVideo = true;
                    this.ResumeLayout();

			        // Hook a timer to remove the fullscreen window
			        m_oTimerRemoveFullscreen.Interval = 40;
	                // Subscribed only after a player is created successfully, once: a later
	                // recreation first takes the handler off.
	                m_oTimerRemoveFullscreen.Tick -= new System.EventHandler(this.timerRemoveFullscreen_Tick);
	                m_oTimerRemoveFullscreen.Tick += new System.EventHandler(this.timerRemoveFullscreen_Tick);
	                // The timer stays off until Open starts it.
	                m_oTimerRemoveFullscreen.Enabled = false;
                }
                catch
                {
                    m_oPlayer = null;
                    continue;
                }

                return true;
            }

            // No ProgID worked. m_oPlayer stays null, so the next IsValid read tries all of them
            // again.
            return false;
        }

        //****************************************************************************
        // For whatever reason, Media Player always changes to FULLSCREEN mode upon
        // opening a media file.
        //****************************************************************************
        private void timerRemoveFullscreen_Tick(object sender, System.EventArgs e)
        {
	        // Runs every 40 ms while the timer is enabled, which is from Open until Close.
	        if (null == m_oPlayer)
                return;

            if (!m_oPlayer.fullScreen)
                return;
	
	        // Subscribers are told before fullscreen is switched off, and they receive null event
	        // arguments.
	        if (null != FullscreenChanged)
	            FullscreenChanged(this, null);
		
	        // Turn it off if it seems to have been permanently turned on
	        m_oPlayer.fullScreen = false;
        }

        //**************Private members ****************************/
        private MediaPlayerHost m_oPlayer = null;
        /// <summary>
        /// Created with the control; CreatePlayer sets its interval and Tick handler.
        /// </summary>
        private System.Windows.Forms.Timer m_oTimerRemoveFullscreen = new System.Windows.Forms.Timer();
        private bool m_bPaused = false;
    }
}
