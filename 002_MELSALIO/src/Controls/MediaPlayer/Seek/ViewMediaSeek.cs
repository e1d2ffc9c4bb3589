/*
 * Maps a double position between Minimum and Maximum onto an integer bar whose Maximum is 10000.
 * Setting a property clamps it and redraws through UpdateProgress. Edits on the bar are turned
 * back into a double and reported via ProgressChanged.
 */
using System;
using System.Windows.Forms;

using MELSALIO.Controls.ProgressBars;

namespace MELSALIO.Controls.MediaPlayer.Seek
{
  public partial class ViewMediaSeek : UserControl
  {
    #region Events

    public event EventHandler ProgressChanged;
    
    #endregion
    #region Public Property - Minimum

    private double m_dMinimum;
    public double Minimum
    {
      get { return m_dMinimum; }
      set
      {
        // Changes under 0.5 are ignored, so moving from 0 to 0.3 does nothing. Minimum is capped
        // at the current Maximum, so raise Maximum first.
        if (Math.Abs(value - m_dMinimum) < 0.5) return;

        m_dMinimum = value;

        if (m_dMinimum > m_dMaximum) m_dMinimum = m_dMaximum;
        if (m_dValue < m_dMinimum) m_dValue = m_dMinimum;

        this.UpdateProgress();
      }
    }

    #endregion
    #region Public Property - Maximum

    private double m_dMaximum;
    public double Maximum
    {
      get { return m_dMaximum; }
      set
      {
        // Maximum never drops below Minimum, and it pulls Value down with it.
        if (Math.Abs(value - m_dMaximum) < 0.5) return;

        m_dMaximum = value;

        if (m_dMaximum < m_dMinimum) m_dMaximum = m_dMinimum;
        if (m_dValue > m_dMaximum) m_dValue = m_dMaximum;

        this.UpdateProgress();
      }
    }

    #endregion
    #region Public Property - Value

    private double m_dValue;
    public double Value
    {
      get { return m_dValue; }
      set
      {
        if (value == m_dValue) return;
        
        m_dValue = value;
        if (m_dValue < m_dMinimum) m_dValue = m_dMinimum;
        if (m_dValue > m_dMaximum) m_dValue = m_dMaximum;

        this.UpdateProgress();
      }
    }

    #endregion
    #region Public Property - Text
    
    public string Text
    {
      get { return labelSeek.Text; }
      set { labelSeek.Text = value; }
    }

    #endregion

    #region Public Method - Constructor

    public ViewMediaSeek()
    {
      InitializeComponent();
    }

    #endregion

    #region Private Method - progressBarSeek_ValueChanged

    private void progressBarSeek_ValueChanged(object sender, EventArgs e)
    {
      // This is the inverse of UpdateProgress. Math.Max(1, ...) avoids dividing by a zero-width
      // bar.
      m_dValue = 
        m_dMinimum + 
        (m_dMaximum - m_dMinimum) * (progressBarSeek.Value - progressBarSeek.Minimum) 
        / (double)Math.Max(1, progressBarSeek.Maximum - progressBarSeek.Minimum);

      // Listeners get null for both arguments and read Value instead.
      if (ProgressChanged != null) ProgressChanged(null, null);
    }

    #endregion

    #region Private Method - UpdateProgress

    private void UpdateProgress()
    {
      // With Minimum 0, Maximum 200 and Value 50, the fraction is 0.25, which is 2500 on a bar
      // from 0 to 10000. Ranges under 1 are divided by 1.
      double dFraction = (m_dValue - m_dMinimum) / Math.Max(1.0, m_dMaximum - m_dMinimum);
      progressBarSeek.Value = 
        (int)(progressBarSeek.Minimum + 
        (progressBarSeek.Maximum - progressBarSeek.Minimum) * (dFraction));
    }

    #endregion
  }
}
