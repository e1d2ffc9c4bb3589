/*
 * Shows an options dialog with a list of three settings pages on the left and a panel on the right
 * that holds one page at a time. The constructor builds the three pages and adds each to the list
 * with the page as the item's Tag. It then selects the first item and localizes the texts.
 * Choosing an item swaps the panel's only child for that item's page. Closing runs the format
 * page's BeforeDestroy, and disposing the form disposes all three pages.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace MELSALIO.MediaPlayer.Forms
{
  public class FormOptions : Form, MELSALIO.Classes.Localization.ILocalizeWindow
  {
    private Button buttonClose;
    private MELSALIO.MediaPlayer.Controls.ListBoxOptions listBoxOptions;
    private Panel panelOptions;
    /// <summary>
    /// The pages are created with the form and kept for its lifetime. Only one of them is in the
    /// panel at any moment, so the form itself owns and disposes all three.
    /// </summary>
    private MELSALIO.MediaPlayer.Forms.Configuration.ConfigureMain m_oConfigMain = new MELSALIO.MediaPlayer.Forms.Configuration.ConfigureMain();
    private MELSALIO.MediaPlayer.Forms.Configuration.ConfigureFormat m_oConfigFormat = new MELSALIO.MediaPlayer.Forms.Configuration.ConfigureFormat();
    private MELSALIO.MediaPlayer.Forms.Configuration.ConfigureMessages m_oConfigMessages = new MELSALIO.MediaPlayer.Forms.Configuration.ConfigureMessages();
    private IContainer components = null;

    public FormOptions()
    {
      InitializeComponent();
      // This handler is attached before CreateOptions runs, so the first selection that
      // CreateOptions makes can reach the handler.
      listBoxOptions.SelectedIndexChanged += new EventHandler(listBoxOptions_SelectedIndexChanged);

      CreateOptions();

      OnLocalize();
    }



    public void OnLocalize()
    {
      this.SuspendLayout();

      try
      {
        MELSALIO.Classes.Localization.Localizer oLocalizer = MELSALIO.Classes.Localization.Localizer.Main;

        this.Text             = oLocalizer.Get("Forms-Options-Title", "Options");
        buttonClose.Text      = oLocalizer.Get("Forms-Options-Close", "Close");

        // Indexes 0 to 2 follow the AddItem order in CreateOptions. Item texts are set only when
        // exactly those three items exist.
        if (listBoxOptions.Items.Count == 3)
        {
          listBoxOptions.SetItemText(0, MELSALIO.Classes.Localization.Localizer.Main.Get("Forms-Options-General-PageTitle",  "Main settings"));
          listBoxOptions.SetItemText(1, MELSALIO.Classes.Localization.Localizer.Main.Get("Forms-Options-CompactMode-PageTitle", "Compact modes"));
          listBoxOptions.SetItemText(2, MELSALIO.Classes.Localization.Localizer.Main.Get("Forms-Options-Messages-PageTitle", "Confirmations"));
        }
        listBoxOptions.Invalidate();
      }
      catch { }

      // These calls are outside the try, so the pages are still localized even if updating the
      // form's own texts throws.
      m_oConfigMain.OnLocalize();
      m_oConfigFormat.OnLocalize();
      m_oConfigMessages.OnLocalize();

      this.ResumeLayout();
    }



    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      // This runs before base.OnClosing, so it happens even if a Closing handler then cancels the
      // close.
      m_oConfigFormat.BeforeDestroy();

      base.OnClosing(e);
    }



    private void listBoxOptions_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        MELSALIO.MediaPlayer.Controls.ListBoxOptions.ListItem oItem = listBoxOptions.SelectedItem;
        // With no selection it falls back to the first item. If the list is empty, the resulting
        // exception is swallowed by the catch below.
        if (null == oItem)
          oItem = listBoxOptions.Items[0];

        if (oItem == null || null == oItem.Tag)
          return;

        // When the chosen page is already the panel's child, it returns early instead of removing
        // and re-adding it.
        if (panelOptions.Controls.Count == 1 && object.ReferenceEquals(panelOptions.Controls[0], oItem.Tag))
          return;

        Control oControl = oItem.Tag as Control;

        panelOptions.SuspendLayout();

        // Pages are added one at a time, so the count is 0 or 1. The old page is hidden before it
        // is detached, so it stays hidden until it is chosen again.
        if (panelOptions.Controls.Count == 1)
        {
          panelOptions.Controls[0].Visible = false;
          panelOptions.Controls.Clear();
        }

        panelOptions.Controls.Add(oControl);
        oControl.Visible = true;
        oControl.Dock = DockStyle.Fill;

        panelOptions.ResumeLayout();
      }
      catch { }
    }



    private void buttonClose_Click(object sender, EventArgs e)
    {
      this.Close();
    }


    private void CreateOptions()
    {
      m_oConfigMain.Visible = false;
      m_oConfigFormat.Visible = false;
      m_oConfigMessages.Visible = false;

      panelOptions.Controls.Clear();
      listBoxOptions.ClearItems();

      listBoxOptions.AddItem(MELSALIO.Classes.Localization.Localizer.Main.Get("Forms-Options-General-PageTitle",      "Main settings"),  MELSALIO.MediaPlayer.Properties.Resources.ConfigMain,     m_oConfigMain);
      listBoxOptions.AddItem(MELSALIO.Classes.Localization.Localizer.Main.Get("Forms-Options-CompactMode-PageTitle",  "Compact modes"),  MELSALIO.MediaPlayer.Properties.Resources.ConfigFormat,   m_oConfigFormat);
      listBoxOptions.AddItem(MELSALIO.Classes.Localization.Localizer.Main.Get("Forms-Options-Messages-PageTitle",     "Confirmations"),  MELSALIO.MediaPlayer.Properties.Resources.ConfigMessages, m_oConfigMessages);

      listBoxOptions.SelectedIndex = 0;
    }



    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      // Pages out of the panel are not among its controls, so they go here.
      if (disposing)
      {
        m_oConfigMain.Dispose();
        m_oConfigFormat.Dispose();
        m_oConfigMessages.Dispose();
      }
      base.Dispose(disposing);
    }



    /// <summary>
    /// The list sits at the left, the panel fills the rest and grows with the form, and Close stays
    /// at the bottom right. The form is a fixed, topmost dialog centred on its parent.
    /// </summary>
    private void InitializeComponent()
    {
      this.buttonClose = new Button();
      this.panelOptions = new Panel();
      this.listBoxOptions = new MELSALIO.MediaPlayer.Controls.ListBoxOptions();
      this.SuspendLayout();

      // buttonClose
      this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.buttonClose.Location = new Point(363, 259);
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Size = new Size(75, 23);
      this.buttonClose.TabIndex = 2;
      this.buttonClose.Text = "Close";
      this.buttonClose.UseVisualStyleBackColor = true;
      this.buttonClose.Click += new EventHandler(this.buttonClose_Click);

      // panelOptions
      this.panelOptions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.panelOptions.Location = new Point(137, 8);
      this.panelOptions.Name = "panelOptions";
      this.panelOptions.Size = new Size(301, 245);
      this.panelOptions.TabIndex = 5;

      // listBoxOptions
      this.listBoxOptions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
      this.listBoxOptions.BackColor = SystemColors.Window;
      this.listBoxOptions.Location = new Point(6, 8);
      this.listBoxOptions.Name = "listBoxOptions";
      this.listBoxOptions.SelectedIndex = -1;
      this.listBoxOptions.Size = new Size(125, 245);
      this.listBoxOptions.TabIndex = 4;
      this.listBoxOptions.Text = "listBoxOptions1";

      // FormOptions
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(444, 288);
      this.Controls.Add(this.panelOptions);
      this.Controls.Add(this.listBoxOptions);
      this.Controls.Add(this.buttonClose);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormOptions";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Options";
      this.TopMost = true;
      this.ResumeLayout(false);
    }
  }
}
