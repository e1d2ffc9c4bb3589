namespace MELSALIO.Controls.MediaPlayer.Seek
{
  partial class ViewMediaSeek
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.labelSeek = new System.Windows.Forms.Label();
      this.progressBarSeek = new MELSALIO.Controls.ProgressBars.ProgressBarEditable();
      this.SuspendLayout();
      // 
      // labelSeek
      // 
      this.labelSeek.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.labelSeek.Location = new System.Drawing.Point(12, 32);
      this.labelSeek.Name = "labelSeek";
      this.labelSeek.Size = new System.Drawing.Size(208, 19);
      this.labelSeek.TabIndex = 1;
      this.labelSeek.Text = "00:00 of 00:00";
      this.labelSeek.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // progressBarSeek
      // 
      this.progressBarSeek.AllowChangeValue = true;
      this.progressBarSeek.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.progressBarSeek.Location = new System.Drawing.Point(12, 11);
      this.progressBarSeek.Maximum = 10000;
      this.progressBarSeek.Name = "progressBarSeek";
      this.progressBarSeek.Size = new System.Drawing.Size(208, 16);
      this.progressBarSeek.TabIndex = 0;
      this.progressBarSeek.ValueChanged += new System.EventHandler(this.progressBarSeek_ValueChanged);
      // 
      // ViewMediaSeek
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.progressBarSeek);
      this.Controls.Add(this.labelSeek);
      this.Name = "ViewMediaSeek";
      this.Size = new System.Drawing.Size(233, 61);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Label labelSeek;
    private MELSALIO.Controls.ProgressBars.ProgressBarEditable progressBarSeek;
  }
}
