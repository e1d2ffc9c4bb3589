using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.Classes.Localization;

namespace MELSALIO.MediaPlayer.Forms.Configuration
{
  /// <summary>
  /// The control allows to set-up the Main parameters: the language and the options no other page
  /// edits.
  /// </summary>
  public class ConfigureMain : UserControl, ILocalizeWindow
  {
    #region Private Controls

    private GroupBox groupBoxMain;
    private Label labelLanguage;
    private ComboBox comboBoxLanguage;
    private CheckBox checkBoxLibraryLoadFileInfo;
    private CheckBox checkBoxPlaylistAutoSave;
    private CheckBox checkBoxWindowShowTray;
    private CheckBox checkBoxWindowShowTaskbar;

    #endregion

    #region Private Variables

    private bool m_bBusy = false;

    #endregion

    #region Constructor

    public ConfigureMain()
    {
      InitializeComponent();

      m_bBusy = true;

      // The languages are the ones the Localizer loaded from the *.Language files.
      for (int i = 0; i < Localizer.Main.LanguagesCount; i++)
      {
        comboBoxLanguage.Items.Add(Localizer.Main[i]);
        if (String.Compare(Localizer.Main[i], Classes.Options.Main.Language, true) == 0) comboBoxLanguage.SelectedIndex = i;
      }
      checkBoxLibraryLoadFileInfo.Checked = Classes.Options.Main.LibraryLoadFileInfo;
      checkBoxPlaylistAutoSave.Checked = Classes.Options.Main.PlaylistAutoSave;
      checkBoxWindowShowTray.Checked = Classes.Options.Main.WindowShowTray;
      checkBoxWindowShowTaskbar.Checked = Classes.Options.Main.WindowShowTaskbar;

      comboBoxLanguage.SelectedIndexChanged += new System.EventHandler(this.comboBoxLanguage_SelectedIndexChanged);
      checkBoxLibraryLoadFileInfo.CheckedChanged += new System.EventHandler(this.checkBoxLibraryLoadFileInfo_CheckedChanged);
      checkBoxPlaylistAutoSave.CheckedChanged += new System.EventHandler(this.checkBoxPlaylistAutoSave_CheckedChanged);
      checkBoxWindowShowTray.CheckedChanged += new System.EventHandler(this.checkBoxWindowShowTray_CheckedChanged);
      checkBoxWindowShowTaskbar.CheckedChanged += new System.EventHandler(this.checkBoxWindowShowTaskbar_CheckedChanged);

      m_bBusy = false;
    }

    #endregion

    #region Implementation

    private void comboBoxLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (m_bBusy || null == comboBoxLanguage.SelectedItem)
        return;

      // Setting the current language relocalizes every registered window, this page included.
      Classes.Options.Main.Language = (string)comboBoxLanguage.SelectedItem;
      Localizer.Main.CurrentLanguage = Classes.Options.Main.Language;
    }

    private void checkBoxLibraryLoadFileInfo_CheckedChanged(object sender, System.EventArgs e)
    {
      if (m_bBusy == false)
        Classes.Options.Main.LibraryLoadFileInfo = checkBoxLibraryLoadFileInfo.Checked;
    }

    private void checkBoxPlaylistAutoSave_CheckedChanged(object sender, System.EventArgs e)
    {
      if (m_bBusy == false)
        Classes.Options.Main.PlaylistAutoSave = checkBoxPlaylistAutoSave.Checked;
    }

    private void checkBoxWindowShowTray_CheckedChanged(object sender, System.EventArgs e)
    {
      if (m_bBusy == false)
        Classes.Options.Main.WindowShowTray = checkBoxWindowShowTray.Checked;
    }

    private void checkBoxWindowShowTaskbar_CheckedChanged(object sender, System.EventArgs e)
    {
      if (m_bBusy == false)
        Classes.Options.Main.WindowShowTaskbar = checkBoxWindowShowTaskbar.Checked;
    }

    #endregion

    #region ILocalizeWindow Members

