/*
 * A playlist control that shows media files as rows of a list, with each row's name numbered and
 * its size and tag columns filled in lazily. SetItems hands paths to AddItems, which keeps only
 * existing files and stores an ItemInfo in each row's Tag; every later lookup reads paths back
 * from that Tag. A timer walks the visible rows one per tick and calls UpdateItemExtendedInfo,
 * which loads the tags once through ItemInfo and appends one cell per column. Removal, reordering
 * and option changes renumber the rows through UpdateList, and changes of the current row are
 * reported through SelectedIndexChanged.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using MELSALIO.Classes;
using MELSALIO.IO.Info;
using MELSALIO.IO.Info.Extended;

namespace MELSALIO.Controls.MediaPlayer.Playlist
{
    /// <summary>
    /// The list keeps two kinds of state apart: the highlighted rows (SelectedIndices) and a single
    /// current row (SelectedIndex), which only Enter, double-click, removal and the Select methods
    /// change.
    /// </summary>
    public class ViewPlaylist : UserControl
    {
        private enum ItemTypes
        {
            Audio = 1,
            Video = 2,
            Flash = 3,
        }

        /// <summary>
        /// Holds one file's path, size text, media kind and tag values; an instance lives in the
        /// Tag of its list row for as long as the row exists.
        /// </summary>
        private class ItemInfo
        {
            public ItemTypes Type { get { return m_eType; } }
            public string Name { get { return m_strName; } }
            public string FullPath { get { return m_strFullPath; } }
            public string FileSize { get { return m_strFileSize; } }

            public string Artist { get { return m_sArtist; } }
            public string Title { get { return m_sTitle; } }
            public string Album { get { return m_sAlbum; } }
            public string Duration { get { return m_sDuration; } }
            public string Track { get { return m_sTrack; } }
            public string Genre { get { return m_sGenre; } }
            public string Year { get { return m_sYear; } }

            private ExtenderInfoReader.AsyncInfo m_oAsyncInfo = new ExtenderInfoReader.AsyncInfo();

            private ItemTypes m_eType = ItemTypes.Audio;
            private string m_strName = "";
            private string m_strFullPath = "";
            private string m_strFileSize = "";

            private string m_sArtist = "";
            private string m_sTitle = "";
            private string m_sAlbum = "";
            private string m_sDuration = "";
            private string m_sTrack = "";
            private string m_sGenre = "";
            private string m_sYear = "";

            /// <summary>
            /// Set once reading has ended, whether it succeeded or threw, so the file is opened at
            /// most that one time; a failed Open leaves it false and the read is retried.
            /// </summary>
            private bool m_bInfoLoaded = false;


            public ItemInfo(string strFullPath, string strFileSize)
            {
                m_strName = Path.GetFileName(strFullPath);
                m_strFullPath = strFullPath;
                m_strFileSize = strFileSize;

                // The kind comes from finding the lower-cased extension as text in a list of
                // patterns: ".mp3" is found, so Audio; ".swf" gives Flash; anything not found,
                // such as ".avi", falls through to Video.
                string strExt = Path.GetExtension(strFullPath).ToLower();
                if ("*.cda;*.wav;*.mp3;*.mid;*.midi;*.rmi;*.mpa;*.wma;*.wax;*.aif;*.aiff;*.aifc;*.aic;".IndexOf(strExt) >= 0)
                {
                    m_eType = ItemTypes.Audio;
                    return;
                }
                else if ("*.swf;*.flv;".IndexOf(strExt) >= 0)
                {
                    m_eType = ItemTypes.Flash;
                    return;
                }
                else
                {
                    m_eType = ItemTypes.Video;
                    return;
                }
            }

            /// <summary>
            /// Returns false only when the file cannot be opened, which makes the timer retry this
            /// row; a null result returns true without setting the loaded flag, so the next call
            /// reads again.
            /// </summary>
            public bool LoadExtendedInfo()
            {
                if (m_bInfoLoaded) return true;

                try
                {
                    if (!m_oAsyncInfo.Open(m_strFullPath)) return false;
                    FileInformation oInfo = m_oAsyncInfo.GetInfo();

                    if (oInfo == null) return true;
                    
                    // Each tag name is tested by substring, in a fixed order, and the first test
                    // that matches decides the field; later entries overwrite earlier ones.
                    for(int nGroup = 0; nGroup < oInfo.Count; nGroup++)
                        for (int nItem = 0; nItem < oInfo[nGroup].Count; nItem++)
                        {
                            string nam = oInfo[nGroup][nItem].Name;

                            // Because Artist is tested first, a name such as "Album Artist" fills
                            // Artist, and because Album comes before Title, "Album Title" fills
                            // Album.
                            if (nam.IndexOf("Artist", StringComparison.InvariantCultureIgnoreCase) >= 0)
                            {
                                m_sArtist = oInfo[nGroup][nItem].Value;
                                continue;
                            }

                            if (nam.IndexOf("Album", StringComparison.InvariantCultureIgnoreCase) >= 0)
                            {
                                m_sAlbum = oInfo[nGroup][nItem].Value;
                                continue;
                            }

                            if (nam.IndexOf("Title", StringComparison.InvariantCultureIgnoreCase) >= 0)
                            {
                                m_sTitle = oInfo[nGroup][nItem].Value;
                                continue;
                            }

                            if (nam.IndexOf("Duration", StringComparison.InvariantCultureIgnoreCase) >= 0)
                            {
                                m_sDuration = oInfo[nGroup][nItem].Value;
                                continue;
                            }

                            if (nam.IndexOf("Track", StringComparison.InvariantCultureIgnoreCase) >= 0)
                            {
                                m_sTrack = oInfo[nGroup][nItem].Value;
                                continue;
                            }

                            // Genre keeps the first non-empty value found under either name,
                            // unlike the other fields, which keep the last one.
                            if (nam.IndexOf("Genre", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                                nam.IndexOf("Category", StringComparison.InvariantCultureIgnoreCase) >= 0)
                            {
                                if (m_sGenre.Length < 1 && oInfo[nGroup][nItem].Value.Length > 0)
                                    m_sGenre = oInfo[nGroup][nItem].Value;
                                continue;
                            }

                            if (nam.IndexOf("Year", StringComparison.InvariantCultureIgnoreCase) >= 0)
                            {
                                m_sYear = oInfo[nGroup][nItem].Value;
                                continue;
                            }

                        }
                    
                }
                catch { }

                m_bInfoLoaded = true;
                return true;
            }
        }

        /// <summary>
        /// Raised with null arguments whenever the current row is set by the user or by the removal
        /// and selection methods here.
        /// </summary>
        public event EventHandler SelectedIndexChanged;
        /// <summary>
        /// Raised when the empty-playlist message is double-clicked; this control adds no files by
        /// itself.
        /// </summary>
        public event EventHandler RequestAddFiles;

        /// <summary>
        /// Reads and writes the list's current row directly; setting it here does not raise
        /// SelectedIndexChanged.
        /// </summary>
        public int SelectedIndex
        {
            get { return listViewItems.SelectedIndex; }
            set { listViewItems.SelectedIndex = value; }
        }

        private Hashtable m_oGroups = new Hashtable();

        private bool m_bPlaylistShowNumbers = true;
        private ListView listViewItems;
        private Label labelBorder;
        private ImageList imageList1;
        private System.ComponentModel.IContainer components;
        private Label labelNoItems;

        private Timer m_oTimerUpdateInfo = new Timer();
        /// <summary>
        /// Index of the next row the timer fills; -1 or any value above the top row makes the next
        /// tick restart from the top visible row.
        /// </summary>
        private int m_nUpdateItem = -1;
        /// <summary>
        /// Top visible row seen at the last tick, used to notice scrolling.
        /// </summary>
        private int m_nLastTopItem = -1;

        public ViewPlaylist()
        {
            InitializeComponent();
            listViewItems.ShowGroups = false;
            listViewItems.ItemOrderChanged += new EventHandler(listViewItems_ItemOrderChanged);
            listViewItems.SizeChanged += new EventHandler(listViewItems_SizeChanged);

            // Add columns...
            this.AddColumn("Name", 200);

            this.AddColumn("Size", 60);
            this.AddColumn("Duration", 55);
            this.AddColumn("Artist", 60);
            this.AddColumn("Album", 60);
            this.AddColumn("Track", 25);
            this.AddColumn("Title", 60);
            this.AddColumn("Genre", 60);
            this.AddColumn("Year", 40);

            // The first tick waits five seconds; once there are rows to fill, the interval drops
            // to 50 ms.
            m_oTimerUpdateInfo.Interval = 5000;
            m_oTimerUpdateInfo.Enabled = true;
            m_oTimerUpdateInfo.Tick += new EventHandler(timerUpdateInfo_Tick);
        }

        /// <summary>
        /// Fills at most one row per tick. Example: with rows 10 to 30 visible, each tick loads the
        /// next row; when row 31 is reached and lies below the list, the index goes back to 10, and
        /// the already filled rows then pass one per tick without reading any file.
        /// </summary>
        private void timerUpdateInfo_Tick(object sender, EventArgs e)
        {
            if (!this.Visible) return;
            if (listViewItems.TopItem == null) return;

            // Scrolling makes the scan start again at the new top row instead of going on below
            // the old view.
            if (m_nLastTopItem != listViewItems.TopItem.Index)
            {
                m_nLastTopItem = listViewItems.TopItem.Index;
                m_nUpdateItem = m_nLastTopItem;
            }

            if (m_nUpdateItem < m_nLastTopItem) m_nUpdateItem = m_nLastTopItem;
            if (m_nUpdateItem < 0 || m_nUpdateItem >= listViewItems.Items.Count) return;

            m_oTimerUpdateInfo.Interval = 50;

            while (m_nUpdateItem < listViewItems.Items.Count)
            {
                Rectangle oRect = listViewItems.Items[m_nUpdateItem].Bounds;
                if (oRect.Top >= listViewItems.Bounds.Bottom)
                {
                    m_nUpdateItem = m_nLastTopItem;
                    break;
                }
                else
                {
                    // A false result keeps the index, so the same row is tried again on the next
                    // tick.
                    if(UpdateItemExtendedInfo(m_nUpdateItem))
                        m_nUpdateItem++;
                    break;
                }
            }
        }

        private void listViewItems_ItemOrderChanged(object sender, EventArgs e)
        {
            UpdateList();
        }

        private void listViewItems_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click is treated like Enter so both make the clicked row current.
            listViewItems_KeyDown(sender, new KeyEventArgs(Keys.Return));
        }

        private void listViewItems_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter only acts when exactly one row is highlighted; that row becomes the
                // current one.
                if (listViewItems.SelectedIndices.Count != 1) return;
                listViewItems.SelectedIndex = listViewItems.SelectedIndices[0];

                if (SelectedIndexChanged != null)
                    SelectedIndexChanged(this, null);

                return;
            }
            else
                if (e.KeyCode == Keys.Delete)
                {
                    RemoveSelectedItems();
                    return;
                }
                else
                    if (e.KeyCode == Keys.A && e.Control && !e.Alt && !e.Shift)
                    {
                        // All rows are added inside BeginUpdate so the list redraws once.
                        listViewItems.BeginUpdate();
                        for (int i = 0; i < listViewItems.Items.Count; i++)
                            listViewItems.SelectedIndices.Add(i);
                        listViewItems.EndUpdate();
                        return;
                    }

        }

        /// <summary>
        /// Setting the index to one above the top row makes the next tick raise it to the top row,
        /// so rows that became visible by resizing get filled.
        /// </summary>
        private void listViewItems_SizeChanged(object sender, EventArgs e)
        {
            if (listViewItems.TopItem != null)
                m_nUpdateItem = listViewItems.TopItem.Index - 1;
        }

        private void labelNoItems_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (RequestAddFiles != null)
                RequestAddFiles(this, null);
        }

        public void OptionsLoad(Options oOptions)
        {
            // The option defaults to true, and UpdateList applies it to the rows already in the
            // list.
            m_bPlaylistShowNumbers = oOptions.GetValueBool("Playlist-ShowNumbers", true);

            UpdateList();
        }

        public int GetItemCount()
        {
            return listViewItems.Items.Count;
        }

        public string GetItemAt(int nIndex)
        {
            // Returns an empty string, never null, for an index out of range or a row without
            // ItemInfo.
            if (nIndex < 0 || nIndex >= listViewItems.Items.Count) return "";

            if (listViewItems.Items[nIndex].Tag == null) return "";
            if (listViewItems.Items[nIndex].Tag.GetType() != typeof(ItemInfo)) return "";

            return (((ItemInfo)listViewItems.Items[nIndex].Tag).FullPath );
        }

        /// <summary>
        /// With no highlighted row the current row's path is returned; otherwise the focused
        /// highlighted row wins, then the first highlighted row.
        /// </summary>
        public string GetFocusedItem()
        {
            if (listViewItems.SelectedIndices.Count < 1) return GetItemAt(listViewItems.SelectedIndex);

            for (int i = 0; i < listViewItems.SelectedItems.Count; i++)
            {
                if (listViewItems.SelectedItems[i].Focused)
                    if (listViewItems.SelectedItems[i].Tag != null)
                        if (listViewItems.SelectedItems[i].Tag.GetType() == typeof(ItemInfo))
                            return (((ItemInfo)listViewItems.SelectedItems[i].Tag).FullPath);
            }

            if (listViewItems.SelectedItems[0].Tag != null)
                if (listViewItems.SelectedItems[0].Tag.GetType() == typeof(ItemInfo))
                    return (((ItemInfo)listViewItems.SelectedItems[0].Tag).FullPath);

            return "";
        }

        public List<string> GetAllItems()
        {
            List<string> arrList = new List<string>();

            for (int i = 0; i < listViewItems.Items.Count; i++)
                if (listViewItems.Items[i].Tag != null)
                    if (listViewItems.Items[i].Tag.GetType() == typeof(ItemInfo))
                        arrList.Add(((ItemInfo)listViewItems.Items[i].Tag).FullPath);

            return arrList;
        }

        /// <summary>
        /// Hands out the inner list itself, so callers can change rows and selection without going
        /// through this control.
        /// </summary>
        public ListView GetListView()
        {
            return listViewItems;
        }
        


        public void RemoveSelectedItems()
        {
            List<int> arrIndices = new List<int>();
            int nFocusIndex = listViewItems.SelectedIndex;
            bool bRemoveFocus = false;

            listViewItems.BeginUpdate();
            // Indices are copied first because removing rows changes SelectedIndices while the
            // loop runs.
            int[] arrSel = new int[listViewItems.SelectedIndices.Count];
            listViewItems.SelectedIndices.CopyTo(arrSel, 0);
            arrIndices.AddRange(arrSel);
            
            for (int i = 0; i < arrSel.Length; i++)
                if (arrSel[i] == nFocusIndex)
                    bRemoveFocus = true;

            arrIndices.Sort();

            // Rows are removed from the highest index down so each removal leaves the lower
            // indices still valid; for rows 2 and 5, row 5 goes before row 2.
            for (int i = arrIndices.Count - 1; i >= 0; i--)
                listViewItems.Items.RemoveAt(arrIndices[i]);

            listViewItems.EndUpdate();

            // When the current row itself was removed, whatever index the list holds afterwards is
            // clamped to the last row, giving -1 for an empty list. Otherwise, with current row 7
            // and rows 2, 5 and 9 removed, the current row becomes 7 − 2 = 5.
            if (bRemoveFocus)
            {
                int nNewFocus = listViewItems.SelectedIndex;

                if (nNewFocus >= listViewItems.Items.Count)
                    nNewFocus = listViewItems.Items.Count - 1;

                listViewItems.SelectedIndex = nNewFocus;

                if (SelectedIndexChanged != null)
                    SelectedIndexChanged(this, null);
            }
            // Rows removed above the current item move it up by as many.
            else if (nFocusIndex >= 0)
                listViewItems.SelectedIndex = nFocusIndex - arrIndices.FindAll(n => n < nFocusIndex).Count;

            // Rows below each removed row are renumbered, and the empty-list message is shown if
            // nothing is left.
            UpdateList();
            ShowNoItemsMessage();
        }

        public void RemoveAllItems()
        {
            listViewItems.BeginUpdate();

            listViewItems.Items.Clear();
            listViewItems.Groups.Clear();
            // The event is raised even if the list was already empty.
            listViewItems.SelectedIndex = -1;

            listViewItems.EndUpdate();

            m_oGroups.Clear();

            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, null);

            ShowNoItemsMessage();
        }

        /// <summary>
        /// Compares full paths ignoring case and returns the first match, or -1 when none matches.
        /// </summary>
        public int FindItem(string strPath)
        {
            for (int i = 0; i < listViewItems.Items.Count; i++)
            {
                if (listViewItems.Items[i].Tag != null &&
                    listViewItems.Items[i].Tag.GetType() == typeof(ItemInfo) &&
                    String.Compare(((ItemInfo)listViewItems.Items[i].Tag).FullPath, strPath, true) == 0)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// With bClearPlaylist false the paths are appended and numbering continues after the rows
        /// already present.
        /// </summary>
        public void SetItems(List<string> arrFilePaths, bool bClearPlaylist)
        {
            listViewItems.BeginUpdate();
            if (bClearPlaylist)
            {
                listViewItems.Items.Clear();
                listViewItems.Groups.Clear();
                m_oGroups.Clear();
            }

            AddItems(arrFilePaths);

            ShowNoItemsMessage();

            listViewItems.EndUpdate();
        }

        /// <summary>
        /// Only sets row 0 when there is no valid current row; an existing current row is kept and
        /// no event is raised.
        /// </summary>
        public void SelectFirst()
        {
            if (listViewItems.Items.Count > 0)
            {
                if (listViewItems.SelectedIndex < 0 ||
                    listViewItems.SelectedIndex >= listViewItems.Items.Count)
                {
                    listViewItems.SelectedIndex = 0;

                    if (SelectedIndexChanged != null)
                        SelectedIndexChanged(this, null);
                }
            }
        }

        /// <summary>
        /// Indices out of range are ignored; a valid index raises the event even if it is already
        /// current.
        /// </summary>
        public void SelectByIndex(int nIndex)
        {
            if (listViewItems.Items.Count > 0 &&
                nIndex >= 0 && nIndex < listViewItems.Items.Count)
            {
                listViewItems.SelectedIndex = nIndex;

                if (SelectedIndexChanged != null)
                    SelectedIndexChanged(this, null);
            }
        }

        public void EnsureVisible(int nIndex)
        {
            // A negative index means the current row, and nothing is scrolled when there is none.
            if (nIndex < 0)
                nIndex = listViewItems.SelectedIndex;

            if (nIndex < 0) return;

            listViewItems.EnsureVisible(nIndex);
        }

        private void AddItems(List<string> arrFilePaths)
        {
            if (arrFilePaths == null || arrFilePaths.Count < 1) return;

            // The timer is stopped so no tick reads rows while they are being added.
            m_oTimerUpdateInfo.Enabled = false;

            for(int i=0; i<arrFilePaths.Count;i++)
            try
            {
                FileInfo oFile = new FileInfo(arrFilePaths[i]);
                // Paths of missing files are skipped, and an exception for one path skips only
                // that path.
                if (oFile == null || !oFile.Exists) continue;

                // Create item...
                ItemInfo oInfo = new ItemInfo(arrFilePaths[i], GetFileSize(oFile.Length));
                // The row starts with its text only; the size and tag cells come later from
                // UpdateItemExtendedInfo.
                ListViewItem oItem = new ListViewItem();

                // Fill item data...
                oItem.Tag = oInfo;

                // Set image...
                if (oInfo.Type == ItemTypes.Audio)
                    oItem.ImageIndex = 1;
                else
                    oItem.ImageIndex = 2;

                // Set name...
                if (m_bPlaylistShowNumbers)
                    oItem.Text = (listViewItems.Items.Count + 1).ToString() + ". " + oInfo.Name;
                else
                    oItem.Text = oInfo.Name;

                // Add item...
                listViewItems.Items.Add(oItem);
            }
            catch { }

            // Resetting to -1 makes the next tick start filling from the top visible row.
            m_nUpdateItem = -1;
            m_oTimerUpdateInfo.Enabled = true;
        }

        private void AddColumn(string sName, int nSize)
        {
            ColumnHeader oColumn = new ColumnHeader();
            oColumn.Text = sName;
            oColumn.Width = nSize;
            listViewItems.Columns.Add(oColumn);
        }

        /// <summary>
        /// Run after any change of row order or of the numbering option, so each number matches its
        /// row's position.
        /// </summary>
        private void UpdateList()
        {
            listViewItems.BeginUpdate();
            for (int i = 0; i < listViewItems.Items.Count; i++)
            {
                ListViewItem oItem = listViewItems.Items[i];
                // Every row is renumbered. A row has its size cell only once
                // UpdateItemExtendedInfo has filled one cell per column.
                if (oItem.Tag != null && oItem.Tag.GetType() == typeof(ItemInfo))
                {
                    ItemInfo oInfo = oItem.Tag as ItemInfo;
                    if (m_bPlaylistShowNumbers)
                        oItem.Text = (i + 1).ToString() + ". " + oInfo.Name;
                    else
                        oItem.Text = oInfo.Name;
                    if (oItem.SubItems.Count > 1)
                        oItem.SubItems[1].Text = oInfo.FileSize;
                }
            }

            listViewItems.EndUpdate();
        }

        /// <summary>
        /// Returns true both when a row was filled and when it needs nothing (no ItemInfo, or
        /// already one cell per column), so the timer moves on; false makes it retry the same row.
        /// </summary>
        private bool UpdateItemExtendedInfo(int nIndex)
        {
            try
            {
                ListViewItem oItem = listViewItems.Items[nIndex];
                if (oItem.Tag == null || oItem.Tag.GetType() != typeof(ItemInfo) ||
                    oItem.SubItems.Count == listViewItems.Columns.Count)
                    return true;

                ItemInfo oInfo = (ItemInfo)oItem.Tag;
                if (!oInfo.LoadExtendedInfo()) return false;

                // Add subitems...
                for (int i = 1; i < listViewItems.Columns.Count; i++)
                {
                    string sColumn = listViewItems.Columns[i].Text;

                    if(String.Compare(sColumn, "Size", true) == 0)
                    {
                        oItem.SubItems.Add(oInfo.FileSize);
                        continue;
                    }

                    if (String.Compare(sColumn, "Artist", true) == 0)
                    {
                        oItem.SubItems.Add(oInfo.Artist);
                        continue;
                    }

                    if (String.Compare(sColumn, "Title", true) == 0)
                    {
                        oItem.SubItems.Add(oInfo.Title);
                        continue;
                    }

                    if (String.Compare(sColumn, "Album", true) == 0)
                    {
                        oItem.SubItems.Add(oInfo.Album);
                        continue;
                    }
                    
                    if (String.Compare(sColumn, "Duration", true) == 0)
                    {
                        oItem.SubItems.Add(oInfo.Duration);
                        continue;
                    }

                    if (String.Compare(sColumn, "Track", true) == 0)
                    {
                        oItem.SubItems.Add(oInfo.Track);
                        continue;
                    }
                    
                    if (String.Compare(sColumn, "Genre", true) == 0)
                    {
                        oItem.SubItems.Add(oInfo.Genre);
                        continue;
                    }
                    
                    if (String.Compare(sColumn, "Year", true) == 0)
                    {
                        oItem.SubItems.Add(oInfo.Year);
                        continue;
                    }

                }

                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Uses binary units and invariant culture: 500 gives "500 Bytes", 1536 gives "1.50 Kb",
        /// 5242880 gives "5.00 Mb", and larger sizes stay in Mb, such as "2048.00 Mb".
        /// </summary>
        private string GetFileSize(long nFileSize)
        {
            if (nFileSize < 1024)
                return nFileSize.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) +
                    " " + "Bytes";

            if (nFileSize < 1024 * 1024)
            {
                double kb = (double)nFileSize / 1024;
                return kb.ToString("0.00", System.Globalization.NumberFormatInfo.InvariantInfo) + " " +
                    "Kb";
            }

            double mb = (double)nFileSize / (1024 * 1024);

            return mb.ToString("0.00", System.Globalization.NumberFormatInfo.InvariantInfo) + " " +
                "Mb";
        }

        /// <summary>
        /// The label lies over the list, so showing it hides the list whenever there are no rows.
        /// </summary>
        private void ShowNoItemsMessage()
        {
            labelNoItems.Visible = listViewItems.Items.Count < 1;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The info timer is no component of the container.
            if (disposing) m_oTimerUpdateInfo.Dispose();
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewPlaylist));
            this.listViewItems = new ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.labelBorder = new System.Windows.Forms.Label();
            this.labelNoItems = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // listViewItems
            // 
            this.listViewItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewItems.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewItems.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.listViewItems.FullRowSelect = true;
            this.listViewItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewItems.HideSelection = false;
            this.listViewItems.Location = new System.Drawing.Point(1, 1);
            this.listViewItems.Name = "listViewItems";
            this.listViewItems.SelectedIndex = -1;
            this.listViewItems.Size = new System.Drawing.Size(502, 456);
            this.listViewItems.SmallImageList = this.imageList1;
            this.listViewItems.TabIndex = 0;
            this.listViewItems.UseCompatibleStateImageBehavior = false;
            this.listViewItems.View = System.Windows.Forms.View.Details;
            this.listViewItems.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewItems_MouseDoubleClick);
            this.listViewItems.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewItems_KeyDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "AudioFile16.png");
            this.imageList1.Images.SetKeyName(1, "ListAudioFile16.png");
            this.imageList1.Images.SetKeyName(2, "ListVideoFile16.png");
            // 
            // labelBorder
            // 
            this.labelBorder.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelBorder.Location = new System.Drawing.Point(0, 0);
            this.labelBorder.Name = "labelBorder";
            this.labelBorder.Size = new System.Drawing.Size(504, 458);
            this.labelBorder.TabIndex = 1;
            // 
            // labelNoItems
            // 
            this.labelNoItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelNoItems.BackColor = System.Drawing.SystemColors.Window;
            this.labelNoItems.Location = new System.Drawing.Point(1, 1);
            this.labelNoItems.Name = "labelNoItems";
            this.labelNoItems.Size = new System.Drawing.Size(502, 458);
            this.labelNoItems.TabIndex = 2;
            this.labelNoItems.Text = "There are no files in the playlist.\r\nYou can double-click here to add files...";
            this.labelNoItems.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelNoItems.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.labelNoItems_MouseDoubleClick);
            // 
            // ViewPlaylist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelNoItems);
            this.Controls.Add(this.listViewItems);
            this.Controls.Add(this.labelBorder);
            this.Name = "ViewPlaylist";
            this.Size = new System.Drawing.Size(504, 458);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
