/*
 * A seek bar bound to a media player. A 100 ms timer copies the player's Duration and Position
 * into the range, Value and an elapsed-of-total Text. A user drag writes Value back to Position on
 * release. The m_bBusy flag keeps polling from overwriting the bar from the first drag step until
 * the release.
 */
using System;
using System.Windows.Forms;
using MELSALIO.Controls.MediaPlayer.Players;

namespace MELSALIO.Controls.Strips.Controls
{
    public class ToolStripSeek : ToolStripProgress
    {
        private MELSALIO.Controls.MediaPlayer.Players.MediaPlayer m_oMediaPlayer = null;
        private Timer m_oTimer = new Timer();
        private bool m_bBusy = false;

        public MELSALIO.Controls.MediaPlayer.Players.MediaPlayer MediaPlayer { get { return m_oMediaPlayer; } set { m_oMediaPlayer = value; } }

        public ToolStripSeek()
        {
            Minimum = 0;
            Maximum = 100;

            m_oTimer.Interval = 100;
            m_oTimer.Tick += new EventHandler(timer_Tick);
            m_oTimer.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_oTimer.Dispose();
            base.Dispose(disposing);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (!Visible) return;
            ControlsFromPlayer();
        }

        protected override void OnValueChanged(bool bMouseUp)
        {
            // Without a player nothing is flagged or sent.
            if (null == m_oMediaPlayer) return;

            // Set on every drag step. Only a release sends the position and clears the flag, so
            // ticks in between leave the dragged value on screen.
            m_bBusy = true;
            if (bMouseUp)
            {
                ControlsToPlayer();
                m_bBusy = false;
            }
        }

        private void ControlsToPlayer()
        {
            if (null == m_oMediaPlayer) return;
            try
            {
                m_oMediaPlayer.Position = Value;
            }
            catch
            {
            }
        }

        private void ControlsFromPlayer()
        {
            if (null == m_oMediaPlayer)
            {
                // With no player the range collapses to 0..0, which paints an empty bar.
                Minimum = 0;
                Maximum = 0;
                Value = 0;
                return;
            }

            if (m_bBusy) return;
            m_bBusy = true;

            try
            {
                Minimum = 0;
                // Maximum is set before Value so the new position is clamped against the current
                // duration.
                Maximum = m_oMediaPlayer.Duration;
                Value = m_oMediaPlayer.Position;
                String sText = "";
                sText += MELSALIO.MediaPlayer.Classes.Common.GetTimeString(Value);
                sText += " of ";
                sText += MELSALIO.MediaPlayer.Classes.Common.GetTimeString(Maximum);
                Text = sText;
            }
            catch
            {
            }
            m_bBusy = false;
        }
    }
}
