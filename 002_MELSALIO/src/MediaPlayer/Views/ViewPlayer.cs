/*
 * Hosts the media player control and a status control in one panel, and turns user input into
 * playback, view changes and requests to the owner. A global user-activity hook feeds OnHookMouse
 * and OnHookKeyDown, which check the cursor or focus before showing the context menu or entering
 * fullscreen. A one-second timer hides both controls when no file is loaded and otherwise shrinks
 * the status to a corner square or lets it fill the panel. Opening files, playlist steps, drops
 * and fullscreen changes are raised as Request events for the owner. Fullscreen and compact modes
 * run as modal dialogs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using MELSALIO.Classes.Hooks;
using MELSALIO.Classes.Localization;
using MELSALIO.Imports;
using MELSALIO.Controls.Strips;
using MELSALIO.IO.File;
using MELSALIO.MediaPlayer.Classes;
using MELSALIO.MediaPlayer.Controls;
using MELSALIO.MediaPlayer.Forms;
using MELSALIO.MediaPlayer.Forms.Compacts;
using MELSALIO.MediaPlayer.Properties;
using MELSALIO.Controls.MediaPlayer.Players;
using Common = MELSALIO.MediaPlayer.Classes.Common;

namespace MELSALIO.MediaPlayer.Views
{
	public class ViewPlayer : CustomPanel, ILocalizeWindow
	{
		private System.ComponentModel.IContainer components = null;
        private MELSALIO.Controls.MediaPlayer.Players.MediaPlayer mediaPlayer1;
        private PlayerStatus controlStatus1;
        private ContextMenuStripCustom contextMenuPlayer;
        public event EventHandler RequestOpenFiles;
        public event EventHandler RequestOpenFolder;
        public event EventHandler RequestPlaylistPrev;
        public event EventHandler RequestPlaylistNext;
        public event EventHandler RequestPlayerFullscreen;
        public event EventHandler RequestPlayerDrop;
        public MELSALIO.Controls.MediaPlayer.Players.MediaPlayer MediaPlayer { get { return mediaPlayer1; } }
        /// <summary>
        /// True only while ViewFullscreen's dialog exists, from its creation until the field is
        /// reset after the dialog returns.
        /// </summary>
        public bool IsFullscreen { get { return (null != m_oFormFullscreen); } }

        /// <summary>
        /// Media type of the file last opened through OnPlayerOpenFile. Audio keeps the status
        /// control filling the panel, and video-like types pass the hide flag to SetStatusFile.
        /// </summary>
        private MediaTypes m_eStatusType = MediaTypes.Unknown;
        /// <summary>
        /// Tick stamp set when a click expands the status. The timer collapses the status again
        /// once Common.GetTimeDelta of this stamp exceeds 5000.
        /// </summary>
        private long m_nStatusTime = 0;

        private System.Windows.Forms.Timer m_oTimerStatus = new System.Windows.Forms.Timer();
        /// <summary>
        /// Also guards ViewFullscreen against opening a second fullscreen form.
        /// </summary>
        private FormFullScreen m_oFormFullscreen = null;
        private FormCompactSmall m_oFormCompact = null;

        private UserActivityHook m_oHook = null;
        /// <summary>
        /// DateTime ticks of the last single left click seen by the hook, used to turn two quick
        /// single clicks into a double click.
        /// </summary>
        private long m_nHookClickTime = 0;

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first, because AttachHooks and AttachEvents subscribe to
        /// the controls it creates.
        /// </summary>
        public ViewPlayer() : base()
        {
            this.InitializeComponent();
            this.AttachHooks();

            m_oBackColor1 = Color.FromArgb(64, 64, 64);
            m_oBackColor2 = Color.Black;
            m_sHeaderText = "Media Player";
            m_sTextText = "Click here to open media files...";
            m_oHeaderColor = m_oTextColor = Color.White;

            this.AttachEvents();

            controlStatus1.BackColor = Color.Black;
            controlStatus1.ForeColor = Color.White;

            controlStatus1.Clicked += OnPlayerShowStatus;

            this.AllowDrop = true;

            m_oTimerStatus.Interval = 1000;
            m_oTimerStatus.Tick += timerStatus_Tick;
            m_oTimerStatus.Enabled = true;
            // Runs one tick at once, so the controls are hidden (no file is loaded yet) before the
            // first one-second tick.
            timerStatus_Tick(this, null);
        }

        /// <summary>
        /// Adds every menu item to the context menu, but ShowContextMenu clears and rebuilds that
        /// list each time it opens. Both child controls dock to Fill.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.controlStatus1 = new PlayerStatus();
            this.mediaPlayer1 = new MELSALIO.Controls.MediaPlayer.Players.MediaPlayer();
            this.contextMenuPlayer = new ContextMenuStripCustom(this.components);
            this.contextViewCompact = new System.Windows.Forms.ToolStripMenuItem();
            this.contextViewNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.contextViewFullscreen = new System.Windows.Forms.ToolStripMenuItem();
            this.contextSeparator0 = new System.Windows.Forms.ToolStripSeparator();
            this.contextPlayerOpenFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.contextPlayerOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.contextSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.contextPlayPrevious = new System.Windows.Forms.ToolStripMenuItem();
            this.contextPlayPlay = new System.Windows.Forms.ToolStripMenuItem();
            this.contextPlayPause = new System.Windows.Forms.ToolStripMenuItem();
            this.contextPlayStop = new System.Windows.Forms.ToolStripMenuItem();
            this.contextPlayNext = new System.Windows.Forms.ToolStripMenuItem();
            this.contextSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.contextViewExitFullscreen = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuPlayer.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlStatus1
            // 
            this.controlStatus1.BackColor = System.Drawing.Color.Black;
            this.controlStatus1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlStatus1.Location = new System.Drawing.Point(0, 0);
            this.controlStatus1.Name = "controlStatus1";
            this.controlStatus1.Size = new System.Drawing.Size(500, 300);
            this.controlStatus1.TabIndex = 4;
            this.controlStatus1.TabStop = false;
            // 
            // mediaPlayer1
            // 
            this.mediaPlayer1.BackColor = System.Drawing.Color.Black;
            this.mediaPlayer1.BorderType = MELSALIO.Controls.UserControl.BorderTypes.None;
            this.mediaPlayer1.CurrentSeek = 0D;
            this.mediaPlayer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mediaPlayer1.Location = new System.Drawing.Point(0, 0);
            this.mediaPlayer1.Name = "mediaPlayer1";
            this.mediaPlayer1.Position = 0D;
            this.mediaPlayer1.Size = new System.Drawing.Size(500, 300);
            this.mediaPlayer1.TabIndex = 0;
            // 
            // contextMenuPlayer
            // 
            this.contextMenuPlayer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.contextViewCompact,
									this.contextViewNormal,
									this.contextViewFullscreen,
									this.contextSeparator0,
									this.contextPlayerOpenFiles,
									this.contextPlayerOpenFolder,
									this.contextSeparator1,
									this.contextPlayPrevious,
									this.contextPlayPlay,
									this.contextPlayPause,
									this.contextPlayStop,
									this.contextPlayNext,
									this.contextSeparator2,
									this.contextViewExitFullscreen});
            this.contextMenuPlayer.Name = "contextMenuPlayer";
            this.contextMenuPlayer.Size = new System.Drawing.Size(153, 286);
            // 
            // contextViewCompact
            // 
            this.contextViewCompact.Image = global::MELSALIO.MediaPlayer.Properties.Resources.CompactMode16;
            this.contextViewCompact.Name = "contextViewCompact";
            this.contextViewCompact.Size = new System.Drawing.Size(152, 22);
            this.contextViewCompact.Text = "Compact mode";
            // 
            // contextViewNormal
            // 
            this.contextViewNormal.Image = global::MELSALIO.MediaPlayer.Properties.Resources.NormalMode16;
            this.contextViewNormal.Name = "contextViewNormal";
            this.contextViewNormal.Size = new System.Drawing.Size(152, 22);
            this.contextViewNormal.Text = "Normal mode";
            // 
            // contextViewFullscreen
            // 
            this.contextViewFullscreen.Image = global::MELSALIO.MediaPlayer.Properties.Resources.Fullscreen16;
            this.contextViewFullscreen.Name = "contextViewFullscreen";
            this.contextViewFullscreen.Size = new System.Drawing.Size(152, 22);
            this.contextViewFullscreen.Text = "Fullscreen mode";
            // 
            // contextSeparator0
            // 
            this.contextSeparator0.Name = "contextSeparator0";
            this.contextSeparator0.Size = new System.Drawing.Size(149, 6);
            // 
            // contextPlayerOpenFiles
            // 
            this.contextPlayerOpenFiles.Image = global::MELSALIO.MediaPlayer.Properties.Resources.OpenFile16;
            this.contextPlayerOpenFiles.Name = "contextPlayerOpenFiles";
            this.contextPlayerOpenFiles.Size = new System.Drawing.Size(152, 22);
            this.contextPlayerOpenFiles.Text = "Open files...";
            // 
            // contextPlayerOpenFolder
            // 
            this.contextPlayerOpenFolder.Image = global::MELSALIO.MediaPlayer.Properties.Resources.OpenFolder16;
            this.contextPlayerOpenFolder.Name = "contextPlayerOpenFolder";
            this.contextPlayerOpenFolder.Size = new System.Drawing.Size(152, 22);
            this.contextPlayerOpenFolder.Text = "Open folder..";
            // 
            // contextSeparator1
            // 
            this.contextSeparator1.Name = "contextSeparator1";
            this.contextSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // contextPlayPrevious
            // 
            this.contextPlayPrevious.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerPrev;
            this.contextPlayPrevious.Name = "contextPlayPrevious";
            this.contextPlayPrevious.Size = new System.Drawing.Size(152, 22);
            this.contextPlayPrevious.Text = "Previous";
            // 
            // contextPlayPlay
            // 
            this.contextPlayPlay.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerPlay;
            this.contextPlayPlay.Name = "contextPlayPlay";
            this.contextPlayPlay.Size = new System.Drawing.Size(152, 22);
            this.contextPlayPlay.Text = "Play";
            // 
            // contextPlayPause
            // 
            this.contextPlayPause.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerPause;
            this.contextPlayPause.Name = "contextPlayPause";
            this.contextPlayPause.Size = new System.Drawing.Size(152, 22);
            this.contextPlayPause.Text = "Pause";
            // 
            // contextPlayStop
            // 
            this.contextPlayStop.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerStop;
            this.contextPlayStop.Name = "contextPlayStop";
            this.contextPlayStop.Size = new System.Drawing.Size(152, 22);
            this.contextPlayStop.Text = "Stop";
            // 
            // contextPlayNext
            // 
            this.contextPlayNext.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerNext;
            this.contextPlayNext.Name = "contextPlayNext";
            this.contextPlayNext.Size = new System.Drawing.Size(152, 22);
            this.contextPlayNext.Text = "Next";
            // 
            // contextSeparator2
            // 
            this.contextSeparator2.Name = "contextSeparator2";
            this.contextSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // contextViewExitFullscreen
            // 
            this.contextViewExitFullscreen.Name = "contextViewExitFullscreen";
            this.contextViewExitFullscreen.Size = new System.Drawing.Size(152, 22);
            this.contextViewExitFullscreen.Text = "Exit Fullscreen";
            // 
            // ViewPlayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlStatus1);
            this.Controls.Add(this.mediaPlayer1);
            this.Name = "ViewPlayer";
            this.Size = new System.Drawing.Size(500, 300);
            this.contextMenuPlayer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #region Protected Implementation

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            // The status timer is no component of the container.
            if (disposing) m_oTimerStatus.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        private ToolStripMenuItem contextViewExitFullscreen;
        private ToolStripMenuItem contextPlayerOpenFiles;
        private ToolStripSeparator contextSeparator1;
        private ToolStripMenuItem contextPlayerOpenFolder;
        private ToolStripMenuItem contextPlayNext;
        private ToolStripMenuItem contextPlayStop;
        private ToolStripMenuItem contextPlayPause;
        private ToolStripMenuItem contextPlayPlay;
        private ToolStripMenuItem contextPlayPrevious;
        private ToolStripSeparator contextSeparator2;
        private ToolStripMenuItem contextViewCompact;
        private ToolStripMenuItem contextViewNormal;
        private ToolStripMenuItem contextViewFullscreen;
        private ToolStripSeparator contextSeparator0;
        #endregion

        #region Localization

        /// <summary>
        /// Reads each text from Localizer.Main with an English default. If a lookup throws, the
        /// texts not yet set keep their old values, but the status control is still localized and
        /// layout resumes, since those calls sit outside the try.
        /// </summary>
        public void OnLocalize()
        {
            SuspendLayout();			
			try
			{
				Localizer oLocalizer = Localizer.Main;
				
				m_sHeaderText = oLocalizer.Get( "Forms-Main-Views-Player-Header", "Media Player" );
                m_sTextText = oLocalizer.Get( "Forms-Main-Views-Player-Text", "Click here to open media files..." );
                contextPlayerOpenFiles.Text = oLocalizer.Get( "Forms-Main-Views-Player-Menu-OpenFiles", "Open files..." );
                contextPlayerOpenFolder.Text = oLocalizer.Get( "Forms-Main-Views-Player-Menu-OpenFolder", "Open folder..." );
                contextPlayPrevious.Text = oLocalizer.Get( "Forms-Main-Views-Player-Menu-PlayPrevious", "Previous" );
                contextPlayNext.Text = oLocalizer.Get( "Forms-Main-Views-Player-Menu-PlayNext", "Next" );
                contextPlayPlay.Text = oLocalizer.Get( "Forms-Main-Views-Player-Menu-PlayPlay", "Play" );
                contextPlayPause.Text = oLocalizer.Get( "Forms-Main-Views-Player-Menu-PlayPause", "Pause" );
                contextPlayStop.Text = oLocalizer.Get( "Forms-Main-Views-Player-Menu-PlayStop", "Stop" );
                contextViewCompact.Text = oLocalizer.Get( "Forms-Main-Views-Player-Menu-ViewCompact", "Compact mode" );
                contextViewNormal.Text = oLocalizer.Get( "Forms-Main-Views-Player-Menu-ViewNormal", "Normal mode" );
                contextViewFullscreen.Text = oLocalizer.Get( "Forms-Main-Views-Player-Menu-ViewFullscreen", "Fullscreen mode" );
                contextViewExitFullscreen.Text = oLocalizer.Get( "Forms-Main-Views-Player-Menu-ViewExitFullscreen", "Exit fullscreen mode" );
                // Repaints so the new header and prompt texts show.
                Invalidate();
			}
			catch {}

            controlStatus1.OnLocalize();
            ResumeLayout();
        }

        #endregion

        #region Events

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            // Classes.DragDrop decides which drag effect to allow.
            Classes.DragDrop.OnDragEnter(e);
        }

        /// <summary>
        /// The dropped object goes to the owner as the sender of RequestPlayerDrop, with null event
        /// arguments. Nothing happens without a subscriber or when DragDrop returns null, and
        /// exceptions are swallowed.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            try
            {
                if (null == RequestPlayerDrop) return;
                object oObject = Classes.DragDrop.OnDragDrop(e, this);

                if (null == oObject) return;
                RequestPlayerDrop(oObject, null);
            }
            catch {}
        }

        /// <summary>
        /// The hook reports clicks anywhere, so this first resolves the control and form under the
        /// cursor and ignores clicks outside the player and status controls. A right click on the
        /// bare panel opens the menu directly. A single left click within 3,000,000 ticks (0.3 s)
        /// of the previous one counts as a double click, and a double click toggles fullscreen.
        /// </summary>
        private void OnHookMouse(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Clicks < 1 ) return;

                Form oForm = null;
                Control oControl = null;
                GetControlAndFormAtCursor(ref oControl, ref oForm);
                if (null == oControl || null == oForm) return;

                if (oControl == this && e.Button == MouseButtons.Right)
                {
                    ShowContextMenu(e.Location);
                    return;
                }

                bool bContentPlayer = mediaPlayer1.Contains(oControl) || oControl == mediaPlayer1;
                bool bContentStatus = controlStatus1.Contains(oControl) || oControl == controlStatus1;
                if (!bContentPlayer && !bContentStatus) return;

                if (bContentPlayer && !mediaPlayer1.ContainsFocus) mediaPlayer1.Focus();
                if (bContentStatus && !controlStatus1.ContainsFocus) controlStatus1.Focus();

                int nMouseClicks = e.Clicks;
                if (nMouseClicks < 2 && e.Button == MouseButtons.Left)
                {
                    long nTicks = DateTime.Now.Ticks;
                    // The stamp updates on every single left click. With clicks at 0, 0.2 and 0.4
                    // s, the second and the third both count as double clicks.
                    if (nTicks - m_nHookClickTime < 3000000) nMouseClicks = 2;
                    m_nHookClickTime = nTicks;
                }

                if (nMouseClicks == 2)
                {
                    if (null != m_oFormFullscreen) OnPlayerExitFullscreen(null, null);
                    else ViewFullscreen();
                }
                else if (nMouseClicks == 1)
                {
                    if (e.Button == MouseButtons.Right) ShowContextMenu(e.Location);
                }
            }
            catch {}
        }

        /// <summary>
        /// Alt+Enter, with no Shift or Control, enters fullscreen only while focus is inside this
        /// panel. The key is marked handled and its key press suppressed.
        /// </summary>
        private void OnHookKeyDown(object sender, KeyEventArgs e)
        {
            if (!this.ContainsFocus) return;

            if (e.Alt && !e.Shift && !e.Control && e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                ViewFullscreen();
            }
        }
        #endregion
               
        #region Handlers

        /// <summary>
        /// If the status is collapsed (Dock is None), stamps the current time so the tick expands
        /// it. Otherwise it clears the stamp to 0. Either way the immediate tick applies the new
        /// layout.
        /// </summary>
        private void OnPlayerShowStatus(object sender, EventArgs e)
        {
            if (controlStatus1.Dock == System.Windows.Forms.DockStyle.None) m_nStatusTime = DateTime.Now.Ticks;
            else m_nStatusTime = 0;

            timerStatus_Tick(this, null);
        }

        private void mediaPlayer1_PlayEnded(object sender, System.EventArgs e)
        {
            // When a file ends, playback moves on by asking the owner for the next playlist entry.
            OnPlayerNext(sender, e);
        }

        /// <summary>
        /// With no file, both controls are hidden. Unless the type is Audio, the status collapses
        /// to an 18-pixel square anchored to the bottom-right corner once its stamp is older than
        /// 5000 or no file is loaded. For example, in a 500×300 client area it is placed at (482,
        /// 282). Otherwise it shows the file name and duration and fills the panel. Dock changes
        /// only when the Set call returns true.
        /// </summary>
        private void timerStatus_Tick(object sender, System.EventArgs e)
        {
            try
            {
                bool bStatusNone = NoFilesLoaded;
                mediaPlayer1.Visible = controlStatus1.Visible = !bStatusNone;

                int nSize = 18;

                if (m_eStatusType != MediaTypes.Audio && (Common.GetTimeDelta(m_nStatusTime) > 5000 || bStatusNone))
                {
                    if (controlStatus1.SetStatusNone(nSize, nSize))
                    {
                        controlStatus1.Dock = DockStyle.None;
                        controlStatus1.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
                        controlStatus1.Location = new Point(ClientRectangle.Right - nSize, ClientRectangle.Bottom - nSize);
                    }
                }
                else
                {
                    // Flags the video-like types, which SetStatusFile receives as its hide
                    // argument.
                    bool bHideStatus = m_eStatusType == MediaTypes.Dvd || m_eStatusType == MediaTypes.Flv || m_eStatusType == MediaTypes.Swf ||m_eStatusType == MediaTypes.Video;

                    if (controlStatus1.SetStatusFile(mediaPlayer1.CurrentFile, Common.GetTimeString(mediaPlayer1.Duration), ClientSize.Width, ClientSize.Height, bHideStatus)) controlStatus1.Dock = DockStyle.Fill;
                }
            }
            catch {}
        }

        public void OnPlayerOptionsSave(object sender, System.EventArgs e)
        {
            try
            {
                double dPosition = 0.0;
                // Stores position as a fraction of duration clamped to 0..1, e.g. 30 s of 120 s
                // gives 0.25; zero duration stores 0. It is the fractional part after the row
                // that the playlist saves, which is kept.
                if (mediaPlayer1.Duration > 0) dPosition = Math.Min(1.0, Math.Max(0.0, mediaPlayer1.Position / mediaPlayer1.Duration));
                Options.Main.PlaylistMediaPosition = Math.Floor(Options.Main.PlaylistMediaPosition) + dPosition;
            }
            catch {}
        }

        /// <summary>
        /// Handlers raise their requests with this panel as the sender and null arguments. A
        /// missing subscriber means nothing happens.
        /// </summary>
        public void OnPlayerOpenFiles( object sender, System.EventArgs e)
        {
            if (null != RequestOpenFiles) RequestOpenFiles(this, null);
        }
        public void OnPlayerOpenFolder( object sender, System.EventArgs e)
        {
            if (null != RequestOpenFolder) RequestOpenFolder(this, null);
        }

        public void OnPlayerCompact(object sender, System.EventArgs e)
        {
            ViewCompact();
        }

        public void OnPlayerFullscreen(object sender, System.EventArgs e)
        {
            ViewFullscreen();
        }

        /// <summary>
        /// Closing the form makes ShowDialog in ViewFullscreen return, which moves the player back
        /// into this panel.
        /// </summary>
        public void OnPlayerExitFullscreen(object sender, System.EventArgs e)
        {
            if (null != m_oFormFullscreen) m_oFormFullscreen.Close();
        }

        public void OnPlayerPrevious(object sender, System.EventArgs e)
        {
            try
            {
                if (null != RequestPlaylistPrev) RequestPlaylistPrev(this, null);
            }
            catch {}
        }

        /// <summary>
        /// With no file loaded, asks the owner to open files instead of playing.
        /// </summary>
        public void OnPlayerPlay(object sender, System.EventArgs e)
        {
            try
            {
                if (NoFilesLoaded)
                {
                    OnPlayerOpenFiles(this, null);
                    return;
                }
                mediaPlayer1.Play();
            }
            catch {}
        }

        public void OnPlayerPause(object sender, System.EventArgs e)
        {
            try
            {
                mediaPlayer1.Pause();
            }
            catch {}
        }

        public void OnPlayerStop(object sender, System.EventArgs e)
        {
            try
            {
                mediaPlayer1.Stop();
            }
            catch {}
        }

        /// <summary>
        /// Opens the shell properties dialog for the current file. An empty path does nothing.
        /// </summary>
        public void OnPlayerProperties(object sender, System.EventArgs e)
        {
            try
            {
                string sPath = mediaPlayer1.CurrentFile;
                if (sPath.Length < 1) return;
                ShellOperations.ShowPropertiesDiaog(sPath);
            }
            catch {}
        }

        public void OnPlayerNext(object sender, System.EventArgs e)
        {
            try
            {
                if (null != RequestPlaylistNext) RequestPlaylistNext(this, null);
            }
            catch {}
        }
        #endregion

        #region Public Implementation

        /// <summary>
        /// Closes the current media before opening the new path. On success it records the media
        /// type and runs a tick, so the status layout fits the new type before playback starts at
        /// dStartPosition. Returns false when Open fails or anything throws.
        /// </summary>
        public bool OnPlayerOpenFile(string sPath, double dStartPosition)
        {
            try
            {
                mediaPlayer1.Close();

                if (mediaPlayer1.Open(sPath))
                {
                    m_eStatusType = Common.GetFileMediaType(sPath);
                    timerStatus_Tick(this, null);
                    mediaPlayer1.Play(dStartPosition);
                    return true;
                }
            }
            catch {}
            return false;
        }

        /// <summary>
        /// Besides stopping playback, stops the global hook and unsubscribes both handlers, so hook
        /// events no longer reach this panel.
        /// </summary>
        public void OnPlayerClose()
        {
            try
            {
                mediaPlayer1.Stop();
                mediaPlayer1.Close();

                if (null != m_oHook)
                {
                    m_oHook.Stop(true, true, false);
                    m_oHook.KeyDown -= OnHookKeyDown;
                    m_oHook.OnMouseActivity -= OnHookMouse;
                }
            }
            catch {}
        }

        #endregion

        /// <summary>
        /// Hides the parent form while the modal compact window is showing; the compact window's
        /// buttons come to this panel's handlers.
        /// </summary>
        private void ViewCompact()
        {
            Form oForm = ParentForm;
            try
            {
                m_oFormCompact = new FormCompactSmall();
                m_oFormCompact.Icon = Resources.SE_MediaPlayer_Main;
                m_oFormCompact.TopMost = true;
                m_oFormCompact.RequestPlaylistPrev += OnPlayerPrevious;
                m_oFormCompact.RequestPlayerPlay += OnPlayerPlay;
                m_oFormCompact.RequestPlayerPause += OnPlayerPause;
                m_oFormCompact.RequestPlayerStop += OnPlayerStop;
                m_oFormCompact.RequestPlaylistNext += OnPlayerNext;
                m_oFormCompact.RequestOpenFiles += OnPlayerOpenFiles;
                m_oFormCompact.RequestOpenFolder += OnPlayerOpenFolder;
                if (null != oForm) oForm.Visible = false;
                // Blocks until the compact window closes, while its buttons drive this panel's
                // handlers.
                m_oFormCompact.ShowDialog();
            }
            catch {}

            // Runs after the dialog closes or fails. It disposes the compact form and shows the
            // parent form again.
            if (null != m_oFormCompact) m_oFormCompact.Dispose();
            m_oFormCompact = null;
            if (null != oForm) oForm.Visible = true;
        }

        /// <summary>
        /// Needs a RequestPlayerFullscreen subscriber and a loaded file, and does nothing while
        /// fullscreen is already open. The owner is told true (as the sender) before the player
        /// control leaves this panel and moves into a borderless, topmost, maximized modal form
        /// that starts at the parent form's bounds.
        /// </summary>
        private void ViewFullscreen()
        {
            if (null == RequestPlayerFullscreen) return;

            if (null != m_oFormFullscreen || NoFilesLoaded)
            {
                return;
            }

            try
            {
                RequestPlayerFullscreen(true, null);

                Controls.Remove(mediaPlayer1);

                m_oFormFullscreen = new FormFullScreen();
                m_oFormFullscreen.Text = "MELSALIO-MediaPlayer";
                m_oFormFullscreen.Icon = Resources.SE_MediaPlayer_Main;
                m_oFormFullscreen.Bounds = ParentForm.Bounds;
                m_oFormFullscreen.StartPosition = FormStartPosition.Manual;
                m_oFormFullscreen.WindowState = FormWindowState.Maximized;
                m_oFormFullscreen.ShowInTaskbar = false;
                m_oFormFullscreen.MinimizeBox = false;
                m_oFormFullscreen.MaximizeBox = false;
                m_oFormFullscreen.ControlBox = false;
                m_oFormFullscreen.ShowIcon = false;
                m_oFormFullscreen.FormBorderStyle = FormBorderStyle.None;
                m_oFormFullscreen.PlayerSet(mediaPlayer1, this);
                m_oFormFullscreen.TopMost = true;
                // Blocks until the form closes, through the menu, a double click or
                // OnPlayerExitFullscreen.
                m_oFormFullscreen.ShowDialog();

                mediaPlayer1.Bounds = ClientRectangle;
                mediaPlayer1.Dock = DockStyle.Fill;
                Controls.Add(mediaPlayer1);
                // Sent to the back so the status control, which shares the panel, draws above the
                // player.
                mediaPlayer1.SendToBack();
                mediaPlayer1.ArrangeControls();
                // The player is back in this panel, so the closed form goes without it.
                m_oFormFullscreen.Dispose();
            }
            catch {}

            m_oFormFullscreen = null;
            // Tells the owner false once fullscreen has ended or failed.
            RequestPlayerFullscreen(false, null);
        }

        #region Hooks

        /// <summary>
        /// Creates the global keyboard and mouse hook. If creation throws, the panel still works
        /// but gets no hook-driven clicks or Alt+Enter.
        /// </summary>
        private void AttachHooks()
        {
            try
            {
                m_oHook = new UserActivityHook(true, true);
                if (null != m_oHook)
                {
                    m_oHook.KeyDown += OnHookKeyDown;
                    m_oHook.OnMouseActivity += OnHookMouse;
                }
            }
            catch {}
        }
        #endregion

        #region Events

        private void AttachEvents()
        {
            // A click on the bare panel, visible only while no file is loaded, opens files.
            this.Click += OnPlayerOpenFiles;
            mediaPlayer1.PlayEnded += mediaPlayer1_PlayEnded;

            contextViewFullscreen.Click += OnPlayerFullscreen;
            contextPlayerOpenFiles.Click += OnPlayerOpenFiles;
            contextPlayerOpenFolder.Click += OnPlayerOpenFolder;
            contextPlayPrevious.Click += OnPlayerPrevious;
            contextPlayPlay.Click += OnPlayerPlay;
            contextPlayPause.Click += OnPlayerPause;
            contextPlayStop.Click += OnPlayerStop;
            contextPlayNext.Click += OnPlayerNext;
            contextViewExitFullscreen.Click += OnPlayerExitFullscreen;
        }

        #endregion

        /// <summary>
        /// Rebuilds the menu on each opening. "Fullscreen mode" appears only with a file loaded and
        /// not in fullscreen, and "Exit fullscreen" only with a file loaded and in fullscreen.
        /// Compact and normal items are never added here.
        /// </summary>
        private void ShowContextMenu(Point oPoint)
        {
            bool bIsFullscreen = IsFullscreen;
            bool bNoFiles = NoFilesLoaded;

            contextMenuPlayer.SuspendLayout();
            contextMenuPlayer.Items.Clear();

            if (!bNoFiles && !bIsFullscreen) contextMenuPlayer.Items.Add(contextViewFullscreen);
            if (!bNoFiles && !bIsFullscreen) contextMenuPlayer.Items.Add(contextSeparator0);

            contextMenuPlayer.Items.Add(contextPlayerOpenFiles);
            contextMenuPlayer.Items.Add(contextPlayerOpenFolder);
            contextMenuPlayer.Items.Add(contextSeparator1);
            contextMenuPlayer.Items.Add(contextPlayPrevious);
            contextMenuPlayer.Items.Add(contextPlayPlay);
            contextMenuPlayer.Items.Add(contextPlayPause);
            contextMenuPlayer.Items.Add(contextPlayStop);
            contextMenuPlayer.Items.Add(contextPlayNext);

            if (!bNoFiles && bIsFullscreen) contextMenuPlayer.Items.Add(contextSeparator2);
            if (!bNoFiles && bIsFullscreen) contextMenuPlayer.Items.Add(contextViewExitFullscreen);

            contextMenuPlayer.ResumeLayout();

            contextMenuPlayer.Show(oPoint);
        }

        /// <summary>
        /// WindowFromPoint gives the native window under the cursor, and Control.FromChildHandle
        /// maps it to a managed control of this process, or null. Both outputs are null when
        /// nothing is found or a call throws.
        /// </summary>
        private void GetControlAndFormAtCursor(ref Control oControl, ref Form oForm)
        {
            oControl = null;
            oForm = null;

            try
            {
                IntPtr nHandle = User32.WindowFromPoint(Cursor.Position);
                oControl = Control.FromChildHandle(nHandle);
                if (null != oControl) oForm = oControl.FindForm();
            }
            catch
            {
                oControl = null;
                oForm = null;
            }
        }
        /// <summary>
        /// True when the player's current file is null or empty, or when reading it throws.
        /// </summary>
        public bool NoFilesLoaded
        {
            get
            {
                try
                {
                    return null == mediaPlayer1.CurrentFile || mediaPlayer1.CurrentFile.Length < 1;
                }
                catch {}
                
                return true;
            }
        }
	}
}
