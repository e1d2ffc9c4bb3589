/*
 * Embeds a playlist view and a player control in a split panel, and keeps the two in step.
 * Choosing a playlist entry, by click or by code, opens that file through FileOpen, which starts
 * the playback timer. Each timer tick applies any pending seek and moves to the next entry near
 * the end of the media. Loop, shuffle and a shuffle history decide which entry comes next or
 * before. Files come from dialogs, folder searches, drag and drop and saved options, and .m3u or
 * .pls lists are expanded into their entries first. Fullscreen moves the whole control into a
 * modal form and then puts it back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.Controls.MediaPlayer.Forms;
using MELSALIO.Controls.Strips;
using MELSALIO.IO.File;
using MELSALIO.IO.File.Searching;

namespace MELSALIO.Controls.MediaPlayer
{
    public class MediaPlayer : System.Windows.Forms.UserControl
    {
        public MediaPlayer()
        {
            // The child controls only exist after InitializeComponent, so the handlers below are
            // wired after it. The video panel starts hidden and is shown again by UpdateSplitter
            // once a visual file opens.
            InitializeComponent();

            // Register events
            this.viewPlaylist1.RequestAddFiles += new EventHandler(viewPlaylist1_RequestAddFiles);
            this.viewPlaylist1.SelectedIndexChanged += new EventHandler(viewPlaylist1_SelectedIndexChanged);
            this.viewPlaylist1.DragDrop += new DragEventHandler(viewPlaylist1_DragDrop);
            this.viewPlaylist1.DragEnter += new DragEventHandler(viewPlaylist1_DragEnter);

            // Hide video panel
            this.splitContainer1.Panel2Collapsed = true;
        }

        #region Components

        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// Disposes the designer container, which owns the playback timer and the playlist context
        /// menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerPlayback = new System.Windows.Forms.Timer(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.viewPlaylist1 = new MELSALIO.Controls.MediaPlayer.Playlist.ViewPlaylist();
            this.mediaPlayer1 = new MELSALIO.Controls.MediaPlayer.Players.MediaPlayer();
            this.contextMenuPlaylist = new ContextMenuStripCustom(this.components);
            this.contextFileAddFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.contextFileAddFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.contextFileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.contextFileRemoveSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.contextFileRemoveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.contextFileSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.contextFileProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuPlaylist.SuspendLayout();
            this.SuspendLayout();
            //
            // timerPlayback
            //
            this.timerPlayback.Tick += new System.EventHandler(this.timerPlayback_Tick);
            //
            // splitContainer1
            //
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            //
            // splitContainer1.Panel1
            //
            this.splitContainer1.Panel1.Controls.Add(this.viewPlaylist1);
            this.splitContainer1.Panel1MinSize = 50;
            //
            // splitContainer1.Panel2
            //
            this.splitContainer1.Panel2.Controls.Add(this.mediaPlayer1);
            this.splitContainer1.Panel2MinSize = 50;
            this.splitContainer1.Size = new System.Drawing.Size(600, 300);
            this.splitContainer1.SplitterDistance = 300;
            this.splitContainer1.TabIndex = 11;
            //
            // viewPlaylist1
            //
            this.viewPlaylist1.AllowDrop = true;
            this.viewPlaylist1.BorderType = MELSALIO.Controls.UserControl.BorderTypes.PushIn1;
            this.viewPlaylist1.ContextMenuStrip = this.contextMenuPlaylist;
            this.viewPlaylist1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewPlaylist1.Location = new System.Drawing.Point(0, 0);
            this.viewPlaylist1.Name = "viewPlaylist1";
            this.viewPlaylist1.SelectedIndex = -1;
            this.viewPlaylist1.Size = new System.Drawing.Size(300, 300);
            this.viewPlaylist1.TabIndex = 7;
            //
            // mediaPlayer1
            //
            this.mediaPlayer1.BackColor = System.Drawing.Color.Black;
            this.mediaPlayer1.BorderType = MELSALIO.Controls.UserControl.BorderTypes.PushOut1;
            this.mediaPlayer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mediaPlayer1.Location = new System.Drawing.Point(0, 0);
            this.mediaPlayer1.Name = "mediaPlayer1";
            this.mediaPlayer1.Position = 0;
            this.mediaPlayer1.Size = new System.Drawing.Size(296, 300);
            this.mediaPlayer1.TabIndex = 6;
            //
            // contextMenuStrip1
            //
            this.contextMenuPlaylist.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextFileAddFiles,
            this.contextFileAddFolder,
            this.contextFileSeparator1,
            this.contextFileRemoveSelected,
            this.contextFileRemoveAll,
            this.contextFileSeparator2,
            this.contextFileProperties});
            this.contextMenuPlaylist.Name = "contextMenuStrip1";
            this.contextMenuPlaylist.Size = new System.Drawing.Size(163, 126);
            //
            // contextFileAddFiles
            //
            this.contextFileAddFiles.Name = "contextFileAddFiles";
            this.contextFileAddFiles.Size = new System.Drawing.Size(162, 22);
            this.contextFileAddFiles.Text = "Add Files...";
            this.contextFileAddFiles.Click += new System.EventHandler(this.contextFileAddFiles_Click);
            //
            // contextFileAddFolder
            //
            this.contextFileAddFolder.Name = "contextFileAddFolder";
            this.contextFileAddFolder.Size = new System.Drawing.Size(162, 22);
            this.contextFileAddFolder.Text = "Add Folder...";
            this.contextFileAddFolder.Click += new System.EventHandler(this.contextFileAddFolder_Click);
            //
            // contextFileSeparator1
            //
            this.contextFileSeparator1.Name = "contextFileSeparator1";
            this.contextFileSeparator1.Size = new System.Drawing.Size(159, 6);
            //
            // contextFileRemoveSelected
            //
            this.contextFileRemoveSelected.Name = "contextFileRemoveSelected";
            this.contextFileRemoveSelected.Size = new System.Drawing.Size(162, 22);
            this.contextFileRemoveSelected.Text = "Remove Selected";
            this.contextFileRemoveSelected.Click += new System.EventHandler(this.contextFileRemoveSelected_Click);
            //
            // contextFileRemoveAll
            //
            this.contextFileRemoveAll.Name = "contextFileRemoveAll";
            this.contextFileRemoveAll.Size = new System.Drawing.Size(162, 22);
            this.contextFileRemoveAll.Text = "Remove All";
            this.contextFileRemoveAll.Click += new System.EventHandler(this.contextFileRemoveAll_Click);
            //
            // contextFileSeparator2
            //
            this.contextFileSeparator2.Name = "contextFileSeparator2";
            this.contextFileSeparator2.Size = new System.Drawing.Size(159, 6);
            //
            // contextFileProperties
            //
            this.contextFileProperties.Name = "contextFileProperties";
            this.contextFileProperties.Size = new System.Drawing.Size(162, 22);
            this.contextFileProperties.Text = "Properties...";
            this.contextFileProperties.Click += new System.EventHandler(this.contextFileProperties_Click);
            //
            // MediaPlayer
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "MediaPlayer";
            this.Size = new System.Drawing.Size(600, 300);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuPlaylist.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Ticks only while enabled, and FileOpen is what enables it; FileClose and both FileOpen
        /// steps turn it off.
        /// </summary>
        private Timer timerPlayback;
        private ContextMenuStripCustom contextMenuPlaylist;
        private ToolStripMenuItem contextFileAddFiles;
        private ToolStripMenuItem contextFileAddFolder;
        private ToolStripSeparator contextFileSeparator1;
        private ToolStripMenuItem contextFileRemoveSelected;
        private ToolStripMenuItem contextFileRemoveAll;
        private ToolStripSeparator contextFileSeparator2;
        private ToolStripMenuItem contextFileProperties;
        private SplitContainer splitContainer1;
        private Playlist.ViewPlaylist viewPlaylist1;
        private Players.MediaPlayer mediaPlayer1;
        
        #endregion

        #region Events

        public event EventHandler FileClosed;
        public event EventHandler FileOpened;

        #endregion

        #region Constructor Data

        /// <summary>
        /// Parent of this control, saved while fullscreen so the control can be put back into it
        /// afterwards.
        /// </summary>
        private Control m_oContainer   =  null;
        private Boolean m_bFullscreen  =  false;

        /// <summary>
        /// Both flags are read by FileOpenNext and FileOpenPrev; shuffle takes precedence over loop
        /// when both are set.
        /// </summary>
        private Boolean m_bPlayLoop    =  false;
        private Boolean m_bPlayShuffle =  false;
        private Random m_oRandom = new Random();
        /// <summary>
        /// Stack of playlist indexes, one pushed per shuffled step forward and popped by
        /// FileOpenPrev. Indexes are not updated when items are removed, so they can point past the
        /// end of the list.
        /// </summary>
        private List<Int32> m_arrShuffleHistory = new List<Int32>();
        
        /// <summary>
        /// Length of the open media as read from the player. A value under 1 makes the timer read
        /// it again, and a value under 10 makes the timer do nothing.
        /// </summary>
        private Double m_dCurrentDuration = 0;
        /// <summary>
        /// Pending seek target; 0 means none. It is set from saved options and cleared only after a
        /// successful seek.
        /// </summary>
        private Double m_dCurrentSeek     = 0;

        private OpenFileDialog m_oFormAddFiles     = new OpenFileDialog();
        private SaveFileDialog m_oFormSavePlaylist = new SaveFileDialog();
        private FolderBrowserDialog m_oFormAddFolder   = new FolderBrowserDialog();
        /// <summary>
        /// One search form is kept for the life of the control, so its state carries over between
        /// ViewSearch calls.
        /// </summary>
        private FormSearch m_oFormSearch = new FormSearch();

        #endregion

        #region Public Properties

        public Boolean PlayLoop     { get { return m_bPlayLoop; }    set { m_bPlayLoop = value; } }
        public Boolean PlayShuffle  { get { return m_bPlayShuffle; } set { m_bPlayShuffle = value; } }

        public Double PlaybackDuration { get { return this.mediaPlayer1.Duration; } }
        /// <summary>
        /// Reads and writes go straight to the player control; nothing is cached here.
        /// </summary>
        public Double PlaybackPosition { get { return this.mediaPlayer1.Position; } set { this.mediaPlayer1.Position = value; } }

        #endregion

        #region General Methods

        /// <summary>
        /// Runs while a file is open, fetching the duration until it is usable, retrying a pending
        /// seek on every tick until Seek reports success, and then checking for the end of the
        /// media.
        /// </summary>
        private void timerPlayback_Tick(Object sender, EventArgs e)
        {
            // Update current duration, if necessary
            if (m_dCurrentDuration < 1)
            {
                // The duration may still be 0 right after opening, so it is re-read on each tick
                // until it reaches 1.
                m_dCurrentDuration = this.mediaPlayer1.Duration;
            }

            // Make sure media is long enough to contain items
            if (m_dCurrentDuration < 10) return;

            // Seek to the proper position if necessary
            if (m_dCurrentSeek > 0)
            {
                // The target is kept when Seek fails, so the next tick tries again.
                if (this.mediaPlayer1.Seek(m_dCurrentSeek))
                {
                    m_dCurrentSeek = 0;
                }
            }

            // Get the current position of the media
            Double dPosition = this.mediaPlayer1.Position;
            
            // If position is near the end of the media, open the next media item
            if (dPosition >= m_dCurrentDuration - 100)
            {
                // The next file opens once the position is within 100 of the end: for a duration
                // of 300 that is any position from 200 on. FileOpenNext turns the timer off and
                // FileOpen turns it back on only if the open succeeds.
                this.FileOpenNext();
            }
        }
        
        #endregion

        #region Playlist Methods

        private void viewPlaylist1_RequestAddFiles(Object sender, EventArgs e)
        {
            this.PlaylistAddFiles();
        }

        private void viewPlaylist1_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // An empty string stands for no item here, and the check below depends on it.
            String strFilePath = this.viewPlaylist1.GetItemAt(this.viewPlaylist1.SelectedIndex);

            // A real path stops the timer before opening, and an empty one closes the current
            // media and raises FileClosed.
            if (strFilePath.Length > 0)
            {
                // Turn off playback timer
                this.timerPlayback.Enabled = false;

                // Open selected media file
                this.FileOpen(strFilePath);
            }
            else
            {
                // Close current media file
                this.FileClose();
            }

            // Make sure media control is displayed properly
            if (this.viewPlaylist1.GetItemCount() < 1)
            {
                // With nothing left in the playlist the video panel is hidden, whatever the last
                // media was.
                this.splitContainer1.Panel2Collapsed = true;
            }
        }

        private void viewPlaylist1_DragEnter(Object sender, DragEventArgs e)
        {
            // Only file drops get an effect; any other data leaves the effect unset, so the drop
            // is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.Copy | DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Keeps only dropped paths that exist as files, so folders are dropped as well
        /// (File.Exists returns false for directories). Any exception is swallowed, so a failed
        /// drop adds nothing.
        /// </summary>
        private void viewPlaylist1_DragDrop(Object sender, DragEventArgs e)
        {
            try
            {
                // Check for valid sender
                if (sender == null) return;

                // Get file locations
                String[] arrFilePaths = (String[])e.Data.GetData(DataFormats.FileDrop);
                // GetData can return null when the data has no file list, which this covers.
                if (arrFilePaths == null || arrFilePaths.Length < 1) return;

                // Create file list
                List<String> arrFiles = new List<String>();
                // Copied into a list so that entries can be removed while scanning.
                arrFiles.AddRange(arrFilePaths);

                // Check for existing files
                for (Int32 nFile = arrFiles.Count - 1; nFile >= 0; nFile--)
                {
                    // The scan runs from the end so that RemoveAt never shifts an item that has
                    // not been checked yet.
                    if (!File.Exists(arrFiles[nFile]))
                    {
                        arrFiles.RemoveAt(nFile);
                    }
                }

                // Add files
                this.PlaylistAddFiles(arrFiles);
            }
            catch
            {
                // Do nothing
            }
        }

        #endregion

        #region Context Menu Methods

        /// <summary>
        /// Each context menu handler forwards to the public playlist method of the same name, so
        /// menu and external callers share one code path.
        /// </summary>
        private void contextFileAddFiles_Click(Object sender, EventArgs e)
        {
            this.PlaylistAddFiles();
        }

        private void contextFileAddFolder_Click(Object sender, EventArgs e)
        {
            this.PlaylistAddFolder();
        }

        private void contextFileRemoveSelected_Click(Object sender, EventArgs e)
        {
            this.PlaylistRemoveSelected();
        }

        private void contextFileRemoveAll_Click(Object sender, EventArgs e)
        {
            this.PlaylistRemoveAll();
        }

        private void contextFileProperties_Click(Object sender, EventArgs e)
        {
            this.PlaylistShowProperties();
        }

        #endregion

        #region Playlist Methods

        /// <summary>
        /// Lets the user pick several media or playlist files and hands them to the list overload,
        /// which expands playlists and selects the first item.
        /// </summary>
        public void PlaylistAddFiles()
        {
            // Setup file dialog
            m_oFormAddFiles.Title = "Add Files";
            // This filter also lists .pls and .m3u, which CreateFileList expands into their
            // entries.
            m_oFormAddFiles.Filter =
                "Media Files|*.cda;*.wav;*.mp3;*.mid;*.midi;*.rmi;*.mpa;*.wma;*.wax;*.aif;*.aiff;*.aifc;*.aic;" +
                "*.avi;*.mpg;*.mpe;*.mpeg;*.wmv;*.wvx;*.asf;*.asx;*.mov;*.au;*.snd;*.dv;*.dvr-ms;*.m1v;*.mp2;" +
                "*.mp2v;*.mpv2;*.wpl;*.wm;*.wmx;*.wmd;*.wmz;*.swf;*.flv;*.pls;*.m3u;";
            m_oFormAddFiles.Multiselect = true;
            // With RestoreDirectory false, a folder chosen here can change the process working
            // directory that PlaylistAddFolder uses as its start folder.
            m_oFormAddFiles.RestoreDirectory = false;

            // Show dialog
            if (m_oFormAddFiles.ShowDialog() != DialogResult.OK) return;

            // Add selected files to playlist
            List<String> strFiles = new List<String>();
            strFiles.AddRange(m_oFormAddFiles.FileNames);
            this.PlaylistAddFiles(strFiles);
        }

        /// <summary>
        /// Passes -1, so the first playlist item is selected after adding.
        /// </summary>
        public void PlaylistAddFiles(List<String> arrFiles)
        {
            this.PlaylistAddFiles(arrFiles, -1);
        }

        /// <summary>
        /// A null list is ignored. A negative nSelectedItem selects the first item, and any other
        /// value is passed to SelectByIndex as it stands.
        /// </summary>
        public void PlaylistAddFiles(List<String> arrFiles, Int32 nSelectedItem)
        {
            // Check for valid files
            if (arrFiles == null) return;

            // Add files to existing list
            this.viewPlaylist1.SetItems(CreateFileList(arrFiles), false);

            // Select first item in list
            if (nSelectedItem < 0)
            {
                // Selecting is what opens a file: SelectedIndexChanged calls FileOpen for a
                // non-empty entry.
                this.viewPlaylist1.SelectFirst();
            }
            else
            {
                this.viewPlaylist1.SelectByIndex(nSelectedItem);
            }
        }

        /// <summary>
        /// Opens the folder browser at the working directory, then makes the chosen folder the
        /// working directory so the next call starts there.
        /// </summary>
        public void PlaylistAddFolder()
        {
            // Setup folder dialog
            m_oFormAddFolder.ShowNewFolderButton = false;
            m_oFormAddFolder.Description = "Search for media files";
            // Uses the working directory, which the add-files dialog can also change.
            m_oFormAddFolder.SelectedPath = System.IO.Directory.GetCurrentDirectory();

            // Show folder browsing dialog
            if (m_oFormAddFolder.ShowDialog() != DialogResult.OK) return;

            // Set current folder to selected folder
            Directory.SetCurrentDirectory(m_oFormAddFolder.SelectedPath);

            // Add folder contents to playlist
            this.PlaylistAddFolder(m_oFormAddFolder.SelectedPath);
        }

        /// <summary>
        /// The pattern lacks the .pls and .m3u entries of the add-files filter, and the search
        /// results go to the playlist without passing through CreateFileList.
        /// </summary>
        public void PlaylistAddFolder(String strFolder)
        {
            String strPattern =
                "*.cda;*.wav;*.mp3;*.mid;*.midi;*.rmi;*.mpa;*.wma;*.wax;*.aif;*.aiff;*.aifc;*.aic;" +
                "*.avi;*.mpg;*.mpe;*.mpeg;*.wmv;*.wvx;*.asf;*.asx;*.mov;*.au;*.snd;*.dv;*.dvr-ms;*.m1v;*.mp2;" +
                "*.mp2v;*.mpv2;*.wpl;*.wm;*.wmx;*.wmd;*.wmz;*.swf;*.flv;";

            // Search folder for media files
            FormFileSearching oSearch = new FormFileSearching();

            // Search is given the folder first and the form is shown modally afterwards; its Files
            // list is read only after the form closes.
            oSearch.Search(strFolder, strPattern);

            oSearch.ShowDialog();

            // Add results to exiting playlist
            this.viewPlaylist1.SetItems(oSearch.Files, false);
            // Files is read before Dispose, since the form is not used after that.
            oSearch.Dispose();

            // Select first item in list
            this.viewPlaylist1.SelectFirst();
        }

        /// <summary>
        /// Leaves the open media playing; only PlaylistRemoveAll closes it.
        /// </summary>
        public void PlaylistRemoveSelected()
        {
            this.viewPlaylist1.RemoveSelectedItems();
        }

        public void PlaylistRemoveAll()
        {
            // Closes the media before clearing the list, so FileClosed is raised while the items
            // still exist.
            this.FileClose();
            this.viewPlaylist1.RemoveAllItems();
        }

        public void PlaylistShowProperties()
        {
            // Uses the focused item, which need not be the selected one. An empty path means there
            // is none, and nothing is shown.
            String strFilePath = this.viewPlaylist1.GetFocusedItem();

            if (strFilePath.Length < 1) return;

            ShellOperations.ShowPropertiesDiaog(strFilePath);
        }

        public void PlaylistSave()
        {
            // Get all items from playlist
            List<String> arrFilePaths = this.viewPlaylist1.GetAllItems();
            // An empty playlist returns before the save dialog is shown.
            if (arrFilePaths.Count < 1)	return;

            // Setup save dialog
            m_oFormSavePlaylist.Title = "Save Playlist";
            m_oFormSavePlaylist.Filter = "M3U Files|*.m3u";
            m_oFormSavePlaylist.AddExtension = true;
            m_oFormSavePlaylist.DefaultExt = "m3u";

            // Show save dialog
            if (m_oFormSavePlaylist.ShowDialog() != DialogResult.OK) return;

            // Save playlist
            if (!FileList.ToFileM3U(arrFilePaths, m_oFormSavePlaylist.FileName,
                false))
            {
                // ToFileM3U reports failure by returning false, not by throwing, and that false is
                // what shows this message.
                MessageBox.Show("Failed to save current playlist to specified file",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public Int32 PlaylistGetItemCount()
        {
            return this.viewPlaylist1.GetItemCount();
        }

        public List<String> PlaylistGetAllItems()
        {
            return this.viewPlaylist1.GetAllItems();
        }

        public String PlaylistGetItemAt(Int32 nIndex)
        {
            // Returns an empty string when nothing is at nIndex, as the selection handler relies
            // on.
            return this.viewPlaylist1.GetItemAt(nIndex);
        }

        /// <summary>
        /// Does nothing if the path is not in the playlist (FindItem below 0). Otherwise it selects
        /// the entry and opens it directly.
        /// </summary>
        public void PlaylistSetCurrent(String strFilePath)
        {
            Int32 nIndex = this.viewPlaylist1.FindItem(strFilePath);

            if (nIndex < 0) return;

            this.viewPlaylist1.SelectedIndex = nIndex;
            this.FileOpen(strFilePath);
        }

        public void PlaylistEnsureVisible(Int32 nIndex)
        {
            this.viewPlaylist1.EnsureVisible(nIndex);
        }

        #endregion

        #region Player Methods

        /// <summary>
        /// On an empty playlist the add-files dialog is shown first. The second check covers the
        /// dialog being cancelled.
        /// </summary>
        public void PlayPlay()
        {
            // Add files to playlist if it is empty
            if (this.viewPlaylist1.GetItemCount() < 1)
            {
                this.PlaylistAddFiles();
            }

            // If playlist is still empty, return
            if (this.viewPlaylist1.GetItemCount() < 1) return;

            // Start playback singal
            this.mediaPlayer1.Play();
        }

        /// <summary>
        /// IsPaused guard: Pause is called only while not paused, so this never toggles a paused
        /// player back on.
        /// </summary>
        public void PlayPause()
        {
            // Don't pause if we're in the paused state
            if (this.mediaPlayer1.IsPaused) return;

            // Pause playback signal
            this.mediaPlayer1.Pause();
        }

        public void PlayStop()
        {
            // Stop playback signal
            this.mediaPlayer1.Stop();
        }

        /// <summary>
        /// Play is called whatever FileOpenPrev returned, including when the playlist is empty or
        /// the open failed.
        /// </summary>
        public void PlayPrevious()
        {
            // Open prev media
            this.FileOpenPrev();
            
            // Start playback signal
            this.mediaPlayer1.Play();
        }

        /// <summary>
        /// Play is called whatever FileOpenNext returned, including at the end of a non-looping
        /// playlist.
        /// </summary>
        public void PlayNext()
        {
            // Open next media
            this.FileOpenNext();

            // Start playback signal
            this.mediaPlayer1.Play();
        }

        public void PlayClose()
        {
            // Close current media
            this.FileClose();
        }

        #endregion

        #region Config Methods

        /// <summary>
        /// Loads playback flags, then the playlist options, then optionally the local and global
        /// playlists, then the splitter position. Loop defaults to on and shuffle to off when the
        /// keys are absent.
        /// </summary>
        public void OptionsLoad(Options oOptions, Boolean bPlaylistLoadLocal,
            Boolean bPlaylistLoadGlobal)
        {
            // Playback options
            m_bPlayLoop    = oOptions.GetValueBool("Playback-Settings-Loop", true);
            m_bPlayShuffle = oOptions.GetValueBool("Playback-Settings-Shuffle", false);

            // Playlist options
            this.viewPlaylist1.OptionsLoad(oOptions);

            // Load local playlist
            if (bPlaylistLoadLocal || bPlaylistLoadGlobal)
            {
                // Create playlist
                List<String> arrFiles = new List<String>();

                // Create local playlist
                Options oPlaylistLocal;
                // The local playlist is the string list under the Playlist node, used only when
                // that node and its XmlNode exist.
                if (bPlaylistLoadLocal)
                {
                    oPlaylistLocal = oOptions.GetOptions("Playlist");

                    if (oPlaylistLocal != null && oPlaylistLocal.XmlNode != null)
                    {
                        arrFiles = oPlaylistLocal.GetValueStrings();
                    }
                }

                // Append global playlist
                if (bPlaylistLoadGlobal)
                {
                    // The global playlist is an .m3u file beside the executable. It is added as a
                    // path, and CreateFileList then expands it into its entries.
                    arrFiles.Add(Application.ExecutablePath + ".Playlist.m3u");
                }

                // Add files
                this.viewPlaylist1.SetItems(CreateFileList(arrFiles), true);

                // Select previous item
                Int32 nIndex = oOptions.GetValueInt("Playlist-SelectedIndex", 0);
                // The saved index is used only if it is still within the loaded list, for example
                // 3 with 5 items. Otherwise the first item is selected.
                if (nIndex >= 0 && nIndex < this.viewPlaylist1.GetItemCount())
                {
                    // The saved position becomes the pending seek before selecting, so it is
                    // pending when the selection opens the file and when the timer runs.
                    m_dCurrentSeek = oOptions.GetValueDouble(
                        "Playlist-MediaPosition", 0);
                    this.viewPlaylist1.SelectByIndex(nIndex);
                }
                else
                {
                    this.viewPlaylist1.SelectFirst();
                }
            }

            // Layout options
            this.splitContainer1.SetSplitter(oOptions.GetValueInt("Layout-SplitterDistance", 50));
        }
        
        /// <summary>
        /// Playlists are written only when asked for. The selected index, the player position, the
        /// playback flags and the splitter are always written, and OptionsLoad reads these same
        /// keys back.
        /// </summary>
        public void OptionsSave(Options oOptions, Boolean bPlaylistSaveLocal,
             Boolean bPlaylistSaveGlobal)
        {
            // Get all playlist files
            if (bPlaylistSaveLocal || bPlaylistSaveGlobal)
            {
                List<String> arrPlaylist = this.viewPlaylist1.GetAllItems();

                // Save local playlist
                if (bPlaylistSaveLocal)
                {
                    Options oPlaylistLocal = oOptions.GetOptions("Playlist");

                    if (oPlaylistLocal != null && oPlaylistLocal.XmlNode != null)
                    {
                        // Local items are stored under the Playlist node, which must already
                        // exist; without it nothing is saved locally.
                        oPlaylistLocal.SetValueStrings("item", arrPlaylist);
                    }
                }

                // Save global playlist
                if (bPlaylistSaveGlobal)
                {
                    // Writes the same file path that OptionsLoad appends for the global playlist.
                    FileList.ToFileM3U(arrPlaylist, Application.ExecutablePath +
                        ".Playlist.m3u", true);
                }
            }

            // Playlist settings
            oOptions.SetValueInt("Playlist-SelectedIndex", this.viewPlaylist1.SelectedIndex);
            // Stored so that OptionsLoad can make it the pending seek for the same entry.
            oOptions.SetValueDouble("Playlist-MediaPosition", this.mediaPlayer1.Position);

            // Playback settings
            oOptions.SetValueBool("Playback-Settings-Loop",    m_bPlayLoop);
            oOptions.SetValueBool("Playback-Settings-Shuffle", m_bPlayShuffle);

            // Layout settings
            oOptions.SetValueDouble("Layout-SplitterDistance", this.splitContainer1.GetSplitter());
        }
        #endregion

        #region View Methods

        public Boolean ViewCanFullscreen()
        {
            return this.mediaPlayer1.ViewCanFullscreen();
        }

        /// <summary>
        /// Removes this control from its parent and hosts it in a maximized, borderless, topmost
        /// modal form. ShowDialog blocks until that form closes, and then the control is docked
        /// back into the saved parent. The flag makes a second call while fullscreen return at
        /// once.
        /// </summary>
        public void ViewFullscreen()
        {
            // Check fullscreen state
            if (m_bFullscreen) return;

            // Store parent container
            m_bFullscreen = true;
            // Saved before removal, because Parent is no longer this container once the control is
            // removed.
            m_oContainer  = this.Parent;

            // Replace container
            m_oContainer.Controls.Remove(this);

            // Switch player view to fullscreen
            this.mediaPlayer1.ViewFullscreen(true);
            // The flag is already true here, so UpdateSplitter hides the playlist panel when the
            // media is visual.
            this.UpdateSplitter();

            // Setup fullscreen player
            FormFullScreen oFormFullScreen      = new FormFullScreen();
            oFormFullScreen.WindowState         = FormWindowState.Maximized;
            oFormFullScreen.ShowInTaskbar       = false;
            oFormFullScreen.FormBorderStyle     = FormBorderStyle.None;
            oFormFullScreen.PlayerAdd(this);
            oFormFullScreen.TopMost = true;

            // Start fullscreen player
            oFormFullScreen.ShowDialog();

            // Restore player view from fullscreen
            m_bFullscreen = false;
            // The flag is cleared first, so the following UpdateSplitter shows the playlist panel
            // again.
            this.mediaPlayer1.ViewFullscreen(false);

            // Restore parent container
            this.Bounds = new Rectangle(0, 0, m_oContainer.Width,
                m_oContainer.Height);
            this.Dock   = DockStyle.Fill;

            // Replace container
            m_oContainer.Controls.Add(this);
            this.UpdateSplitter();
            // The player is back in its container, so the closed form goes without it.
            oFormFullScreen.Dispose();
        }

        public Boolean ViewLayoutIsVertical()
        {
            return (this.splitContainer1.Orientation == Orientation.Vertical);
        }

        /// <summary>
        /// dSplitterDistance is a fraction of the width (vertical) or height (horizontal): 0.5 on a
        /// 600-wide vertical layout gives 300. Zero or a negative value keeps the current distance.
        /// </summary>
        public void ViewLayoutSet(Boolean bVertical, Double dSplitterDistance)
        {
            this.splitContainer1.SuspendLayout();

            // Set orientation
            if (bVertical)
            {
                this.splitContainer1.Orientation = Orientation.Vertical;
            }
            else
            {
                this.splitContainer1.Orientation = Orientation.Horizontal;
            }

            // Set splitter distance
            if (dSplitterDistance > 0)
            {
                if (this.splitContainer1.Orientation == Orientation.Vertical)
                {
                    this.splitContainer1.SplitterDistance =
                        (Int32)(dSplitterDistance * this.splitContainer1.Bounds.Width);
                }
                else
                {
                    this.splitContainer1.SplitterDistance =
                        (Int32)(dSplitterDistance * this.splitContainer1.Bounds.Height);
                }
            }

            this.splitContainer1.ResumeLayout();
        }

        /// <summary>
        /// Needs an active form and does nothing without one. With bShowForm the search dialog
        /// opens modally, pre-filled with the text; without it the next match is searched directly.
        /// </summary>
        public void ViewSearch(String sText, Boolean bShowForm)
        {
            // Valid method call?
            if (Form.ActiveForm == null) return;

            // Show form?
            if (bShowForm)
            {
                // Copies TopMost from the active form, such as the topmost fullscreen form, so the
                // dialog is not hidden behind it.
                m_oFormSearch.TopMost = Form.ActiveForm.TopMost;
                m_oFormSearch.SetPlaylist(this.viewPlaylist1.GetListView());
                m_oFormSearch.SetText(sText);
                m_oFormSearch.ShowDialog();
                return;
            }

            // Search the playlist for the specified text
            m_oFormSearch.SearchNext(this.viewPlaylist1.GetListView(), sText);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Exceptions from closing or from FileClosed handlers are swallowed, and true is returned
        /// in every case.
        /// </summary>
        private Boolean FileClose()
        {
            try
            {
                // Turn off timer
                this.timerPlayback.Enabled = false;

                // Close media
                this.mediaPlayer1.Close();

                // Raise FileColsed event handler
                if (FileClosed != null) FileClosed(this, null);
            }
            catch { }

            // Method successful
            return true;
        }

        /// <summary>
        /// Closes the current media, opens the new one, raises FileOpened, then either applies the
        /// pending seek or starts playing, and finally enables the timer. It returns false if Open
        /// fails or anything throws, and in that case the timer stays as the caller left it.
        /// </summary>
        private Boolean FileOpen(String strFilePath)
        {
            try
            {
                // Close existing media
                this.mediaPlayer1.Close();

                // Open new media
                if (!this.mediaPlayer1.Open(strFilePath)) return false;

                // Raise FileOpened event handler
                if (FileOpened != null) FileOpened(strFilePath, null);

                // Update splitter
                this.UpdateSplitter();

                // Make sure entire playlist is viewable
                this.viewPlaylist1.EnsureVisible(-1);

                // Current duration
                m_dCurrentDuration = this.mediaPlayer1.Duration;

                // Seek to the proper position if necessary
                if (m_dCurrentDuration >= 10 && m_dCurrentSeek > 0 &&
                    this.mediaPlayer1.Seek(m_dCurrentSeek))
                {
                    m_dCurrentSeek = 0;
                }
                else
                {
                    // Start playback
                    this.mediaPlayer1.Play();
                }

                // Allow timer playback to update display
                this.timerPlayback.Enabled = true;

                return true;
            }
            catch { }

            return false;
        }

        /// <summary>
        /// In shuffle mode this pops the shuffle history, skipping indexes that no longer fit the
        /// playlist, and picks at random when the history is empty or has nothing valid. Otherwise
        /// it steps back one, wrapping when looping. The chosen index is selected and then opened.
        /// </summary>
        private Boolean FileOpenPrev()
        {
            // Stop playback
            this.timerPlayback.Enabled = false;

            // Return if playlist is empty
            if (this.viewPlaylist1.GetItemCount() < 1) return false;

            // Find prev position in playlist
            Int32 nIndex = 0;

            // Shuffle mode
            if (m_bPlayShuffle)
            {
                // Playback history already complete
                if (m_arrShuffleHistory.Count < 1)
                {
                    // An empty history means there is nothing to step back to, so a random entry
                    // is used instead.
                    nIndex = m_oRandom.Next(this.viewPlaylist1.GetItemCount());
                }
                // Playback history has items, pop existing item off
                else
                {
                    // Get latest playback history
                    nIndex = m_arrShuffleHistory[m_arrShuffleHistory.Count - 1];
                    // Example: history [2, 7] with 5 items pops 7, which is out of range, then
                    // pops 2 and uses it.
                    m_arrShuffleHistory.RemoveAt(m_arrShuffleHistory.Count - 1);

                    // Pop next item off stack again if item is not valid
                    while (!(nIndex >= 0 &&
                        nIndex < this.viewPlaylist1.GetItemCount()))
                    {
                        // No more items in playback history to pop
                        if (m_arrShuffleHistory.Count <= 0) break;

                        // Pop next item off stack again
                        nIndex = m_arrShuffleHistory[m_arrShuffleHistory.Count - 1];
                        m_arrShuffleHistory.RemoveAt(m_arrShuffleHistory.Count - 1);
                    }

                    // If index is out of bounds, generate random number
                    if (!(nIndex >= 0 &&
                        nIndex < this.viewPlaylist1.GetItemCount()))
                    {
                        nIndex = m_oRandom.Next(this.viewPlaylist1.GetItemCount());
                    }
                }
            }
            // Normal playback
            else
            {
                // Playback loop
                if (m_bPlayLoop)
                {
                    // Adding the count keeps the value non-negative before the modulo: with 5
                    // items, index 0 gives (0 - 1 + 5) % 5 = 4.
                    nIndex = (this.viewPlaylist1.SelectedIndex - 1 +
                        this.viewPlaylist1.GetItemCount()) %
                        this.viewPlaylist1.GetItemCount();
                }
                // Playback limited
                else
                {
                    // At the first item this stays at 0 and reopens it rather than failing.
                    nIndex = Math.Max(this.viewPlaylist1.SelectedIndex - 1, 0);
                }
            }

            // Bound check
            if (nIndex < 0 || nIndex >= this.viewPlaylist1.GetItemCount())
                return false;

            // Set playlist selection
            this.viewPlaylist1.SelectedIndex = nIndex;

            // Open file by path
            String strFilePath = this.viewPlaylist1.GetItemAt(nIndex);

            // Open file
            return this.FileOpen(strFilePath);
        }

        /// <summary>
        /// Picks the next index and selects and opens it. Shuffle picks any entry at random,
        /// possibly the current one. Loop wraps to the start, and otherwise the index runs past the
        /// end and the bound check returns false, which stops playback because the timer is already
        /// off.
        /// </summary>
        private Boolean FileOpenNext()
        {
            // Stop playback
            this.timerPlayback.Enabled = false;

            // Return if playlist is empty
            if (this.viewPlaylist1.GetItemCount() < 1) return false;

            // Find next position in playlist
            Int32 nIndex = 0;

            // Shuffle mode
            if (m_bPlayShuffle)
            {
                // Next(count) returns 0 to count - 1, so this always passes the bound check.
                nIndex = m_oRandom.Next(this.viewPlaylist1.GetItemCount());
            }
            // Normal playback
            else
            {
                // Playback loop
                if (m_bPlayLoop)
                {
                    // With 5 items, index 4 gives (4 + 1) % 5 = 0; with no selection (-1) it gives
                    // 0.
                    nIndex = (this.viewPlaylist1.SelectedIndex + 1) %
                        this.viewPlaylist1.GetItemCount();
                }
                // Playback limited
                else
                {
                    // Past the last item the bound check below ends playback. For example, with
                    // 5 items, 4 gives 5.
                    nIndex = this.viewPlaylist1.SelectedIndex + 1;
                }
            }

            // Bound check
            if (nIndex < 0 || nIndex >= this.viewPlaylist1.GetItemCount())
                return false;

            // Add to shuffle history, if necessary
            if (m_bPlayShuffle)
            {
                // The index being left is pushed, and only after the bound check passes, so
                // FileOpenPrev can return to it.
                m_arrShuffleHistory.Add(this.viewPlaylist1.SelectedIndex);
            }

            // Set playlist selection
            this.viewPlaylist1.SelectedIndex = nIndex;

            // Open file by path
            String strFilePath = this.viewPlaylist1.GetItemAt(nIndex);

            // Open file
            return this.FileOpen(strFilePath);
        }
        
        /// <summary>
        /// Expands .m3u and .pls paths into the file paths they list and keeps every other path as
        /// it is, in input order. A playlist that fails to parse contributes nothing, and null or
        /// empty input gives an empty list.
        /// </summary>
        private List<String> CreateFileList(List<String> arrFilePaths)
        {
            // Initialize return value
            List<String> arrFiles = new List<String>();

            // Check for valid file paths
            if (arrFilePaths == null || arrFilePaths.Count < 1)	return arrFiles;

            // Go through all file paths
            for (Int32 nPath = 0; nPath < arrFilePaths.Count; nPath++)
            {
                // Lower-cased so that ".M3U" and ".PLS" also match.
                String strExtension = Path.GetExtension(arrFilePaths[nPath]).ToLower();

                // Playlist (.m3u) file
                if (strExtension == ".m3u")
                {
                    FileList oFileList = new FileList();

                    if (oFileList.FromFileM3U(arrFilePaths[nPath]))
                    {
                        for (Int32 nFile = 0; nFile < oFileList.Count; nFile++)
                        {
                            arrFiles.Add(oFileList[nFile].FilePath);
                        }
                    }
                }
                // Playlist (.pls) file
                else if (strExtension == ".pls")
                {
                    FileList oFileList = new FileList();

                    if (oFileList.FromFilePLS(arrFilePaths[nPath]))
                    {
                        for (Int32 nFile = 0; nFile < oFileList.Count; nFile++)
                        {
                            arrFiles.Add(oFileList[nFile].FilePath);
                        }
                    }
                }
                // All other files
                else
                {
                    arrFiles.Add(arrFilePaths[nPath]);
                }
            }

            return arrFiles;
        }
        
        /// <summary>
        /// The video panel is shown only for visual media. In fullscreen the playlist panel is
        /// collapsed whenever the video panel shows, so the video fills the form; outside
        /// fullscreen the playlist panel is always shown.
        /// </summary>
        private void UpdateSplitter()
        {
            // Update splitter based on player's visual state
            this.splitContainer1.Panel2Collapsed =
                !this.mediaPlayer1.IsVisual;

            // Take opposite for fullscreen
            if (m_bFullscreen)
            {
                this.splitContainer1.Panel1Collapsed =
                    !this.splitContainer1.Panel2Collapsed;
            }
            else
            {
                this.splitContainer1.Panel1Collapsed = false;
            }
        }
        
        #endregion
    }
}
