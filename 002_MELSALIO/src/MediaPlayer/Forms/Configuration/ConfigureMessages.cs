/*
 * User control with four check boxes for the delete confirmations of the media library and the
 * current playlist; it writes each change straight to the shared options object. The constructor
 * builds the layout and copies the stored options into the boxes. Only after that does it attach
 * the change handlers, with a busy flag raised meanwhile. Each handler copies its box's state to
 * the matching option unless the flag is set. OnLocalize replaces the designer's English texts
 * with texts looked up by key.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.Classes.Localization;

namespace MELSALIO.MediaPlayer.Forms.Configuration
{
  /// <summary>
  /// The control allows to set-up the Configure Messages parameters.
  /// </summary>
  public class ConfigureMessages : UserControl, ILocalizeWindow
  {
    #region Private Controls

    /// <summary>
    /// Designer-created controls; the boxes ending in 1 stand for deleting one file and those
    /// ending in N for several, as their texts say.
    /// </summary>
    private GroupBox groupBoxConfirmations;
    private CheckBox checkBoxDeleteLibrary1;
    private CheckBox checkBoxDeleteLibraryN;
    private CheckBox checkBoxDeletePlaylistN;
    private CheckBox checkBoxDeletePlaylist1;
    private Label labelConfirmHeader;

    #endregion
    
    #region Private Variables

    // Отображает состояние контрола, когда он занят собственными процессами и не реагирует на события.
    private bool m_bBusy = false;

    #endregion
    
    #region Constructor

    public ConfigureMessages()
    {
      // Let's draw the form
      InitializeComponent();

      // Raised while the stored values are loaded, so loading writes nothing back to the options.
      m_bBusy = true;

      // The designer checks all four boxes, so these lines are what make an option stored as false
      // show unchecked.
      checkBoxDeleteLibrary1.Checked = Classes.Options.Main.ConfirmLibraryDelete1;
      checkBoxDeleteLibraryN.Checked = Classes.Options.Main.ConfirmLibraryDeleteN;
      checkBoxDeletePlaylist1.Checked = Classes.Options.Main.ConfirmPlaylistDelete1;
      checkBoxDeletePlaylistN.Checked = Classes.Options.Main.ConfirmPlaylistDeleteN;

      // Attached after the values are loaded, so that setting Checked above does not fire them.
      checkBoxDeleteLibrary1.CheckedChanged += new System.EventHandler(this.checkBoxDeleteLibrary1_CheckedChanged);
      checkBoxDeleteLibraryN.CheckedChanged += new System.EventHandler(this.checkBoxDeleteLibraryN_CheckedChanged);
      checkBoxDeletePlaylist1.CheckedChanged += new System.EventHandler(this.checkBoxDeletePlaylist1_CheckedChanged);
      checkBoxDeletePlaylistN.CheckedChanged += new System.EventHandler(this.checkBoxDeletePlaylistN_CheckedChanged);

      // From here on, every click is saved at once; this control has no apply or cancel step.
      m_bBusy = false;
    }

    #endregion

    #region Implementation

    private void checkBoxDeleteLibrary1_CheckedChanged(object sender, System.EventArgs e)
    {
      // Writes the option only when the control is not loading its own values; the other three
      // handlers follow the same pattern.
      if (m_bBusy == false)
        Classes.Options.Main.ConfirmLibraryDelete1 = checkBoxDeleteLibrary1.Checked;
    }

    private void checkBoxDeleteLibraryN_CheckedChanged(object sender, System.EventArgs e)
    {
      if (m_bBusy == false)
        Classes.Options.Main.ConfirmLibraryDeleteN = checkBoxDeleteLibraryN.Checked;
    }

    private void checkBoxDeletePlaylist1_CheckedChanged(object sender, System.EventArgs e)
    {
      if (m_bBusy == false)
        Classes.Options.Main.ConfirmPlaylistDelete1 = checkBoxDeletePlaylist1.Checked;
    }

    private void checkBoxDeletePlaylistN_CheckedChanged(object sender, System.EventArgs e)
    {
      if (m_bBusy == false)
        Classes.Options.Main.ConfirmPlaylistDeleteN = checkBoxDeletePlaylistN.Checked;
    }

    #endregion

    #region ILocalizeWindow Members

    /// <summary>
    /// OnLocalize event handler.
    /// </summary>
    public void OnLocalize()
    {
      // Called through ILocalizeWindow; for each control, the second argument repeats the
      // designer's English text next to the lookup key.
      groupBoxConfirmations.Text = Localizer.Main.Get("Forms-Options-Messages-Title", "Confirmations");
      labelConfirmHeader.Text = Localizer.Main.Get("Forms-Options-Messages-ConfirmHeader", "Show confirmation for following actions:");
      checkBoxDeleteLibrary1.Text = Localizer.Main.Get("Forms-Options-Messages-ConfirmDeleteLibrary1", "Deletion of a single file from Media Library");
      checkBoxDeleteLibraryN.Text = Localizer.Main.Get("Forms-Options-Messages-ConfirmDeleteLibraryN", "Deletion of several files from Media Library");
      checkBoxDeletePlaylist1.Text = Localizer.Main.Get("Forms-Options-Messages-ConfirmDeletePlaylist1", "Deletion of a single file from Current Playlist");
      checkBoxDeletePlaylistN.Text = Localizer.Main.Get("Forms-Options-Messages-ConfirmDeletePlaylistN", "Deletion of several files from Current Playlist");
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // No designer components are created here, so components stays null, and base.Dispose is
      // left to dispose the child controls.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.groupBoxConfirmations = new System.Windows.Forms.GroupBox();
      this.checkBoxDeletePlaylistN = new System.Windows.Forms.CheckBox();
      this.checkBoxDeletePlaylist1 = new System.Windows.Forms.CheckBox();
      this.checkBoxDeleteLibraryN = new System.Windows.Forms.CheckBox();
      this.checkBoxDeleteLibrary1 = new System.Windows.Forms.CheckBox();
      this.labelConfirmHeader = new System.Windows.Forms.Label();
      this.groupBoxConfirmations.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBoxConfirmations
      // 
      this.groupBoxConfirmations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxConfirmations.Controls.Add(this.labelConfirmHeader);
      this.groupBoxConfirmations.Controls.Add(this.checkBoxDeletePlaylistN);
      this.groupBoxConfirmations.Controls.Add(this.checkBoxDeletePlaylist1);
      this.groupBoxConfirmations.Controls.Add(this.checkBoxDeleteLibraryN);
      this.groupBoxConfirmations.Controls.Add(this.checkBoxDeleteLibrary1);
      this.groupBoxConfirmations.Location = new System.Drawing.Point(0, 0);
      this.groupBoxConfirmations.Name = "groupBoxConfirmations";
      this.groupBoxConfirmations.Size = new System.Drawing.Size(290, 306);
      this.groupBoxConfirmations.TabIndex = 0;
      this.groupBoxConfirmations.TabStop = false;
      this.groupBoxConfirmations.Text = "Confirmations";
      // 
      // checkBoxDeletePlaylistN
      // 
      this.checkBoxDeletePlaylistN.AutoSize = true;
      this.checkBoxDeletePlaylistN.Checked = true;
      this.checkBoxDeletePlaylistN.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxDeletePlaylistN.Location = new System.Drawing.Point(17, 111);
      this.checkBoxDeletePlaylistN.Name = "checkBoxDeletePlaylistN";
      this.checkBoxDeletePlaylistN.Size = new System.Drawing.Size(230, 17);
      this.checkBoxDeletePlaylistN.TabIndex = 8;
      this.checkBoxDeletePlaylistN.Text = "Deletion of several files from Current Playlist";
      this.checkBoxDeletePlaylistN.UseVisualStyleBackColor = true;
      // 
      // checkBoxDeletePlaylist1
      // 
      this.checkBoxDeletePlaylist1.AutoSize = true;
      this.checkBoxDeletePlaylist1.Checked = true;
      this.checkBoxDeletePlaylist1.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxDeletePlaylist1.Location = new System.Drawing.Point(17, 90);
      this.checkBoxDeletePlaylist1.Name = "checkBoxDeletePlaylist1";
      this.checkBoxDeletePlaylist1.Size = new System.Drawing.Size(227, 17);
      this.checkBoxDeletePlaylist1.TabIndex = 7;
      this.checkBoxDeletePlaylist1.Text = "Deletion of a single file from Current Playlist";
      this.checkBoxDeletePlaylist1.UseVisualStyleBackColor = true;
      // 
      // checkBoxDeleteLibraryN
      // 
      this.checkBoxDeleteLibraryN.AutoSize = true;
      this.checkBoxDeleteLibraryN.Checked = true;
      this.checkBoxDeleteLibraryN.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxDeleteLibraryN.Location = new System.Drawing.Point(17, 69);
      this.checkBoxDeleteLibraryN.Name = "checkBoxDeleteLibraryN";
      this.checkBoxDeleteLibraryN.Size = new System.Drawing.Size(224, 17);
      this.checkBoxDeleteLibraryN.TabIndex = 6;
      this.checkBoxDeleteLibraryN.Text = "Deletion of several files from Media Library";
      this.checkBoxDeleteLibraryN.UseVisualStyleBackColor = true;
      // 
      // checkBoxDeleteLibrary1
      // 
      this.checkBoxDeleteLibrary1.AutoSize = true;
      this.checkBoxDeleteLibrary1.Checked = true;
      this.checkBoxDeleteLibrary1.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxDeleteLibrary1.Location = new System.Drawing.Point(17, 48);
      this.checkBoxDeleteLibrary1.Name = "checkBoxDeleteLibrary1";
      this.checkBoxDeleteLibrary1.Size = new System.Drawing.Size(221, 17);
      this.checkBoxDeleteLibrary1.TabIndex = 5;
      this.checkBoxDeleteLibrary1.Text = "Deletion of a single file from Media Library";
      this.checkBoxDeleteLibrary1.UseVisualStyleBackColor = true;
      // 
      // labelConfirmHeader
      // 
      this.labelConfirmHeader.AutoSize = true;
      this.labelConfirmHeader.Location = new System.Drawing.Point(6, 24);
      this.labelConfirmHeader.Name = "labelConfirmHeader";
      this.labelConfirmHeader.Size = new System.Drawing.Size(193, 13);
      this.labelConfirmHeader.TabIndex = 9;
      this.labelConfirmHeader.Text = "Show confirmation for following actions:";
      // 
      // ConfigureMessages
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBoxConfirmations);
      this.Name = "ConfigureMessages";
      this.Size = new System.Drawing.Size(290, 306);
      this.groupBoxConfirmations.ResumeLayout(false);
      this.groupBoxConfirmations.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
