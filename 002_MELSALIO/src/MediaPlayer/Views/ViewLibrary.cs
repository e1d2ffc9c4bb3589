/*
 * Shows the media library in a list view and keeps that list in step with a text filter and with
 * background loading of file details. Filtering is incremental: OnLibraryFilter empties the list
 * and resets the scan index, and a 50 ms Windows Forms timer then adds matching library items in
 * batches of up to 5000 per tick, updating a progress or no-match label as it goes. A second timer
 * polls MediaInfoAsyncLoader, which works on the same MediaLibrary instance, and refreshes the
 * rows it has covered since the last poll. Work outside the library itself, such as opening files,
 * playlists and drops, is handed to the owner through the Request events, which carry their
 * payload in the sender argument and pass null event args.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELSALIO.IO.File;
using MELSALIO.MediaPlayer.Classes;
using MELSALIO.MediaPlayer.Controls;
using Localizer = MELSALIO.Classes.Localization.Localizer;

namespace MELSALIO.MediaPlayer.Views
{
	public partial class ViewLibrary : CustomPanel, MELSALIO.Classes.Localization.ILocalizeWindow
	{
        /// <summary>
        /// Raised with this view as sender when the user asks to add files, either from the context
        /// menu or by clicking the panel itself.
        /// </summary>
        public event EventHandler RequestOpenFiles = null;
        /// <summary>
        /// Raised with this view as sender from the Add folder menu item.
        /// </summary>
        public event EventHandler RequestOpenFolder = null;
        /// <summary>
        /// The three playlist requests carry the selected MediaItems as sender, and each is raised
        /// only when at least one item is selected.
        /// </summary>
        public event EventHandler RequestPlaylistSave = null;
        public event EventHandler RequestPlaylistOpen = null;
        public event EventHandler RequestPlaylistAdd = null;
        /// <summary>
        /// Carries the object returned by DragDrop.OnDragDrop as sender.
        /// </summary>
        public event EventHandler RequestLibraryDrop = null;
        /// <summary>
        /// Carries the current filter text as sender, and is raised when a scan with non-empty
        /// filter text begins.
        /// </summary>
        public event EventHandler RequestLibraryFilter = null;

        /// <summary>
        /// Single library instance shared by the list view and the info loader; the constructor
        /// hands this same object to both.
        /// </summary>
        MediaLibrary m_oLibrary = new MediaLibrary();
        /// <summary>
        /// DateTime ticks of the last OnLibraryFilter call; timer ticks do no scanning until
        /// Common.GetTimeDelta of this value reaches 500.
        /// </summary>
        long m_nFilterBoxPressTime = 0;
        /// <summary>
        /// Index of the next library item the filter scan will test; it reaches m_oLibrary.Count
        /// when the scan is done.
        /// </summary>
        int m_nFilterStartIndex = 0;
        /// <summary>
        /// Last filter text applied; a null sender to OnLibraryFilter reuses it, and an empty value
        /// means no filter.
        /// </summary>
        string m_sFilterPrevious = "";
        /// <summary>
        /// Search parts of the filter text; when the list is empty, every item is let through.
        /// </summary>
        List<string> m_arFilterStrings = new List<string>();
        Timer m_oTimerFilter = new Timer();
        int m_nFilterProcessAtTime = 5000;  // how many items to process in timer tick
        MediaInfoAsyncLoader m_oInfoLoader = null;
        Timer m_oTimerInfo = new Timer();
        /// <summary>
        /// Loader index up to which rows were last refreshed; it starts at -1 and is set back to 0
        /// when items are added.
        /// </summary>
        int m_nInfoLastIndex = -1;

		public ViewLibrary()
		{
			this.InitializeComponent();

            // Custom init of background
            m_oBackColor1 = System.Drawing.Color.FromArgb(235, 239, 226);
			// The second back colour is the first one moved 20% of the way toward black.
			m_oBackColor2 = Imaging.InterpolateColor(m_oBackColor1, System.Drawing.Color.Black, 0.20D);
			m_sHeaderText = "Media Library";
			m_sTextText = "Click here to add media files...";

            // Init data
            m_oInfoLoader = new MediaInfoAsyncLoader(m_oLibrary);

			// Event handlers
            contextLibraryPlaylistOpen.Click += new System.EventHandler(this.OnLibraryPlaylistOpen);
            contextLibraryPlaylistAdd.Click += new System.EventHandler(this.OnLibraryPlaylistAdd);
            contextLibraryAddFiles.Click += new System.EventHandler(this.OnLibraryAddFiles);
            contextLibraryAddFolder.Click += new System.EventHandler(this.OnLibraryAddFolder);
            contextLibraryRemoveSelected.Click += new System.EventHandler(this.OnLibraryRemoveSelection);
            contextLibraryRemoveAll.Click += new System.EventHandler(this.OnLibraryRemoveAll);
            contextLibraryProperties.Click += new System.EventHandler(this.OnLibraryProperties);

            // The menu is set on both the panel and the list, so it is still available while the
            // list is hidden.
            this.ContextMenuStrip = contextMenuLibrary;
            // Clicking the panel, which is what shows when the library is empty, asks the owner to
            // add files.
            this.Click += new System.EventHandler(this.OnLibraryAddFiles);

            // Init list
            this.listViewItems.MediaItemsSetLibrary(this.m_oLibrary);
            this.listViewItems.ContextMenuStrip = contextMenuLibrary;
            this.listViewItems.KeyDown += new KeyEventHandler(OnLibraryKeyDown);
            // A double-click passes the list as sender, so OnLibraryPlaylistAdd adds the items
            // without asking for confirmation.
            this.listViewItems.DoubleClick += new System.EventHandler(this.OnLibraryPlaylistAdd);
            this.listViewItems.ItemDrag += new ItemDragEventHandler(OnListItemDrag);
            this.AllowDrop = true;

            // Filter timer
            m_oTimerFilter.Interval = 50;
            // The filter timer stays disabled until OnLibraryFilter starts a scan.
            m_oTimerFilter.Tick += new System.EventHandler(this.OnTimerFilterTick);
            
            // Async load info timer
            m_oTimerInfo.Interval = 1000;
            m_oTimerInfo.Tick += new System.EventHandler(this.OnTimerInfoTick);
            // The info timer runs for the whole lifetime of the view, and each tick also copies
            // the load-info option to the loader.
            m_oTimerInfo.Enabled = true;

            // Init message
            ShowNoItemsMessage();
		}

        #region ILocalizeWindow Members
        public void OnLocalize()
        {
            this.SuspendLayout();

            try
            {
                Localizer lt = Localizer.Main;

                m_sHeaderText = lt.Get("Forms-Main-Views-Library-Header", "Media Library");
                m_sTextText = lt.Get("Forms-Main-Views-Library-Text", "Click here to add media files...");
                
                // Columns 0 to 8 must already exist in the list; an exception here is swallowed
                // and skips every later text update.
                listViewItems.Columns[0].Text = lt.Get("Forms-Main-Views-Library-Columns-Name", "Name");
                listViewItems.Columns[1].Text = lt.Get("Forms-Main-Views-Library-Columns-Path", "Path");
                listViewItems.Columns[2].Text = lt.Get("Forms-Main-Views-Library-Columns-Duration", "Duration");
                listViewItems.Columns[3].Text = lt.Get("Forms-Main-Views-Library-Columns-Artist", "Artist");
                listViewItems.Columns[4].Text = lt.Get("Forms-Main-Views-Library-Columns-Album", "Album");
                listViewItems.Columns[5].Text = lt.Get("Forms-Main-Views-Library-Columns-Year", "Year");
                listViewItems.Columns[6].Text = lt.Get("Forms-Main-Views-Library-Columns-Track", "#");
                listViewItems.Columns[7].Text = lt.Get("Forms-Main-Views-Library-Columns-Title", "Title");
                listViewItems.Columns[8].Text = lt.Get("Forms-Main-Views-Library-Columns-Genre", "Genre");

                contextLibraryPlaylistOpen.Text = lt.Get("Forms-Main-Views-Library-Menu-PlaylistOpen", "Play selected files");
                contextLibraryPlaylistAdd.Text = lt.Get("Forms-Main-Views-Library-Menu-PlaylistAdd", "Add selected files to Playlist");
                contextLibraryAddFiles.Text = lt.Get("Forms-Main-Views-Library-Menu-LibraryAddFiles", "Add files to Library...");
                contextLibraryAddFolder.Text = lt.Get("Forms-Main-Views-Library-Menu-LibraryAddFolder", "Add folder to Library...");
                contextLibraryRemoveSelected.Text = lt.Get("Forms-Main-Views-Library-Menu-LibraryRemoveSelection", "Remove selected files from Library");
                contextLibraryRemoveAll.Text = lt.Get("Forms-Main-Views-Library-Menu-LibraryRemoveAll", "Remove all files from Library");
                contextLibraryProperties.Text = lt.Get("Forms-Main-Views-Library-Menu-LibraryProperties", "Properties...");

                // This plain text is replaced by ShowEmptyFilterMessage whenever a filter result
                // message is shown.
                labelNoItems.Text = lt.Get("Forms-Main-Views-Library-Filter-NoItems", "No media files found");

                // Repaints so the changed header and hint strings are used.
                this.Invalidate();
            }
            catch { }
            
            this.ResumeLayout();
        }
        #endregion

        #region Event Handlers & Helpers
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            MELSALIO.MediaPlayer.Classes.DragDrop.OnDragEnter(e);
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            try
            {
                // Without a subscriber, the dropped data is not even parsed.
                if (null == RequestLibraryDrop)
                    return;

                // A null result means the drop held nothing this view can use.
                Object oDataObject = MELSALIO.MediaPlayer.Classes.DragDrop.OnDragDrop(e, this);

                if (null == oDataObject)
                    return;

                RequestLibraryDrop(oDataObject, null);
            }
            catch { }
        }

        private void OnListItemDrag(object sender, ItemDragEventArgs e)
        {
            MediaItems arItems = GetSelectedItems();

            if (arItems == null || arItems.Count < 1)
                return;

            // The selection is offered under the format name "MediaItems" as a copy, so the
            // library keeps its items.
            DoDragDrop(new DataObject("MediaItems", arItems), DragDropEffects.Copy);
        }

        void OnTimerFilterTick(object sender, EventArgs e)
        {
            try
            {
                try  
                {
                    // Timer ticks pass the Timer as sender, so they wait for a pause of 500 after
                    // the last filter change; a return here still runs the finally block, which
                    // refreshes the list and the message.
                    if ((sender != null) && (Common.GetTimeDelta(m_nFilterBoxPressTime) < 500))
                        return;

                    // The owner is told about the filter only at the start of a scan, and only for
                    // non-empty text.
                    if ((m_nFilterStartIndex <= 0) && m_sFilterPrevious.Length > 0)
                        if (null != RequestLibraryFilter)
                            RequestLibraryFilter(m_sFilterPrevious, null);

                    bool bFilter = (m_arFilterStrings.Count > 0);
                    int nProcessAtTime = m_nFilterProcessAtTime;

                    // One tick handles up to m_nFilterProcessAtTime items.
                    while (nProcessAtTime > 0)
                    {
                        // The bound is m_oLibrary.Count read at each step, so items added during a
                        // scan are reached by that same scan.
                        if (m_nFilterStartIndex >= m_oLibrary.Count)
                        {
                            m_oTimerFilter.Enabled = false;
                            break;
                        }

                        MediaItem oItem = m_oLibrary[m_nFilterStartIndex];

                        bool bAddItem = true;
                        if (bFilter)
                            bAddItem = oItem.FindStrings(m_arFilterStrings);

                        if (bAddItem)
                        {
                            this.listViewItems.MediaItemsAdd(oItem);    
                            // While the message label is up, each match rechecks it, so the list
                            // can replace the message.
                            if (this.labelNoItems.Visible)
                                ShowEmptyFilterMessage(1);      // 1%
                        }

                        m_nFilterStartIndex++;
                        nProcessAtTime--;
                    }
                }
                catch { }
            }
            finally
            {
                this.listViewItems.UpdateView();

                // Progress is 100*(index+1)/Count in integer maths; e.g. 12000 items after the
                // first tick of 5000 gives 100*5001/12000 = 41, and after the last tick index
                // equals Count, giving 100 and so the no-match text.
                ShowEmptyFilterMessage(100 * (1 + (m_nFilterStartIndex)) / Math.Max(1, m_oLibrary.Count));
            }
        }

        void OnTimerInfoTick(object sender, EventArgs e)
        {
            try
            {
                // The option is copied on every tick, so turning it on or off takes effect without
                // any other call.
                m_oInfoLoader.Active = Options.Main.LibraryLoadFileInfo;

                if (this.listViewItems.MediaItemsGetCount() < 1)
                    return;

                int nShowStart = m_nInfoLastIndex;
                // The rows from the last refreshed index up to the loader's current index are the
                // ones newly loaded. The index is read once, as the loader runs on meanwhile.
                int nLoaderIndex = m_oInfoLoader.CurrentIndex;
                int nShowEnd = nLoaderIndex;

                // Nothing new has been loaded since the last refresh.
                if (nShowStart == nShowEnd)
                    return;

                // When the loader reports -1 after having moved, the rest of the library is
                // refreshed; e.g. last index 350 then -1 refreshes 350 to Count, and the next tick
                // sees -1 on both sides and returns.
                if (nShowEnd == -1 && nShowStart >= 0)
                    nShowEnd = m_oLibrary.Count;

                m_nInfoLastIndex = nLoaderIndex;
                this.listViewItems.MediaItemsUpdateView(nShowStart, nShowEnd);
                return;
            }
            catch { }
        }

        public void OnLibraryOptionsLoad(object sender, EventArgs e)
        {
            try
            {
                // With no string sender, the library file sits beside the executable, with
                // ".MediaLibrary" appended to its full path; a string sender names another file.
                string sFile = Application.ExecutablePath + ".MediaLibrary";

                if ((null != sender) && (sender.GetType() == typeof(string)))
                    sFile = (string)sender;

                MediaItems arItems = MELSALIO.MediaPlayer.Classes.IO.OpenMediaLibrary(sFile);
                // Loaded items go through the same merge path as files the user adds.
                this.OnLibraryAddItems(arItems);
            }
            catch { }
        }

        public void OnLibraryOptionsSave(object sender, EventArgs e)
        {
            try
            {
                // Uses the same default path rule as OnLibraryOptionsLoad, so a save and a later
                // load meet at one file.
                string sFile = Application.ExecutablePath + ".MediaLibrary";

                if ((null != sender) && (sender.GetType() == typeof(string)))
                    sFile = (string)sender;
                
                MELSALIO.MediaPlayer.Classes.IO.SaveMediaLibrary(m_oLibrary.GetAllItems(), sFile);
            }
            catch { }
        }

        public void OnLibraryAddFiles(object sender, EventArgs e)
        {
            if (null != RequestOpenFiles)
                RequestOpenFiles(this, null);
        }

        public void OnLibraryAddFolder(object sender, EventArgs e)
        {
            if (null != RequestOpenFolder)
                RequestOpenFolder(this, null);
        }

        public void OnLibraryRemoveSelection(object sender, EventArgs e)
        {
            try
            {
                MediaItems arItems = this.listViewItems.MediaItemsGetSelectedItems();
                if (arItems.Count < 1)
                    return;

                // Ask user if it is OK to delete
                if (arItems.Count == 1 && Options.Main.ConfirmLibraryDelete1 ||
                    (arItems.Count > 1 && Options.Main.ConfirmLibraryDeleteN))
                {
                    // Confirmation depends on separate options for one item and for several items.
                    string sTitle = Localizer.Main.Get("Messages-Titles-Confirm", "Confirmation");
                    string sMsg = Localizer.Main.Get("Messages-Content-LibraryRemoveSelection", "Are you sure you want to delete #ITEMS# selected file(s) from Media Library?");
                    sMsg = sMsg.Replace("#ITEMS#", arItems.Count.ToString());

                    // Button2, which is No, is the default, so pressing Enter keeps the items.
                    if (MessageBox.Show(sMsg, sTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, 
                        MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    {
                        return;
                    }
                }
                
                // Items leave both the library and the list, so no rescan is needed.
                m_oLibrary.RemoveItems(arItems);
                this.listViewItems.MediaItemsRemoveItems(arItems);
            }
            catch { }

            // Reached only after a removal or a swallowed exception; the cancel and
            // empty-selection returns skip it.
            ShowNoItemsMessage();
        }

        public void OnLibraryRemoveAll(object sender, EventArgs e)
        {
            try
            {
                if (m_oLibrary.Count < 1)
                    return;

                // Ask user if it is OK to delete
                if (m_oLibrary.Count == 1 && Options.Main.ConfirmLibraryDelete1 ||
                    (m_oLibrary.Count > 1 && Options.Main.ConfirmLibraryDeleteN))
                {
                    string sTitle = Localizer.Main.Get("Messages-Titles-Confirm", "Confirmation");
                    string sMsg = Localizer.Main.Get("Messages-Content-LibraryRemoveAll", "Are you sure you want to remove all files from Media Library?");

                    if (MessageBox.Show(sMsg, sTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, 
                        MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    {
                        return;
                    }
                }

                m_oLibrary.ClearItems();

                // Rerunning the filter with the previous text clears the list view; the scan then
                // ends at once on the empty library.
                OnLibraryFilter(null, null);
            }
            catch { }

            // With the library empty, this hides both the list and the label, leaving the panel,
            // whose click asks to add files.
            ShowNoItemsMessage();
        }

        public void OnLibraryProperties(object sender, EventArgs e)
        {
            try
            {
                // Uses the focused item rather than the whole selection, so only one file's dialog
                // opens.
                MediaItem oItem = this.listViewItems.FocusedMediaItem;

                if (null == oItem)
                    return;

                string sFile = oItem.Path;

                if (sFile.Length < 1)
                    return;

                ShellOperations.ShowPropertiesDiaog(sFile);
            }
            catch { }
        }

        public void OnLibraryFilter(object sender, EventArgs e)
        {
            m_arFilterStrings.Clear();

            string sFilter = "";
            // A null sender reruns the previous filter; a sender of any type not handled below
            // yields empty text and so clears the filter.
            if (null == sender)    
                sFilter = m_sFilterPrevious;

            if (null != sender)
            {
                if (sender is string)
                    sFilter = (string)sender;    
                else if (sender is System.Windows.Forms.TextBox)
                    sFilter = ((TextBox)sender).Text;
                else if (sender is System.Windows.Forms.ToolStripTextBox)
                    sFilter = ((ToolStripTextBox)sender).Text;
            }

            m_sFilterPrevious = sFilter;

            // These parts are what each item's FindStrings is tested against during the scan.
            m_arFilterStrings = Common.GetSearchParts(sFilter);

            // Instead of searching the complete library we run it as a cycle
            // Next update starts from the current index
            this.listViewItems.MediaItemsClear();
            // The list is emptied first, so with a non-empty filter the message shows the
            // searching state.
            ShowNoItemsMessage();

            // Setting the press time here makes the direct call below, and the ticks after it,
            // wait for the typing pause before scanning. The exception is a null sender (a rerun),
            // whose direct call skips the wait.
            m_nFilterBoxPressTime = DateTime.Now.Ticks;
            // The scan always restarts from the first library item.
            m_nFilterStartIndex = 0;
            m_oTimerFilter.Enabled = true;
            // The first tick runs now; with a non-null sender it returns at the wait check and
            // leaves the scan to the timer.
            OnTimerFilterTick(sender, e);
        }

        public void OnLibraryKeyDown(object sender, KeyEventArgs e)
        {
            // Also acts when the key event comes from another control while the list has focus.
            if ((sender == this.listViewItems) || (this.listViewItems.Focused))
            {
                if (e.KeyCode == Keys.Return && !e.Control && !e.Alt && !e.Shift)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    // A null sender makes OnLibraryPlaylistAdd ask for confirmation when more than
                    // one item is selected.
                    OnLibraryPlaylistAdd(null, null);
                    this.listViewItems.Focus();     // Doesn't move to Playlist part
                }
                else if (e.KeyCode == Keys.Return && !e.Control && e.Alt && !e.Shift)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    OnLibraryProperties(this, null);
                }
                else if (e.KeyCode == Keys.Delete && !e.Control && !e.Alt && !e.Shift)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    OnLibraryRemoveSelection(this, null);
                }
                else if (e.KeyCode == Keys.A && e.Control && !e.Alt && !e.Shift)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    // Selection is batched between BeginUpdate and EndUpdate so the list repaints
                    // once.
                    this.listViewItems.BeginUpdate();
                    for (int i = 0; i < this.listViewItems.Items.Count; i++)
                        this.listViewItems.SelectedIndices.Add(i);
                    this.listViewItems.EndUpdate();
                }
            }
        }

        public void OnLibraryPlaylistSave(object sender, EventArgs e)
        {
            try
            {
                // The save, open and add handlers share one pattern: with no subscriber or an
                // empty selection they return quietly, and exceptions are swallowed.
                if (null == RequestPlaylistSave)
                    return;

                MediaItems arItems = GetSelectedItems();
                if (arItems.Count < 1)
                    return;

                RequestPlaylistSave(arItems, null);
            }
            catch { }
        }

        public void OnLibraryPlaylistOpen(object sender, EventArgs e)
        {
            try
            {
                if (null == RequestPlaylistOpen)
                    return;

                MediaItems arItems = GetSelectedItems();
                if (arItems.Count < 1)
                    return;

                RequestPlaylistOpen(arItems, null);
            }
            catch { }
        }

        public void OnLibraryPlaylistAdd(object sender, EventArgs e)
        {
            try
            {
                if (null == RequestPlaylistAdd)
                    return;

                MediaItems arItems = GetSelectedItems();
                if (arItems.Count < 1)
                    return;

                // Ask user if it is OK to add to playlist
                if (null == sender && arItems.Count > 1)
                {
                    // Only the keyboard path, with its null sender, asks for confirmation, and
                    // only for more than one item; here Yes is the default button.
                    string sTitle = Localizer.Main.Get("Messages-Titles-Confirm", "Confirmation");
                    string sMsg = Localizer.Main.Get("Messages-Content-LibraryAddToPlaylist", "Are you sure you want to add #ITEMS# selected file(s) to Current Playlist?");
                    // The count shown is read from the list's selected indices.
                    sMsg = sMsg.Replace("#ITEMS#", this.listViewItems.SelectedIndices.Count.ToString());
                    if (MessageBox.Show(sMsg, sTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, 
                        MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                    {
                        return;
                    }
                }

                RequestPlaylistAdd(arItems, null);
            }
            catch { }
        }
        #endregion

        #region Library Methods And helpers
        public void OnLibraryAddItems(MediaItems arItems)
        {
            // A null argument throws here; OnLibraryOptionsLoad catches that exception.
            if (arItems.Count < 1)
                return;

            // The old count shows whether the running scan still has items to test before the old
            // end.
            int nIndexOld = m_oLibrary.Count;

            // A false result means nothing was added, so the loader and the list are left as they
            // are.
            bool bChanged = m_oLibrary.AddItems(arItems);
            if (!bChanged)
                return;

            // The loader is started again, so it can fetch details for the new items, and the
            // info tick refreshes the rows from the first one it handles.
            m_oInfoLoader.Start();
            m_nInfoLastIndex = 0;

            // E.g. with an old Count of 100 and the scan at 40, the running scan continues, since
            // its bound is read live; with the scan finished at 100, the filter is rerun with the
            // previous text so the new items are tested.
            if (m_nFilterStartIndex < nIndexOld)
                return;

            OnLibraryFilter(null, null);
        }

        public void OnLibraryClose()
        {
            m_oInfoLoader.Active = false;
        }

        void ShowNoItemsMessage()
        {
            // 100 means no scan progress is shown, so a filter with no matches gets the final
            // no-match text.
            ShowEmptyFilterMessage(100);
        }

        void ShowEmptyFilterMessage(int nPercent)
        {
            try
            {
                // Layout is resumed in the finally block, so each early return below still resumes
                // it.
                this.SuspendLayout();

                // Library is empty
                if (m_oLibrary.Count < 1)
                {
                    // An empty library hides both controls, leaving the panel's own surface and
                    // its click handler.
                    this.labelNoItems.Visible = false;
                    this.listViewItems.Visible = false;
                    return;
                }

                // Filter has found files or there is no filter
                if (this.listViewItems.Items.Count > 0 || m_sFilterPrevious == null || m_sFilterPrevious.Length < 1)
                {
                    // The list shows whenever it has rows or no filter is set, even while a scan
                    // is still running.
                    this.labelNoItems.Visible = false;
                    this.listViewItems.Visible = true;
                    return;
                }

                string sMessage = Localizer.Main.Get("Forms-Main-Views-Library-Filter-Filter", "Filter: #FILTER#");
                sMessage = sMessage.Replace("#FILTER#", m_sFilterPrevious);

                // Below 100 the scan is still going, e.g. "Filter: rock" then "Searching: 41%
                // done"; at 100 or more it has finished with no match.
                if (nPercent < 100)
                {
                    sMessage = sMessage + "\n" + Localizer.Main.Get("Forms-Main-Views-Library-Filter-Search", "Searching: #PERCENT#% done");
                    sMessage = sMessage.Replace("#PERCENT#", nPercent.ToString());
                }
                else
                {
                    sMessage = sMessage + "\n" + Localizer.Main.Get("Forms-Main-Views-Library-Filter-NoItems", "No media files found");
                }

                this.labelNoItems.Text = sMessage;
                this.labelNoItems.Visible = true;
                this.listViewItems.Visible = false;
            }
            catch { }
            finally
            {
                this.ResumeLayout();
            }
        }

        MediaItems GetSelectedItems()
        {
            // Used by the drag and playlist paths; only the drag path checks the result for null.
            return this.listViewItems.MediaItemsGetSelectedItems();
        }
        #endregion

	}
}
