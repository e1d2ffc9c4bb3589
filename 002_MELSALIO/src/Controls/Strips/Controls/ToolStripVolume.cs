/*
 * A volume bar on a 0..100 scale. A one-second timer reads the volume through Volume.GetVolume and
 * shows it as a percentage. Each drag step, not only the release, sends the new value through
 * Volume.SetVolume.
 */
using MELSALIO.Classes.VolumeControl;
using System;
using System.Windows.Forms;

namespace MELSALIO.Controls.Strips.Controls
{
    public class ToolStripVolume : ToolStripProgress
    {
        private Timer m_oTimer = new Timer();
        private bool m_bBusy = false;
        private int m_nPrevVolume = -1;

        public ToolStripVolume()
        {
            Minimum = 0;
            Maximum = 100;

            m_oTimer.Interval = 1000;
            m_oTimer.Tick += new EventHandler(timer_Tick);
            m_oTimer.Enabled = true;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (!Visible) return;
            ControlsFromMixer();
        }

        protected override void OnValueChanged(bool bMouseUp)
        {
            ControlsToMixer();
        }

        private void ControlsToMixer()
        {
            // Scales 0..100 to 0..65535, so 50 gives 32767.
            int nVolume = (int)(655.35 * Value);
            Volume.SetVolume(nVolume);
            UpdateControlText(nVolume);
        }

        private void ControlsFromMixer()
        {
            if (m_bBusy) return;
            m_bBusy = true;
            try
            {
                int nVolume = Volume.GetVolume();
                UpdateControlText(nVolume);

            }
            catch { }
            m_bBusy = false;
        }

        private void UpdateControlText(int nVolume)
        {
            // Unchanged readings are skipped, and the initial -1 makes the first reading always
            // update.
            if (m_nPrevVolume == nVolume) return;
            m_nPrevVolume = nVolume;
            // Rounds back to a percentage, treating the volume on the same 0..65535 scale: 32767
            // gives (int)(0.5 + 49.998) = 50, then clamped to 0..100.
            int nTextVolume = (int)(0.5 + ((100.0 * nVolume) / 65536.0));
            nTextVolume = Math.Max(0, Math.Min(100, nTextVolume));
            Value = nTextVolume;
            Text = Value.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "%";
        }
    }
}