    /// <summary>
    /// OnLocalize event handler.
    /// </summary>
    public void OnLocalize()
    {
      groupBoxMain.Text = Localizer.Main.Get("Forms-Options-General-Title", "Main settings");
      labelLanguage.Text = Localizer.Main.Get("Forms-Options-General-Language", "Language:");
      checkBoxLibraryLoadFileInfo.Text = Localizer.Main.Get("Forms-Options-General-LibraryLoadFileInfo", "Load file information in Media Library");
      checkBoxPlaylistAutoSave.Text = Localizer.Main.Get("Forms-Options-General-PlaylistAutoSave", "Save Current Playlist automatically");
      checkBoxWindowShowTray.Text = Localizer.Main.Get("Forms-Options-General-WindowShowTray", "Show icon in the notification area");
      checkBoxWindowShowTaskbar.Text = Localizer.Main.Get("Forms-Options-General-WindowShowTaskbar", "Show window in the taskbar");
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
      this.groupBoxMain = new System.Windows.Forms.GroupBox();
      this.labelLanguage = new System.Windows.Forms.Label();
      this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
      this.checkBoxLibraryLoadFileInfo = new System.Windows.Forms.CheckBox();
      this.checkBoxPlaylistAutoSave = new System.Windows.Forms.CheckBox();
      this.checkBoxWindowShowTray = new System.Windows.Forms.CheckBox();
      this.checkBoxWindowShowTaskbar = new System.Windows.Forms.CheckBox();
      this.groupBoxMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBoxMain
      // 
      this.groupBoxMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxMain.Controls.Add(this.labelLanguage);
      this.groupBoxMain.Controls.Add(this.comboBoxLanguage);
      this.groupBoxMain.Controls.Add(this.checkBoxLibraryLoadFileInfo);
      this.groupBoxMain.Controls.Add(this.checkBoxPlaylistAutoSave);
      this.groupBoxMain.Controls.Add(this.checkBoxWindowShowTray);
      this.groupBoxMain.Controls.Add(this.checkBoxWindowShowTaskbar);
      this.groupBoxMain.Location = new System.Drawing.Point(0, 0);
      this.groupBoxMain.Name = "groupBoxMain";
      this.groupBoxMain.Size = new System.Drawing.Size(290, 306);
      this.groupBoxMain.TabIndex = 0;
      this.groupBoxMain.TabStop = false;
      this.groupBoxMain.Text = "Main settings";
      // 
      // labelLanguage
      // 
      this.labelLanguage.AutoSize = true;
      this.labelLanguage.Location = new System.Drawing.Point(6, 24);
      this.labelLanguage.Name = "labelLanguage";
      this.labelLanguage.Size = new System.Drawing.Size(58, 13);
      this.labelLanguage.TabIndex = 0;
      this.labelLanguage.Text = "Language:";
      // 
      // comboBoxLanguage
      // 
      this.comboBoxLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxLanguage.FormattingEnabled = true;
      this.comboBoxLanguage.Location = new System.Drawing.Point(17, 43);
      this.comboBoxLanguage.Name = "comboBoxLanguage";
      this.comboBoxLanguage.Size = new System.Drawing.Size(263, 21);
      this.comboBoxLanguage.TabIndex = 1;
      // 
      // checkBoxLibraryLoadFileInfo
      // 
      this.checkBoxLibraryLoadFileInfo.AutoSize = true;
      this.checkBoxLibraryLoadFileInfo.Location = new System.Drawing.Point(17, 80);
      this.checkBoxLibraryLoadFileInfo.Name = "checkBoxLibraryLoadFileInfo";
      this.checkBoxLibraryLoadFileInfo.Size = new System.Drawing.Size(210, 17);
      this.checkBoxLibraryLoadFileInfo.TabIndex = 2;
      this.checkBoxLibraryLoadFileInfo.Text = "Load file information in Media Library";
      this.checkBoxLibraryLoadFileInfo.UseVisualStyleBackColor = true;
      // 
      // checkBoxPlaylistAutoSave
      // 
      this.checkBoxPlaylistAutoSave.AutoSize = true;
      this.checkBoxPlaylistAutoSave.Location = new System.Drawing.Point(17, 101);
      this.checkBoxPlaylistAutoSave.Name = "checkBoxPlaylistAutoSave";
      this.checkBoxPlaylistAutoSave.Size = new System.Drawing.Size(210, 17);
      this.checkBoxPlaylistAutoSave.TabIndex = 3;
      this.checkBoxPlaylistAutoSave.Text = "Save Current Playlist automatically";
      this.checkBoxPlaylistAutoSave.UseVisualStyleBackColor = true;
      // 
      // checkBoxWindowShowTray
      // 
      this.checkBoxWindowShowTray.AutoSize = true;
      this.checkBoxWindowShowTray.Location = new System.Drawing.Point(17, 122);
      this.checkBoxWindowShowTray.Name = "checkBoxWindowShowTray";
      this.checkBoxWindowShowTray.Size = new System.Drawing.Size(210, 17);
      this.checkBoxWindowShowTray.TabIndex = 4;
      this.checkBoxWindowShowTray.Text = "Show icon in the notification area";
      this.checkBoxWindowShowTray.UseVisualStyleBackColor = true;
      // 
      // checkBoxWindowShowTaskbar
      // 
      this.checkBoxWindowShowTaskbar.AutoSize = true;
      this.checkBoxWindowShowTaskbar.Location = new System.Drawing.Point(17, 143);
      this.checkBoxWindowShowTaskbar.Name = "checkBoxWindowShowTaskbar";
      this.checkBoxWindowShowTaskbar.Size = new System.Drawing.Size(210, 17);
      this.checkBoxWindowShowTaskbar.TabIndex = 5;
      this.checkBoxWindowShowTaskbar.Text = "Show window in the taskbar";
      this.checkBoxWindowShowTaskbar.UseVisualStyleBackColor = true;
      // 
      // ConfigureMain
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBoxMain);
      this.Name = "ConfigureMain";
      this.Size = new System.Drawing.Size(290, 306);
      this.groupBoxMain.ResumeLayout(false);
      this.groupBoxMain.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
