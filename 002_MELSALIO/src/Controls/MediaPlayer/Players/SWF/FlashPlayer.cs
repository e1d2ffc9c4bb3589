using System;
using System.Windows.Forms;

using MELSALIO.Controls.MediaPlayer.Players.SWF.Classes;

namespace MELSALIO.Controls.MediaPlayer.Players.SWF
{
    //****************************************************************************
    // Plays Flash movies in the Flash Player control. The control offers no time
    // line to this wrapper: Position and Duration stay 0 and Seek is refused.
    //****************************************************************************
    public class FlashPlayer : System.Windows.Forms.UserControl, MediaPlayerBase
    {
        //****************************************************************************
        //
        //****************************************************************************
        protected override void Dispose(bool disposing)
        {
            if (disposing && null != m_oEvents)
                m_oEvents.Disconnect();

            base.Dispose(disposing);
        }

        //****************************************************************************
        //
        //****************************************************************************
        public bool IsValid
        {
            // Reading IsValid creates and attaches the player control the first time.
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

                return m_bPaused;
            }
        }

        //****************************************************************************
        //
        //****************************************************************************
        public double Position
        {
            get { return 0; }
            set { Seek(value); }
        }

        //****************************************************************************
        //
        //****************************************************************************
        public double Duration
        {
            get { return 0; }
        }

        //****************************************************************************
        //
        //****************************************************************************
        public bool Open(string strFilePath)
        {
            if (!this.IsValid)
                return false;

            m_bPaused = false;
            return m_oPlayer.Open(strFilePath);
        }

        //****************************************************************************
        //
        //****************************************************************************
        public bool Close()
        {
            if (this.IsValid)
                m_oPlayer.Pause();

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
            return m_oPlayer.Play();
        }

        //****************************************************************************
        //
        //****************************************************************************
        public bool Pause()
        {
            if (!this.IsValid)
                return false;

            if (!m_oPlayer.Pause())
                return false;

            m_bPaused = true;
            return true;
        }

        //****************************************************************************
        // The control only halts the movie; Play goes on from the same frame.
        //****************************************************************************
        public bool Stop()
        {
            if (!this.IsValid)
                return false;

            m_bPaused = false;
            return m_oPlayer.Pause();
        }

        //****************************************************************************
        //
        //****************************************************************************
        public bool Seek(double dPosition)
        {
            return false;
        }

        //****************************************************************************
        // The control is created once; when it fails, the player stays invalid.
        //****************************************************************************
        private bool CreatePlayer()
        {
            if (null != m_oPlayer)
                return m_oPlayer.IsValid;

            for (int n = FlashPlayerHost.c_strGIUDs.Length - 1; n >= 0; n--)
            {
                try
                {
                    m_oPlayer = new FlashPlayerHost(FlashPlayerHost.c_strGIUDs[n]);

                    this.SuspendLayout();
                    this.Controls.Add(m_oPlayer);
                    m_oPlayer.BeginInit();

                    m_oPlayer.Name = "FlashPlayer";
                    m_oPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
                    m_oPlayer.TabStop = false;
                    m_oPlayer.EndInit();
                    this.ResumeLayout();
                }
                catch
                {
                    m_oPlayer = null;
                    continue;
                }

                // Route the control's events to the host's events; the movie plays without them.
                try
                {
                    object oOcx = m_oPlayer.GetOcx();
                    if (null != oOcx)
                        m_oEvents = new AxHost.ConnectionPointCookie(oOcx, new FlashPlayerEventMulticaster(m_oPlayer), typeof(IFlashPlayerEvent));
                }
                catch
                {
                }

                return m_oPlayer.IsValid;
            }

            return false;
        }

        //**************Private members ****************************/
        private FlashPlayerHost m_oPlayer = null;
        private AxHost.ConnectionPointCookie m_oEvents = null;
        private bool m_bPaused = false;
    }
}
