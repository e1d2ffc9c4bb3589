/*
 * Shows details of the current media file in a read-only text box, or only an info icon when there
 * is no file. SetStatusFile writes the name, path, size, creation date and duration at once, then
 * reads extended tags on a thread-pool thread through an asynchronous delegate call. The callback
 * queues title/value pairs in a locked list, and a 500 ms UI timer moves them into the box. Each
 * line is kept twice: the Tag holds it with #Name# placeholders and the Text holds it localized,
 * so OnLocalize can rebuild the Text in another language.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using MELSALIO.Classes.Localization;

using MELSALIO.IO.Info.Extended;

using MELSALIO.MediaPlayer.Classes;

namespace MELSALIO.MediaPlayer.Controls
{
  public class PlayerStatus : UserControl, ILocalizeWindow
  {
    /// <summary>
    /// Raised with null event data when either icon label is clicked.
    /// </summary>
    public event EventHandler Clicked;

    private TextBox textBoxValues;
    private Label labelIcon;
    private Label labelIcon2;
    private IContainer components = null;

    /// <summary>
    /// Path currently shown. Empty means the no-file state; the stored value also lets a repeated
    /// call with the same path be refused.
    /// </summary>
    private string           m_sPath                   = "";
    /// <summary>
    /// Kept so that the callback can call EndInvoke on the delegate that started the read.
    /// </summary>
    private GetFileInfoDelegate m_oGetInfoDelegate     = null;
    private Timer m_oTimerExtendedInfo                 = new Timer();
    /// <summary>
    /// Flat list of pairs in which each title is followed by its value; the worker callback fills
    /// it and the timer empties it.
    /// </summary>
    private List<string> m_arExtendedInfo              = new List<string>();

    public bool IsValid
    {
      get { return (m_sPath != null && m_sPath.Length > 0); }
    }

    public PlayerStatus()
    {
      InitializeComponent();

      labelIcon.Click += new EventHandler(labelIcon_Click);
      labelIcon2.Click += new EventHandler(labelIcon_Click);

      m_oTimerExtendedInfo.Interval = 500;
      m_oTimerExtendedInfo.Enabled = true;
      m_oTimerExtendedInfo.Tick += new EventHandler(timerExtendedInfo_Tick);
    }

    #region ILocalizeWindow Members

    public void OnLocalize()
    {
      try
      {
        // The Tag still holds the #Name# placeholders, so localizing it again gives the full text
        // in the current language.
        string sValue = (string)textBoxValues.Tag;
        if (null == sValue)
          return;

        textBoxValues.Text = LocalizeString(sValue);
      }
      catch
      {
      }
    }

    #endregion

    #region Events

    void timerExtendedInfo_Tick(object sender, EventArgs e)
    {
      // The count is read without the lock only as a quick check; the list itself is read and
      // cleared under the lock.
      if (m_arExtendedInfo.Count > 0)
      {
        lock (m_arExtendedInfo)
        {
          // Starting at 1 and stepping by 2 pairs each value with the title before it: [Artist, X,
          // Album, Y] adds two lines.
          for (int i = 1; i < m_arExtendedInfo.Count; i += 2)
            AddValue( m_arExtendedInfo[i-1], m_arExtendedInfo[i] );

          m_arExtendedInfo.Clear();
        }
      }
    }

    void labelIcon_Click(object sender, EventArgs e)
    {
      if (null != Clicked)
        Clicked(this, null);
    }

    #endregion

    #region Set Functions

    public bool SetStatusNone(int nWidth, int nHeight)
    {
      // A hidden text box means the none state is already shown, so nothing changes and the call
      // returns false.
      if (false == textBoxValues.Visible)
        return false;

      m_sPath = "";

      try
      {
        this.SuspendLayout();
        textBoxValues.Visible = false;
        labelIcon.Visible = true;
        labelIcon2.Visible = false;
        Size = new Size(nWidth, nHeight);
      }
      catch
      {
      }

      this.ResumeLayout();
      return true;
    }

    public bool SetStatusFile(string sPath, string sDuration, int nWidth, int nHeight, bool bShowStatusHideButton)
    {
      if (null == sPath || sPath.Length < 1)
        return SetStatusNone(nWidth, nHeight);

      // The same path again leaves the shown values as they are and returns false.
      if (m_sPath == sPath)
        return false;

      m_sPath = sPath;
      // Tags still queued for the previous file are dropped. A read of it still running ends on
      // the new delegate, whose EndInvoke refuses its result.
      lock (m_arExtendedInfo)
        m_arExtendedInfo.Clear();

      try
      {
        this.SuspendLayout();

        textBoxValues.Visible = true;
        textBoxValues.Text = "";
        // Clearing both Text and Tag starts a fresh set of lines for this file.
        textBoxValues.Tag = "";
        labelIcon.Visible = false;
        labelIcon2.Visible = bShowStatusHideButton;
        Size = new Size(nWidth, nHeight);

        // If reading the file data throws, the catch ends setup here: the later lines and the tag
        // read are skipped, while the new path stays set.
        FileInfo info = new FileInfo(sPath);

        AddValue("File", info.Name);
        AddValue("Path", sPath);
        AddValue("Size", Common.FileSizeToLongString(info.Length, false, true));
        AddValue("Date", info.CreationTime.ToString("yyyy-MMM-dd HH:mm:ss"));
        AddValue("Duration", sDuration);

        m_oGetInfoDelegate = new GetFileInfoDelegate(GetFileInfo);
        // The read runs on a thread-pool thread, and its callback runs there too, not on the UI
        // thread.
        m_oGetInfoDelegate.BeginInvoke(sPath, new AsyncCallback(CallbackGetFileInfo), null);
      }
      catch
      {
      }

      // Outside the try, so layout resumes even when setup throws.
      this.ResumeLayout();
      return true;
    }

    private void AddValue(string sName, string sValue)
    {
      // An empty name or value adds no line, so an empty duration is left out.
      if (sName.Length < 1 || sValue.Length < 1)
        return;

      try
      {
        string sPrevious = (string)textBoxValues.Tag;
        if (null == sPrevious)
          sPrevious = "";

        if (sPrevious.Length > 0)
          sPrevious += "\r\n";

        // A Tag line looks like #Duration#, a tab, then the value; lines are joined with CRLF.
        textBoxValues.Tag = sPrevious + "#" + sName + "#" + "\t" + sValue;
      }
      catch
      {
      }

      try
      {
        string sPrevious = textBoxValues.Text;
        if (sPrevious.Length > 0)
          sPrevious += "\r\n";

        textBoxValues.Text = sPrevious + LocalizeString("#" + sName + "#") + "\t" + sValue;
      }
      catch
      {
      }
    }

    #endregion

    #region GetFileInfo

    private delegate Hashtable GetFileInfoDelegate(string sFilePath);

    /// <summary>
    /// Runs on the worker thread. Any exception becomes null, which the callback treats as no tags.
    /// </summary>
    private Hashtable GetFileInfo(string sFilePath)
    {
      try
      {
        return ExtenderInfoReader.GetFileInfo(sFilePath);
      }
      catch
      {
      }

      return null;
    }

    private void CallbackGetFileInfo(IAsyncResult ar)
    {
      if (null == m_oGetInfoDelegate)
        return;

      try
      {
        Hashtable oTable = m_oGetInfoDelegate.EndInvoke(ar);
        if (null == oTable)
          return;

        // The six tags are queued in this fixed order, each only if present and non-empty.
        CallbackGetFileInfoProcessValue(oTable, ExtendedInfoTypes.MediaArtist, "Artist");
        CallbackGetFileInfoProcessValue(oTable, ExtendedInfoTypes.MediaAlbum, "Album");
        CallbackGetFileInfoProcessValue(oTable, ExtendedInfoTypes.MediaYear, "Year");
        CallbackGetFileInfoProcessValue(oTable, ExtendedInfoTypes.MediaTrack, "Track");
        CallbackGetFileInfoProcessValue(oTable, ExtendedInfoTypes.MediaTitle, "Title");
        CallbackGetFileInfoProcessValue(oTable, ExtendedInfoTypes.MediaGenre, "Genre");

      }
      catch
      {
      }
    }

    private void CallbackGetFileInfoProcessValue(Hashtable oTable, ExtendedInfoTypes eType, string sTitle)
    {
      try
      {
        object oValue = oTable[eType];
        if (null == oValue)
          return;

        // Each entry is cast to ExtendedInfo; a wrong type throws, the exception is swallowed, and
        // that tag adds nothing.
        string s = ((ExtendedInfo)oValue).Value;
        if (s.Length > 0)
        {
          // Locked because this runs on the worker thread while the UI timer drains the list.
          lock (m_arExtendedInfo)
          {
            m_arExtendedInfo.Add( sTitle );
            m_arExtendedInfo.Add( s );
          }
        }
      }
      catch
      {
      }
    }

    #endregion

    #region Common

    private string LocalizeString(string sValue)
    {
      if (null == sValue || sValue.Length < 1)
        return "";

      try
      {
        // Each known placeholder is replaced with its localized name, with the English name as
        // fallback; unknown placeholders stay as they are.
        sValue = sValue.Replace("#File#", Localizer.Main.Get("Forms-Main-Views-Status-Names-File", "File"));
        sValue = sValue.Replace("#Path#", Localizer.Main.Get("Forms-Main-Views-Status-Names-Path", "Path"));
        sValue = sValue.Replace("#Size#", Localizer.Main.Get("Forms-Main-Views-Status-Names-Size", "Size"));
        sValue = sValue.Replace("#Date#", Localizer.Main.Get("Forms-Main-Views-Status-Names-Date", "Date"));
        sValue = sValue.Replace("#Duration#", Localizer.Main.Get("Forms-Main-Views-Status-Names-Duration", "Duration"));
        sValue = sValue.Replace("#Artist#", Localizer.Main.Get("Forms-Main-Views-Status-Names-Artist", "Artist"));
        sValue = sValue.Replace("#Album#", Localizer.Main.Get("Forms-Main-Views-Status-Names-Album", "Album"));
        sValue = sValue.Replace("#Year#", Localizer.Main.Get("Forms-Main-Views-Status-Names-Year", "Year"));
        sValue = sValue.Replace("#Track#", Localizer.Main.Get("Forms-Main-Views-Status-Names-Track", "Track"));
        sValue = sValue.Replace("#Title#", Localizer.Main.Get("Forms-Main-Views-Status-Names-Title", "Title"));
        sValue = sValue.Replace("#Genre#", Localizer.Main.Get("Forms-Main-Views-Status-Names-Genre", "Genre"));
      }
      catch
      {
      }

      // After an exception, the partly replaced string is returned.
      return sValue;
    }

    #endregion

    #region Designer

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      // The tag timer is no component of the container.
      if (disposing)
        m_oTimerExtendedInfo.Dispose();

      base.Dispose(disposing);
    }

    /// <summary>
    /// The text box fills the control through its anchors, the info icon sits top-left, and the
    /// second icon is anchored bottom-right.
    /// </summary>
    private void InitializeComponent()
    {
      this.textBoxValues = new TextBox();
      this.labelIcon = new Label();
      this.labelIcon2 = new Label();
      this.SuspendLayout();

      this.textBoxValues.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.textBoxValues.BackColor = Color.Black;
      this.textBoxValues.BorderStyle = BorderStyle.FixedSingle;
      this.textBoxValues.ForeColor = Color.White;
      this.textBoxValues.Location = new Point(3, 3);
      this.textBoxValues.Multiline = true;
      this.textBoxValues.Name = "textBoxValues";
      this.textBoxValues.ReadOnly = true;
      this.textBoxValues.Size = new Size(194, 194);
      this.textBoxValues.TabIndex = 0;
      this.textBoxValues.TabStop = false;
      this.textBoxValues.Text = " ";
      this.textBoxValues.WordWrap = false;

      this.labelIcon.Image = Properties.Resources.Info16;
      this.labelIcon.Location = new Point(1, 1);
      this.labelIcon.Name = "labelIcon";
      this.labelIcon.Size = new Size(16, 16);
      this.labelIcon.TabIndex = 1;

      this.labelIcon2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.labelIcon2.Image = Properties.Resources.Video16;
      this.labelIcon2.Location = new Point(183, 183);
      this.labelIcon2.Name = "labelIcon2";
      this.labelIcon2.Size = new Size(16, 16);
      this.labelIcon2.TabIndex = 2;

      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = Color.Black;
      this.Controls.Add(this.labelIcon2);
      this.Controls.Add(this.labelIcon);
      this.Controls.Add(this.textBoxValues);
      this.Name = "PlayerStatus";
      this.Size = new Size(200, 200);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
