/*
 * Links a mixer panel to the system volume through the Volume class: the volume bar and mute box
 * follow the mixer, while the treble and bass bars only update their labels. A timer polls the
 * mixer into the controls, user edits go back through ControlsToMixer, and each edit raises
 * SettingsChanged. The shared m_bBusy flag stops one handler's change to another control from
 * re-entering that control's handler.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using MELSALIO.Controls.MediaPlayer.Mixer.Classes;

namespace MELSALIO.Controls.MediaPlayer.Mixer
{
  public partial class ViewAudioVolume : UserControl
  {
    #region Delegates

    /// <summary>
    /// Each handler here sets exactly one flag, for the control that changed.
    /// </summary>
    public delegate void SettingsChangedHandler(bool bMuteChanged, bool bVolumeChanged, bool bTrebleChanged, bool bBassChanged);

    #endregion
    #region Events

    public event SettingsChangedHandler SettingsChanged;

    #endregion
    #region Public Property - ConfigureMixer

    private bool m_bConfigureMixer = true;
    public bool ConfigureMixer
    {
      get { return m_bConfigureMixer;  }
      set
      {
        // When this is off, polling stops and ControlsToMixer leaves the system volume alone, but
        // SettingsChanged is still raised.
        m_bConfigureMixer = value;
        timerUpdate.Enabled = m_bConfigureMixer;
      }
    }

    #endregion
    #region Public Property - MuteAll

    public bool MuteAll { get { return checkBoxMute.Checked; } }

    #endregion
    #region Public Property - VolumeTotalPercent

    public int VolumeTotalPercent { get { return progressBarVolume.Value; } }

    #endregion
    #region Public Property - VolumeTreblePercent

    public int VolumeTreblePercent { get { return progressBarTreble.Value; } }

    #endregion
    #region Public Property - VolumeBassPercent

    public int VolumeBassPercent { get { return progressBarBass.Value; } }

    #endregion

    #region Public Method - Constructor

    public ViewAudioVolume()
    {
      InitializeComponent();
    }

    #endregion

    #region Protected Method - OnLoad

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      timerUpdate.Enabled = m_bConfigureMixer;
    }

    #endregion

    #region Private Method - timerUpdate_Tick

    private void timerUpdate_Tick(object sender, EventArgs e)
    {
      if ((!Visible) || (!m_bConfigureMixer)) return;

      this.ControlsFromMixer();
    }

    #endregion

    #region Private Variables

    /// <summary>
    /// Set while code changes a control itself. Handlers return early while it is set, so those
    /// changes neither echo to the mixer nor raise SettingsChanged.
    /// </summary>
    private bool m_bBusy;

    #endregion
    #region Private Method - checkBoxMute_CheckedChanged

    private void checkBoxMute_CheckedChanged(object sender, EventArgs e)
    {
      if (m_bBusy) return;

      if (m_bConfigureMixer)
      {
        m_bBusy = true;

        // Checking mute zeroes the volume bar while busy, so the volume handler stays silent and
        // the label is set here. Unchecking leaves the bar as it is, and the mixer gets that
        // value.
        if (checkBoxMute.Checked)
        {
          progressBarVolume.Value = 0;
          labelVolumeValue.Text = progressBarVolume.Value.ToString(NumberFormatInfo.InvariantInfo) + "%";
        }

        m_bBusy = false;
      }

      this.ControlsToMixer(true, false, false, false);
      if (SettingsChanged != null) SettingsChanged(true, false, false, false);
    }

    #endregion
    #region Private Method - progressBarVolume_ValueChanged

    private void progressBarVolume_ValueChanged(object sender, EventArgs e)
    {
      if (m_bBusy) return;

      if (m_bConfigureMixer)
      {
        m_bBusy = true;
        // A value of 0 checks mute and any other value unchecks it.
        checkBoxMute.Checked = (progressBarVolume.Value == 0);
        m_bBusy = false;
      }

      labelVolumeValue.Text = progressBarVolume.Value.ToString(NumberFormatInfo.InvariantInfo) + "%";
      this.ControlsToMixer(false, true, false, false);
      if (SettingsChanged != null) SettingsChanged(false, true, false, false);
    }

    #endregion
    #region Private Method - progressBarTreble_ValueChanged

    private void progressBarTreble_ValueChanged(object sender, EventArgs e)
    {
      if (m_bBusy) return;

      labelTrebleValue.Text = progressBarTreble.Value.ToString(NumberFormatInfo.InvariantInfo) + "%";
      // ControlsToMixer ignores treble and bass, so these only reach the label and the event.
      this.ControlsToMixer(false, false, true, false);
      if (SettingsChanged != null) SettingsChanged(false, false, true, false);
    }

    #endregion
    #region Private Method - progressBarBass_ValueChanged

    private void progressBarBass_ValueChanged(object sender, EventArgs e)
    {
      if (m_bBusy) return;

      labelBassValue.Text = progressBarBass.Value.ToString(NumberFormatInfo.InvariantInfo) + "%";
      this.ControlsToMixer(false, false, false, true);
      if (SettingsChanged != null) SettingsChanged(false, false, false, true);
    }

    #endregion

    #region Private Method - ControlsToMixer

    private void ControlsToMixer(
      bool bMuteChanged
      , bool bVolumeChanged
      , bool bTrebleChanged
      , bool bBassChanged
      )
    {
      if (!m_bConfigureMixer) return;

      if ((bVolumeChanged) || (bMuteChanged))
      {
        // The percent is scaled by 655, so 100 sends 65500 and 50 sends 32750.
        if (this.MuteAll)
          Volume.SetVolume(0);
        else
          Volume.SetVolume((VolumeTotalPercent * 655));
      }
    }

    #endregion
    #region Private Method - ControlsFromMixer

    private void ControlsFromMixer()
    {
      if (m_bBusy) return;
      m_bBusy = true;

      int nVolume = Volume.GetVolume();

      // Rounds to the nearest percent and clamps it to 0..100. For example, 32750 gives 49.97 +
      // 0.5, which truncates to 50 and matches what ControlsToMixer sent.
      int nPercent = (int)(0.5 + (100.0 * nVolume) / 65536.0);
      nPercent = Math.Max(0, Math.Min(100, nPercent));

      // The controls are touched only on a real change. Busy is set, so these updates never call
      // SetVolume or raise SettingsChanged.
      if (nPercent != progressBarVolume.Value)
      {
        progressBarVolume.Value = nPercent;
        checkBoxMute.Checked = (progressBarVolume.Value == 0);
        labelVolumeValue.Text = progressBarVolume.Value.ToString(NumberFormatInfo.InvariantInfo) + "%";
      }

      m_bBusy = false;
    }

    #endregion
  }
}
