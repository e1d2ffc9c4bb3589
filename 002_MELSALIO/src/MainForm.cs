/*
 * Main window of a media player. It builds a menu bar, two toolbars, a tray icon and two nested
 * split panes holding a library view, a playlist view and a player view, then routes commands
 * between them. The three views never call each other: they raise Request events that are handled
 * here and forwarded to the right view, so the library's RequestPlaylistOpen, for example, reaches
 * playlistView.OnPlaylistAddItems through PlayPlaylist. Every open, add or drop of paths goes
 * through PreformOpenDialog, which adds the items to the library and decides from the sender
 * whether the playlist is replaced and playback starts. Window geometry, panel visibility,
 * splitters, repeat, shuffle and search history are restored from Options.Main during construction
 * and written back on size changes and on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MELSALIO.Classes.Localization;
using MELSALIO.IO.File;
using MELSALIO.MediaPlayer.Classes;
using MELSALIO.MediaPlayer.Classes.Delegates;
using MELSALIO.MediaPlayer.Controls;
using MELSALIO.MediaPlayer.Forms.Compacts;
using Players = MELSALIO.Controls.MediaPlayer.Players;

namespace MELSALIO.MediaPlayer.Forms {
/// <summary>
/// Implements ILocalizeWindow so the shared localizer can refresh its texts through OnLocalize.
/// </summary>
public sealed class FormMain : Form, ILocalizeWindow
{
	#region Variables
	
	
	private IContainer components;
	private MELSALIO.Controls.Strips.MenuStripCustom menuStrip1;
	private ToolStripMenuItem mediaMenu;
	private ToolStripMenuItem exitToolStripMenuItem;
	private ToolStripMenuItem toolsMenu;
	private ToolStripMenuItem optionsMenuItem;
	private ToolStripMenuItem helpMenu;
	private ToolStripMenuItem aboutMenuItem;
	private ToolStripSeparator toolStripSeparator3;
	private ToolStripMenuItem playMenu;
	private ToolStripMenuItem playMenuItem;
	private ToolStripMenuItem stopMenuItem;
	private ToolStripSeparator toolStripSeparator5;
	private ToolStripMenuItem previousMenuItem;
	private ToolStripMenuItem nextMenuItem;
	private ToolStripMenuItem repeatMenuItem;
	private ToolStripMenuItem shuffleMenuItem;
	private ToolStripMenuItem openFileMenuItem;
	private ToolStripMenuItem openFolderMenuItem;
	private NotifyIcon notifyIcon1;
	private ToolStripMenuItem pauseMenuItem;
	private MELSALIO.Controls.Strips.ContextMenuStripCustom notifyContextMenuStrip;
	private ToolStripMenuItem showHideAppMenuItem;
	private ToolStripMenuItem notifyMenuItemPrev;
	private ToolStripMenuItem notifyMenuItemPlay;
	private ToolStripMenuItem notifyMenuItemPause;
	private ToolStripMenuItem notifyMenuItemStop;
	private ToolStripMenuItem notifyMenuItemNext;
	private ToolStripMenuItem notifyMenuItemExit;
	private MELSALIO.Controls.SplitContainer playlistBaseSplit;
	private MELSALIO.Controls.SplitContainer playlistSplitMain;
	private MELSALIO.Controls.Strips.ToolStripCustom playlistToolStrip1;
	private ToolStripSplitButton tsplPlaylistButtonAdd;
	private ToolStripMenuItem tstrPlaylistButtonAddFiles;
	private ToolStripMenuItem tstrPlaylistButtonAddFolders;
	private ToolStripButton tstrPlaylistButtonRefresh;
	private ToolStripSeparator tstrPlaylistSeparatorButtonLeft;
	private ToolStripLabel tstrPlaylistLabelSearch;
	private MELSALIO.Controls.Strips.ToolStripCustom fileListToolStrip;
	private MELSALIO.Controls.Strips.ToolStripCustom playlistToolStripPosition;
	private MELSALIO.MediaPlayer.Views.ViewLibrary fileListPanel;
	private ToolStripButton tstrPlaylistButtonPrevious;
	private ToolStripButton tstrPlaylistButtonPlay;
	private ToolStripButton tstrPlaylistButtonPause;
	private ToolStripButton tstrPlaylistButtonStop;
	private ToolStripButton tstrPlaylistButtonNext;
	private ToolStripSeparator tstrPlaylistSeparatorControls;
	private ToolStripSeparator tstrPlaylistSeparatorPosition;
	private ToolStripLabel tstrPlaylistLabelPosition;
	private MELSALIO.Controls.Strips.Controls.ToolStripSeek tstrPlaylistTrackPosition;
	private ToolStripSeparator tstrPlaylistSeparatorVolume;
	private ToolStripLabel tstrPlaylistLabelVolume;
	private MELSALIO.Controls.Strips.Controls.ToolStripVolume tstrPlaylistTrackVolume;
	private ToolStripButton tstrPlaylistButtonRepeat;
	private ToolStripButton tstrPlaylistButtonShuffle;
	private ToolStripButton tstrPlaylistButtonFullMode;
	private MELSALIO.MediaPlayer.Views.ViewPlaylist playlistView;
	private MELSALIO.MediaPlayer.Views.ViewPlayer playerView;
	private ToolStripSeparator tstrPlaylistSeparatorButtonRight;
	private ToolStripButton fileListButtonFolder;
	private ToolStripButton tstrPlaylistButtonMiniMode;
	private ToolStripSeparator toolStripSeparator2;
	private ToolStripSeparator toolStripSeparator7;
	private ToolStripSeparator toolStripSeparator1;
	private ToolStripMenuItem notifyMenuItemOpenFiles;
	private ToolStripSplitButton tsplPlaylistButtonAdd1;
	private ToolStripMenuItem tstrPlaylistMenuFiles1;
	private ToolStripMenuItem tstrPlaylistMenuFolders1;
	private SearchComboBox tstrPlaylistComboSearch;
	private ToolStripMenuItem viewMenu;
	private ToolStripMenuItem miniModeMenuItem;
	private ToolStripMenuItem fullModeMenuItem;
	private ToolStripSeparator toolStripSeparator4;
	private ToolStripMenuItem showFileListMenuItem;
	private ToolStripMenuItem showPlaylistMenuItem;
	private ToolStripDropDownButton tstrPlaylistDropSearch;
	private ToolStripSplitButton tsplPlaylistButtonOpen;
	private ToolStripMenuItem tstrPlaylistMenuOpenFiles;
	private ToolStripMenuItem tstrPlaylistMenuOpenFolder;
	private ToolStripMenuItem notifyMenuItemOpenFolder;
	private ToolStripMenuItem externalToolMenuItem;
	private ToolStripSeparator toolStripSeparator6;
	/// <summary>
	/// Holds the mini-mode popup only while it is shown; showHideAppMenuItem_ItemClick tests it for
	/// null to ignore tray show/hide requests meanwhile.
	/// </summary>
	private FormCompactSmall remotePopup;
	/// <summary>
	/// DateTime ticks of the last time the form lost focus; the tray click handler compares against
	/// it to tell how recently the window was active.
	/// </summary>
	private long restoreTicks;
	/// <summary>
	/// True for the whole constructor. OnSizeChanged and SaveControlSizePos return early while it
	/// is set, so the bounds applied during setup are not written back to Options.Main or used to
	/// hide the window.
	/// </summary>
	private bool formInit = true;
	private OpenFileDialog openFileDialog1 = new OpenFileDialog();
	private SaveFileDialog saveFileDialog1 = new SaveFileDialog();
	private FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
	/// <summary>
	/// Recent library filter strings, created with a capacity of 20. They are loaded from
	/// Options.Main.LibraryFilters split on '|' and saved joined with the same character.
	/// </summary>
	private RecentHistory SearchStrings = new RecentHistory(20);
	/// <summary>
	/// Every process started by LaunchExternalTool, kept so Terminate can ask each one to close
	/// when the form closes.
	/// </summary>
	private List<Process> externalToolProcesses = new List<Process>();
	/// <summary>
	/// Stays empty when no tool is found, in which case InitializeExternalTool removes the menu
	/// entry.
	/// </summary>
	private string externalToolPath = string.Empty;
	#endregion


	/// <summary>
	/// The order of the steps matters. AttachEvents must run before SetControlSizePos, because
	/// AttachEvents hides the Add1 and Open buttons and checks both view menu items, and
	/// SetControlSizePos then overwrites those states from the saved options. Reversing the two
	/// calls would undo the restored layout.
	/// </summary>
	public FormMain()
	{
		InitializeComponent();
		
		InitializeControls();
		
		InitializeExternalTool();
		
		// The dialogs are set up once and reused for every open and save, so their filters stay
		// the same throughout. OnLocalize later replaces only their titles.
		openFileDialog1.Title = ResourceStrings.Get(668173986);
		openFileDialog1.Multiselect = true;
		openFileDialog1.RestoreDirectory = false;
		openFileDialog1.Filter = ResourceStrings.Get(668174002);
		saveFileDialog1.Title = ResourceStrings.Get(668173513);
		saveFileDialog1.Filter = ResourceStrings.Get(668173533);
		
		AttachEvents();
		
		SetControlSizePos();
		
		// The form is registered before the localization pass so that the pass can include this
		// window.
		Localizer.Main.Windows.Add(this);
		
		Localizer.Main.LocalizeWindows();
		
		// From here on, every size or location change is recorded in Options.Main.
		formInit = false;
	}
	
	/// <summary>
	/// Disposes the designer container, which owns the tray icon, before the base form is torn
	/// down.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates every control, lays out the menus, toolbars and split panes with layout suspended,
	/// and takes names and texts from ResourceStrings. Of the handlers, only the tray icon's mouse
	/// handlers are hooked up here; all the others are attached in AttachEvents.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMain));
		this.menuStrip1 = new MELSALIO.Controls.Strips.MenuStripCustom();
		this.mediaMenu = new ToolStripMenuItem();
		this.openFileMenuItem = new ToolStripMenuItem();
		this.openFolderMenuItem = new ToolStripMenuItem();
		this.toolStripSeparator3 = new ToolStripSeparator();
		this.exitToolStripMenuItem = new ToolStripMenuItem();
		this.viewMenu = new ToolStripMenuItem();
		this.miniModeMenuItem = new ToolStripMenuItem();
		this.fullModeMenuItem = new ToolStripMenuItem();
		this.toolStripSeparator4 = new ToolStripSeparator();
		this.showFileListMenuItem = new ToolStripMenuItem();
		this.showPlaylistMenuItem = new ToolStripMenuItem();
		this.playMenu = new ToolStripMenuItem();
		this.previousMenuItem = new ToolStripMenuItem();
		this.playMenuItem = new ToolStripMenuItem();
		this.pauseMenuItem = new ToolStripMenuItem();
		this.stopMenuItem = new ToolStripMenuItem();
		this.nextMenuItem = new ToolStripMenuItem();
		this.toolStripSeparator5 = new ToolStripSeparator();
		this.repeatMenuItem = new ToolStripMenuItem();
		this.shuffleMenuItem = new ToolStripMenuItem();
		this.toolsMenu = new ToolStripMenuItem();
		this.externalToolMenuItem = new ToolStripMenuItem();
		this.toolStripSeparator6 = new ToolStripSeparator();
		this.optionsMenuItem = new ToolStripMenuItem();
		this.helpMenu = new ToolStripMenuItem();
		this.aboutMenuItem = new ToolStripMenuItem();
		this.notifyIcon1 = new NotifyIcon(this.components);
		this.notifyContextMenuStrip = new MELSALIO.Controls.Strips.ContextMenuStripCustom();
		this.showHideAppMenuItem = new ToolStripMenuItem();
		this.toolStripSeparator1 = new ToolStripSeparator();
		this.notifyMenuItemOpenFiles = new ToolStripMenuItem();
		this.notifyMenuItemOpenFolder = new ToolStripMenuItem();
		this.toolStripSeparator2 = new ToolStripSeparator();
		this.notifyMenuItemPrev = new ToolStripMenuItem();
		this.notifyMenuItemPlay = new ToolStripMenuItem();
		this.notifyMenuItemPause = new ToolStripMenuItem();
		this.notifyMenuItemStop = new ToolStripMenuItem();
		this.notifyMenuItemNext = new ToolStripMenuItem();
		this.toolStripSeparator7 = new ToolStripSeparator();
		this.notifyMenuItemExit = new ToolStripMenuItem();
		this.playlistBaseSplit = new MELSALIO.Controls.SplitContainer();
		this.fileListPanel = new MELSALIO.MediaPlayer.Views.ViewLibrary();
		this.fileListToolStrip = new MELSALIO.Controls.Strips.ToolStripCustom();
		this.fileListButtonFolder = new ToolStripButton();
		this.playlistSplitMain = new MELSALIO.Controls.SplitContainer();
		this.playlistView = new MELSALIO.MediaPlayer.Views.ViewPlaylist();
		this.playerView = new MELSALIO.MediaPlayer.Views.ViewPlayer();
		this.playlistToolStrip1 = new MELSALIO.Controls.Strips.ToolStripCustom();
		this.tsplPlaylistButtonAdd = new ToolStripSplitButton();
		this.tstrPlaylistButtonAddFiles = new ToolStripMenuItem();
		this.tstrPlaylistButtonAddFolders = new ToolStripMenuItem();
		this.tsplPlaylistButtonAdd1 = new ToolStripSplitButton();
		this.tstrPlaylistMenuFiles1 = new ToolStripMenuItem();
		this.tstrPlaylistMenuFolders1 = new ToolStripMenuItem();
		this.tsplPlaylistButtonOpen = new ToolStripSplitButton();
		this.tstrPlaylistMenuOpenFiles = new ToolStripMenuItem();
		this.tstrPlaylistMenuOpenFolder = new ToolStripMenuItem();
		this.tstrPlaylistButtonRefresh = new ToolStripButton();
		this.tstrPlaylistSeparatorButtonLeft = new ToolStripSeparator();
		this.tstrPlaylistLabelSearch = new ToolStripLabel();
		this.tstrPlaylistComboSearch = new SearchComboBox();
		this.tstrPlaylistButtonFullMode = new ToolStripButton();
		this.tstrPlaylistButtonMiniMode = new ToolStripButton();
		this.tstrPlaylistSeparatorButtonRight = new ToolStripSeparator();
		this.tstrPlaylistDropSearch = new ToolStripDropDownButton();
		this.playlistToolStripPosition = new MELSALIO.Controls.Strips.ToolStripCustom();
		this.tstrPlaylistButtonPrevious = new ToolStripButton();
		this.tstrPlaylistButtonPlay = new ToolStripButton();
		this.tstrPlaylistButtonPause = new ToolStripButton();
		this.tstrPlaylistButtonStop = new ToolStripButton();
		this.tstrPlaylistButtonNext = new ToolStripButton();
		this.tstrPlaylistSeparatorControls = new ToolStripSeparator();
		this.tstrPlaylistButtonRepeat = new ToolStripButton();
		this.tstrPlaylistButtonShuffle = new ToolStripButton();
		this.tstrPlaylistSeparatorPosition = new ToolStripSeparator();
		this.tstrPlaylistLabelPosition = new ToolStripLabel();
		this.tstrPlaylistTrackPosition = new MELSALIO.Controls.Strips.Controls.ToolStripSeek();
		this.tstrPlaylistTrackVolume = new MELSALIO.Controls.Strips.Controls.ToolStripVolume();
		this.tstrPlaylistLabelVolume = new ToolStripLabel();
		this.tstrPlaylistSeparatorVolume = new ToolStripSeparator();
		this.menuStrip1.SuspendLayout();
		this.notifyContextMenuStrip.SuspendLayout();
		this.playlistBaseSplit.Panel1.SuspendLayout();
		this.playlistBaseSplit.Panel2.SuspendLayout();
		this.playlistBaseSplit.SuspendLayout();
		this.fileListToolStrip.SuspendLayout();
		this.playlistSplitMain.Panel1.SuspendLayout();
		this.playlistSplitMain.Panel2.SuspendLayout();
		this.playlistSplitMain.SuspendLayout();
		this.playlistToolStrip1.SuspendLayout();
		this.playlistToolStripPosition.SuspendLayout();
		this.SuspendLayout();
		// 
		// menuStrip1
		// 
		this.menuStrip1.Items.AddRange(new ToolStripItem[] {
		this.mediaMenu,
		this.viewMenu,
		this.playMenu,
		this.toolsMenu,
		this.helpMenu});
		this.menuStrip1.Location = new Point(0, 0);
		this.menuStrip1.Name = ResourceStrings.Get(668179134);
		this.menuStrip1.Padding = new Padding(6, 1, 0, 3);
		this.menuStrip1.Size = new Size(632, 24);
		this.menuStrip1.TabIndex = 0;
		// 
		// mediaMenu
		// 
		this.mediaMenu.DropDownItems.AddRange(new ToolStripItem[] {
		this.openFileMenuItem,
		this.openFolderMenuItem,
		this.toolStripSeparator3,
		this.exitToolStripMenuItem});
		this.mediaMenu.Name = ResourceStrings.Get(668179151);
		this.mediaMenu.Size = new Size(35, 20);
		this.mediaMenu.Text = ResourceStrings.Get(668179164);
		// 
		// openFileMenuItem
		// 
		this.openFileMenuItem.Image = global::MELSALIO.MediaPlayer.Properties.Resources.OpenFile16;
		this.openFileMenuItem.Name = ResourceStrings.Get(668179177);
		this.openFileMenuItem.Size = new Size(143, 22);
		this.openFileMenuItem.Text = ResourceStrings.Get(668177213);
		// 
		// openFolderMenuItem
		// 
		this.openFolderMenuItem.Image = global::MELSALIO.MediaPlayer.Properties.Resources.OpenFolder16;
		this.openFolderMenuItem.Name = ResourceStrings.Get(668179185);
		this.openFolderMenuItem.Size = new Size(143, 22);
		this.openFolderMenuItem.Text = ResourceStrings.Get(668177279);
		// 
		// toolStripSeparator3
		// 
		this.toolStripSeparator3.Name = ResourceStrings.Get(668178968);
		this.toolStripSeparator3.Size = new Size(140, 6);
		// 
		// exitToolStripMenuItem
		// 
		this.exitToolStripMenuItem.Name = ResourceStrings.Get(668178989);
		this.exitToolStripMenuItem.Size = new Size(143, 22);
		this.exitToolStripMenuItem.Text = ResourceStrings.Get(668179006);
		// 
		// viewMenu
		// 
		this.viewMenu.DropDownItems.AddRange(new ToolStripItem[] {
		this.miniModeMenuItem,
		this.fullModeMenuItem,
		this.toolStripSeparator4,
		this.showFileListMenuItem,
		this.showPlaylistMenuItem});
		this.viewMenu.Name = ResourceStrings.Get(668179019);
		this.viewMenu.Size = new Size(41, 20);
		this.viewMenu.Text = ResourceStrings.Get(668179032);
		// 
		// miniModeMenuItem
		// 
		this.miniModeMenuItem.Image = global::MELSALIO.MediaPlayer.Properties.Resources.CompactMode16;
		this.miniModeMenuItem.Name = ResourceStrings.Get(668179029);
		this.miniModeMenuItem.Size = new Size(176, 22);
		this.miniModeMenuItem.Text = ResourceStrings.Get(668176862);
		// 
		// fullModeMenuItem
		// 
		this.fullModeMenuItem.Image = global::MELSALIO.MediaPlayer.Properties.Resources.Fullscreen16;
		this.fullModeMenuItem.Name = ResourceStrings.Get(668179067);
		this.fullModeMenuItem.Size = new Size(176, 22);
		this.fullModeMenuItem.Text = ResourceStrings.Get(668176725);
		// 
		// toolStripSeparator4
		// 
		this.toolStripSeparator4.Name = ResourceStrings.Get(668178818);
		this.toolStripSeparator4.Size = new Size(173, 6);
		// 
		// showFileListMenuItem
		// 
		this.showFileListMenuItem.Checked = true;
		this.showFileListMenuItem.CheckOnClick = true;
		this.showFileListMenuItem.CheckState = CheckState.Checked;
		this.showFileListMenuItem.Name = ResourceStrings.Get(668178839);
		this.showFileListMenuItem.Size = new Size(176, 22);
		this.showFileListMenuItem.Text = ResourceStrings.Get(668178877);
		// 
		// showPlaylistMenuItem
		// 
		this.showPlaylistMenuItem.Checked = true;
		this.showPlaylistMenuItem.CheckOnClick = true;
		this.showPlaylistMenuItem.CheckState = CheckState.Checked;
		this.showPlaylistMenuItem.Name = ResourceStrings.Get(668178884);
		this.showPlaylistMenuItem.Size = new Size(176, 22);
		this.showPlaylistMenuItem.Text = ResourceStrings.Get(668178925);
		// 
		// playMenu
		// 
		this.playMenu.DropDownItems.AddRange(new ToolStripItem[] {
		this.previousMenuItem,
		this.playMenuItem,
		this.pauseMenuItem,
		this.stopMenuItem,
		this.nextMenuItem,
		this.toolStripSeparator5,
		this.repeatMenuItem,
		this.shuffleMenuItem});
		this.playMenu.Name = ResourceStrings.Get(668178697);
		this.playMenu.Size = new Size(39, 20);
		this.playMenu.Text = ResourceStrings.Get(668176932);
		// 
		// previousMenuItem
		// 
		this.previousMenuItem.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerPrev;
		this.previousMenuItem.Name = ResourceStrings.Get(668178694);
		this.previousMenuItem.Size = new Size(115, 22);
		this.previousMenuItem.Text = ResourceStrings.Get(668177074);
		// 
		// playMenuItem
		// 
		this.playMenuItem.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerPlay;
		this.playMenuItem.Name = ResourceStrings.Get(668178735);
		this.playMenuItem.Size = new Size(115, 22);
		this.playMenuItem.Text = ResourceStrings.Get(668176932);
		// 
		// pauseMenuItem
		// 
		this.pauseMenuItem.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerPause;
		this.pauseMenuItem.Name = ResourceStrings.Get(668178736);
		this.pauseMenuItem.Size = new Size(115, 22);
		this.pauseMenuItem.Text = ResourceStrings.Get(668177004);
		// 
		// stopMenuItem
		// 
		this.stopMenuItem.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerStop;
		this.stopMenuItem.Name = ResourceStrings.Get(668178756);
		this.stopMenuItem.Size = new Size(115, 22);
		this.stopMenuItem.Text = ResourceStrings.Get(668176788);
		// 
		// nextMenuItem
		// 
		this.nextMenuItem.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerNext;
		this.nextMenuItem.Name = ResourceStrings.Get(668178793);
		this.nextMenuItem.Size = new Size(115, 22);
		this.nextMenuItem.Text = ResourceStrings.Get(668177151);
		// 
		// toolStripSeparator5
		// 
		this.toolStripSeparator5.Name = ResourceStrings.Get(668178810);
		this.toolStripSeparator5.Size = new Size(112, 6);
		// 
		// repeatMenuItem
		// 
		this.repeatMenuItem.Checked = true;
		this.repeatMenuItem.CheckOnClick = true;
		this.repeatMenuItem.CheckState = CheckState.Checked;
		this.repeatMenuItem.Name = ResourceStrings.Get(668178565);
		this.repeatMenuItem.Size = new Size(115, 22);
		this.repeatMenuItem.Text = ResourceStrings.Get(668178582);
		// 
		// shuffleMenuItem
		// 
		this.shuffleMenuItem.CheckOnClick = true;
		this.shuffleMenuItem.Name = ResourceStrings.Get(668178595);
		this.shuffleMenuItem.Size = new Size(115, 22);
		this.shuffleMenuItem.Text = ResourceStrings.Get(668178633);
		// 
		// toolsMenu
		// 
		this.toolsMenu.DropDownItems.AddRange(new ToolStripItem[] {
		this.externalToolMenuItem,
		this.toolStripSeparator6,
		this.optionsMenuItem});
		this.toolsMenu.Name = ResourceStrings.Get(668178631);
		this.toolsMenu.Size = new Size(44, 20);
		this.toolsMenu.Text = ResourceStrings.Get(668178647);
		// 
		// externalToolMenuItem
		// 
		this.externalToolMenuItem.Image = global::MELSALIO.MediaPlayer.Properties.Resources.Codecs16;
		this.externalToolMenuItem.Name = ResourceStrings.Get(668178659);
		this.externalToolMenuItem.Size = new Size(123, 22);
		this.externalToolMenuItem.Text = ResourceStrings.Get(668178441);
		// 
		// toolStripSeparator6
		// 
		this.toolStripSeparator6.Name = ResourceStrings.Get(668178457);
		this.toolStripSeparator6.Size = new Size(120, 6);
		// 
		// optionsMenuItem
		// 
		this.optionsMenuItem.Image = global::MELSALIO.MediaPlayer.Properties.Resources.Options16;
		this.optionsMenuItem.Name = ResourceStrings.Get(668178477);
		this.optionsMenuItem.Size = new Size(123, 22);
		this.optionsMenuItem.Text = ResourceStrings.Get(668178482);
		// 
		// helpMenu
		// 
		this.helpMenu.DropDownItems.AddRange(new ToolStripItem[] {
		this.aboutMenuItem});
		this.helpMenu.Name = ResourceStrings.Get(668178501);
		this.helpMenu.Size = new Size(40, 20);
		this.helpMenu.Text = ResourceStrings.Get(668178514);
		// 
		// aboutMenuItem
		// 
		this.aboutMenuItem.Image = global::MELSALIO.MediaPlayer.Properties.Resources.Info16;
		this.aboutMenuItem.Name = ResourceStrings.Get(668178543);
		this.aboutMenuItem.Size = new Size(115, 22);
		this.aboutMenuItem.Text = ResourceStrings.Get(668178547);
		// 
		// notifyIcon1
		// 
		this.notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
		this.notifyIcon1.BalloonTipText = ResourceStrings.Get(668180352);
		this.notifyIcon1.BalloonTipTitle = ResourceStrings.Get(668176586);
		this.notifyIcon1.Text = ResourceStrings.Get(668176586);
		this.notifyIcon1.MouseClick += new MouseEventHandler(notifyIcon1_NotifyMouseClick);
		this.notifyIcon1.MouseDoubleClick += new MouseEventHandler(notifyIcon1_NotifyMouseDoubleClick);
		// 
		// notifyContextMenuStrip
		// 
		this.notifyContextMenuStrip.Items.AddRange(new ToolStripItem[] {
		this.showHideAppMenuItem,
		this.toolStripSeparator1,
		this.notifyMenuItemOpenFiles,
		this.notifyMenuItemOpenFolder,
		this.toolStripSeparator2,
		this.notifyMenuItemPrev,
		this.notifyMenuItemPlay,
		this.notifyMenuItemPause,
		this.notifyMenuItemStop,
		this.notifyMenuItemNext,
		this.toolStripSeparator7,
		this.notifyMenuItemExit});
		this.notifyContextMenuStrip.Name = ResourceStrings.Get(668180413);
		this.notifyContextMenuStrip.Size = new Size(136, 220);
		// 
		// showHideAppMenuItem
		// 
		this.showHideAppMenuItem.Font = new Font(ResourceStrings.Get(668178156), 8.25F, FontStyle.Bold);
		this.showHideAppMenuItem.Name = ResourceStrings.Get(668180418);
		this.showHideAppMenuItem.Size = new Size(135, 22);
		this.showHideAppMenuItem.Text = ResourceStrings.Get(668180459);
		// 
		// toolStripSeparator1
		// 
		this.toolStripSeparator1.Name = ResourceStrings.Get(668180475);
		this.toolStripSeparator1.Size = new Size(132, 6);
		// 
		// notifyMenuItemOpenFiles
		// 
		this.notifyMenuItemOpenFiles.Image = global::MELSALIO.MediaPlayer.Properties.Resources.OpenFile16;
		this.notifyMenuItemOpenFiles.Name = ResourceStrings.Get(668180226);
		this.notifyMenuItemOpenFiles.Size = new Size(135, 22);
		this.notifyMenuItemOpenFiles.Text = ResourceStrings.Get(668177213);
		// 
		// notifyMenuItemOpenFolder
		// 
		this.notifyMenuItemOpenFolder.Image = global::MELSALIO.MediaPlayer.Properties.Resources.OpenFolder16;
		this.notifyMenuItemOpenFolder.Name = ResourceStrings.Get(668180266);
		this.notifyMenuItemOpenFolder.Size = new Size(135, 22);
		this.notifyMenuItemOpenFolder.Text = ResourceStrings.Get(668177213);
		// 
		// toolStripSeparator2
		// 
		this.toolStripSeparator2.Name = ResourceStrings.Get(668180277);
		this.toolStripSeparator2.Size = new Size(132, 6);
		// 
		// notifyMenuItemPrev
		// 
		this.notifyMenuItemPrev.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerPrev;
		this.notifyMenuItemPrev.Name = ResourceStrings.Get(668180316);
		this.notifyMenuItemPrev.Size = new Size(135, 22);
		this.notifyMenuItemPrev.Text = ResourceStrings.Get(668177074);
		// 
		// notifyMenuItemPlay
		// 
		this.notifyMenuItemPlay.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerPlay;
		this.notifyMenuItemPlay.Name = ResourceStrings.Get(668180345);
		this.notifyMenuItemPlay.Size = new Size(135, 22);
		this.notifyMenuItemPlay.Text = ResourceStrings.Get(668176932);
		// 
		// notifyMenuItemPause
		// 
		this.notifyMenuItemPause.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerPause;
		this.notifyMenuItemPause.Name = ResourceStrings.Get(668180110);
		this.notifyMenuItemPause.Size = new Size(135, 22);
		this.notifyMenuItemPause.Text = ResourceStrings.Get(668177004);
		// 
		// notifyMenuItemStop
		// 
		this.notifyMenuItemStop.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerStop;
		this.notifyMenuItemStop.Name = ResourceStrings.Get(668180118);
		this.notifyMenuItemStop.Size = new Size(135, 22);
		this.notifyMenuItemStop.Text = ResourceStrings.Get(668176788);
		// 
		// notifyMenuItemNext
		// 
		this.notifyMenuItemNext.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerNext;
		this.notifyMenuItemNext.Name = ResourceStrings.Get(668180159);
		this.notifyMenuItemNext.Size = new Size(135, 22);
		this.notifyMenuItemNext.Text = ResourceStrings.Get(668177151);
		// 
		// toolStripSeparator7
		// 
		this.toolStripSeparator7.Name = ResourceStrings.Get(668180164);
		this.toolStripSeparator7.Size = new Size(132, 6);
		// 
		// notifyMenuItemExit
		// 
		this.notifyMenuItemExit.Name = ResourceStrings.Get(668180207);
		this.notifyMenuItemExit.Size = new Size(135, 22);
		this.notifyMenuItemExit.Text = ResourceStrings.Get(668179006);
		// 
		// playlistBaseSplit
		// 
		this.playlistBaseSplit.Dock = DockStyle.Fill;
		this.playlistBaseSplit.Location = new Point(0, 51);
		this.playlistBaseSplit.Name = ResourceStrings.Get(668180208);
		this.playlistBaseSplit.Orientation = Orientation.Horizontal;
		// 
		// playlistBaseSplit.Panel1
		// 
		this.playlistBaseSplit.Panel1.Controls.Add(this.fileListPanel);
		this.playlistBaseSplit.Panel1.Controls.Add(this.fileListToolStrip);
		// 
		// playlistBaseSplit.Panel2
		// 
		this.playlistBaseSplit.Panel2.Controls.Add(this.playlistSplitMain);
		this.playlistBaseSplit.Size = new Size(632, 376);
		this.playlistBaseSplit.SplitterDistance = 186;
		this.playlistBaseSplit.TabIndex = 1;
		this.playlistBaseSplit.TabStop = false;
		// 
		// fileListPanel
		// 
		this.fileListPanel.AllowDrop = true;
		this.fileListPanel.Dock = DockStyle.Fill;
		this.fileListPanel.Location = new Point(0, 0);
		this.fileListPanel.Name = ResourceStrings.Get(668179974);
		this.fileListPanel.Padding = new Padding(0, 1, 0, 1);
		this.fileListPanel.Size = new Size(632, 160);
		this.fileListPanel.TabIndex = 0;
		// 
		// fileListToolStrip
		// 
		this.fileListToolStrip.AutoSize = false;
		this.fileListToolStrip.Dock = DockStyle.Bottom;
		this.fileListToolStrip.GripStyle = ToolStripGripStyle.Hidden;
		this.fileListToolStrip.Items.AddRange(new ToolStripItem[] {
		this.fileListButtonFolder});
		this.fileListToolStrip.Location = new Point(0, 160);
		this.fileListToolStrip.Name = ResourceStrings.Get(668180011);
		this.fileListToolStrip.Padding = new Padding(1, 0, 0, 0);
		this.fileListToolStrip.Size = new Size(632, 26);
		this.fileListToolStrip.TabIndex = 1;
		// 
		// fileListButtonFolder
		// 
		this.fileListButtonFolder.Image = global::MELSALIO.MediaPlayer.Properties.Resources.OpenFolder16;
		this.fileListButtonFolder.Name = ResourceStrings.Get(668180019);
		this.fileListButtonFolder.Size = new Size(231, 23);
		this.fileListButtonFolder.Text = ResourceStrings.Get(668180050);
		// 
		// playlistSplitMain
		// 
		this.playlistSplitMain.Dock = DockStyle.Fill;
		this.playlistSplitMain.Location = new Point(0, 0);
		this.playlistSplitMain.Name = ResourceStrings.Get(668179847);
		// 
		// playlistSplitMain.Panel1
		// 
		this.playlistSplitMain.Panel1.Controls.Add(this.playlistView);
		// 
		// playlistSplitMain.Panel2
		// 
		this.playlistSplitMain.Panel2.Controls.Add(this.playerView);
		this.playlistSplitMain.Size = new Size(632, 186);
		this.playlistSplitMain.SplitterDistance = 313;
		this.playlistSplitMain.TabIndex = 0;
		this.playlistSplitMain.TabStop = false;
		// 
		// playlistView
		// 
		this.playlistView.AllowDrop = true;
		this.playlistView.Dock = DockStyle.Fill;
		this.playlistView.Location = new Point(0, 0);
		this.playlistView.Name = ResourceStrings.Get(668179885);
		this.playlistView.Padding = new Padding(0, 1, 0, 1);
		this.playlistView.Size = new Size(313, 186);
		this.playlistView.TabIndex = 0;
		// 
		// playerView
		// 
		this.playerView.AllowDrop = true;
		this.playerView.Dock = DockStyle.Fill;
		this.playerView.Location = new Point(0, 0);
		this.playerView.Name = ResourceStrings.Get(668179889);
		this.playerView.Size = new Size(315, 186);
		this.playerView.TabIndex = 0;
		// 
		// playlistToolStrip1
		// 
		this.playlistToolStrip1.AutoSize = false;
		this.playlistToolStrip1.GripStyle = ToolStripGripStyle.Hidden;
		this.playlistToolStrip1.Items.AddRange(new ToolStripItem[] {
		this.tsplPlaylistButtonAdd,
		this.tsplPlaylistButtonAdd1,
		this.tsplPlaylistButtonOpen,
		this.tstrPlaylistButtonRefresh,
		this.tstrPlaylistSeparatorButtonLeft,
		this.tstrPlaylistLabelSearch,
		this.tstrPlaylistComboSearch,
		this.tstrPlaylistButtonFullMode,
		this.tstrPlaylistButtonMiniMode,
		this.tstrPlaylistSeparatorButtonRight,
		this.tstrPlaylistDropSearch});
		this.playlistToolStrip1.Location = new Point(0, 24);
		this.playlistToolStrip1.Name = ResourceStrings.Get(668179907);
		this.playlistToolStrip1.Padding = new Padding(1, 0, 0, 0);
		this.playlistToolStrip1.Size = new Size(632, 27);
		this.playlistToolStrip1.TabIndex = 1;
		// 
		// tsplPlaylistButtonAdd
		// 
		this.tsplPlaylistButtonAdd.DropDownItems.AddRange(new ToolStripItem[] {
		this.tstrPlaylistButtonAddFiles,
		this.tstrPlaylistButtonAddFolders});
		this.tsplPlaylistButtonAdd.Image = global::MELSALIO.MediaPlayer.Properties.Resources.Add16;
		this.tsplPlaylistButtonAdd.Name = ResourceStrings.Get(668179944);
		this.tsplPlaylistButtonAdd.Size = new Size(109, 24);
		this.tsplPlaylistButtonAdd.Text = ResourceStrings.Get(668179967);
		this.tsplPlaylistButtonAdd.ToolTipText = ResourceStrings.Get(668179714);
		// 
		// tstrPlaylistButtonAddFiles
		// 
		this.tstrPlaylistButtonAddFiles.Image = global::MELSALIO.MediaPlayer.Properties.Resources.AddFile16;
		this.tstrPlaylistButtonAddFiles.Name = ResourceStrings.Get(668179749);
		this.tstrPlaylistButtonAddFiles.Size = new Size(185, 22);
		this.tstrPlaylistButtonAddFiles.Text = ResourceStrings.Get(668179791);
		// 
		// tstrPlaylistButtonAddFolders
		// 
		this.tstrPlaylistButtonAddFolders.Image = global::MELSALIO.MediaPlayer.Properties.Resources.AddFolder16;
		this.tstrPlaylistButtonAddFolders.Name = ResourceStrings.Get(668179821);
		this.tstrPlaylistButtonAddFolders.Size = new Size(185, 22);
		this.tstrPlaylistButtonAddFolders.Text = ResourceStrings.Get(668179830);
		// 
		// tsplPlaylistButtonAdd1
		// 
		this.tsplPlaylistButtonAdd1.DropDownItems.AddRange(new ToolStripItem[] {
		this.tstrPlaylistMenuFiles1,
		this.tstrPlaylistMenuFolders1});
		this.tsplPlaylistButtonAdd1.Image = global::MELSALIO.MediaPlayer.Properties.Resources.Add16;
		this.tsplPlaylistButtonAdd1.Name = ResourceStrings.Get(668179607);
		this.tsplPlaylistButtonAdd1.Size = new Size(109, 24);
		this.tsplPlaylistButtonAdd1.Text = ResourceStrings.Get(668179645);
		this.tsplPlaylistButtonAdd1.ToolTipText = ResourceStrings.Get(668179651);
		// 
		// tstrPlaylistMenuFiles1
		// 
		this.tstrPlaylistMenuFiles1.Image = global::MELSALIO.MediaPlayer.Properties.Resources.AddFile16;
		this.tstrPlaylistMenuFiles1.Name = ResourceStrings.Get(668179687);
		this.tstrPlaylistMenuFiles1.Size = new Size(185, 22);
		this.tstrPlaylistMenuFiles1.Text = ResourceStrings.Get(668179456);
		// 
		// tstrPlaylistMenuFolders1
		// 
		this.tstrPlaylistMenuFolders1.Image = global::MELSALIO.MediaPlayer.Properties.Resources.AddFolder16;
		this.tstrPlaylistMenuFolders1.Name = ResourceStrings.Get(668179489);
		this.tstrPlaylistMenuFolders1.Size = new Size(185, 22);
		this.tstrPlaylistMenuFolders1.Text = ResourceStrings.Get(668179533);
		// 
		// tsplPlaylistButtonOpen
		// 
		this.tsplPlaylistButtonOpen.DropDownItems.AddRange(new ToolStripItem[] {
		this.tstrPlaylistMenuOpenFiles,
		this.tstrPlaylistMenuOpenFolder});
		this.tsplPlaylistButtonOpen.Image = global::MELSALIO.MediaPlayer.Properties.Resources.Open;
		this.tsplPlaylistButtonOpen.Name = ResourceStrings.Get(668179565);
		this.tsplPlaylistButtonOpen.Size = new Size(65, 24);
		this.tsplPlaylistButtonOpen.Text = ResourceStrings.Get(668179568);
		this.tsplPlaylistButtonOpen.ToolTipText = ResourceStrings.Get(668173197);
		// 
		// tstrPlaylistMenuOpenFiles
		// 
		this.tstrPlaylistMenuOpenFiles.Image = global::MELSALIO.MediaPlayer.Properties.Resources.OpenFile16;
		this.tstrPlaylistMenuOpenFiles.Name = ResourceStrings.Get(668173228);
		this.tstrPlaylistMenuOpenFiles.Size = new Size(143, 22);
		this.tstrPlaylistMenuOpenFiles.Text = ResourceStrings.Get(668177213);
		// 
		// tstrPlaylistMenuOpenFolder
		// 
		this.tstrPlaylistMenuOpenFolder.Image = global::MELSALIO.MediaPlayer.Properties.Resources.OpenFolder16;
		this.tstrPlaylistMenuOpenFolder.Name = ResourceStrings.Get(668173238);
		this.tstrPlaylistMenuOpenFolder.Size = new Size(143, 22);
		this.tstrPlaylistMenuOpenFolder.Text = ResourceStrings.Get(668177279);
		// 
		// tstrPlaylistButtonRefresh
		// 
		this.tstrPlaylistButtonRefresh.Image = global::MELSALIO.MediaPlayer.Properties.Resources.Refresh16;
		this.tstrPlaylistButtonRefresh.Name = ResourceStrings.Get(668173267);
		this.tstrPlaylistButtonRefresh.Size = new Size(23, 24);
		this.tstrPlaylistButtonRefresh.ToolTipText = ResourceStrings.Get(668173307);
		// 
		// tstrPlaylistSeparatorButtonLeft
		// 
		this.tstrPlaylistSeparatorButtonLeft.Name = ResourceStrings.Get(668173096);
		this.tstrPlaylistSeparatorButtonLeft.Size = new Size(6, 27);
		// 
		// tstrPlaylistLabelSearch
		// 
		this.tstrPlaylistLabelSearch.Name = ResourceStrings.Get(668173106);
		this.tstrPlaylistLabelSearch.Size = new Size(31, 24);
		this.tstrPlaylistLabelSearch.Text = ResourceStrings.Get(668173137);
		// 
		// tstrPlaylistComboSearch
		// 
		this.tstrPlaylistComboSearch.SetItems((List<string>)resources.GetObject(ResourceStrings.Get(668173164)));
		this.tstrPlaylistComboSearch.AutoSize = false;
		this.tstrPlaylistComboSearch.BorderStyle = BorderStyle.None;
		this.tstrPlaylistComboSearch.Font = new Font(ResourceStrings.Get(668178156), 8.25F, FontStyle.Bold);
		this.tstrPlaylistComboSearch.Margin = new Padding(4, 0, 1, 0);
		this.tstrPlaylistComboSearch.Name = ResourceStrings.Get(668172932);
		this.tstrPlaylistComboSearch.Padding = new Padding(2);
		this.tstrPlaylistComboSearch.Size = new Size(64, 27);
		// 
		// tstrPlaylistButtonFullMode
		// 
		this.tstrPlaylistButtonFullMode.Alignment = ToolStripItemAlignment.Right;
		this.tstrPlaylistButtonFullMode.Image = global::MELSALIO.MediaPlayer.Properties.Resources.Fullscreen16;
		this.tstrPlaylistButtonFullMode.Name = ResourceStrings.Get(668172961);
		this.tstrPlaylistButtonFullMode.Size = new Size(75, 24);
		this.tstrPlaylistButtonFullMode.Text = ResourceStrings.Get(668173000);
		this.tstrPlaylistButtonFullMode.ToolTipText = ResourceStrings.Get(668173019);
		// 
		// tstrPlaylistButtonMiniMode
		// 
		this.tstrPlaylistButtonMiniMode.Alignment = ToolStripItemAlignment.Right;
		this.tstrPlaylistButtonMiniMode.Image = global::MELSALIO.MediaPlayer.Properties.Resources.CompactMode16;
		this.tstrPlaylistButtonMiniMode.ImageTransparentColor = Color.Magenta;
		this.tstrPlaylistButtonMiniMode.Name = ResourceStrings.Get(668173054);
		this.tstrPlaylistButtonMiniMode.Size = new Size(69, 24);
		this.tstrPlaylistButtonMiniMode.Text = ResourceStrings.Get(668172804);
		this.tstrPlaylistButtonMiniMode.ToolTipText = ResourceStrings.Get(668172818);
		// 
		// tstrPlaylistSeparatorButtonRight
		// 
		this.tstrPlaylistSeparatorButtonRight.Alignment = ToolStripItemAlignment.Right;
		this.tstrPlaylistSeparatorButtonRight.Name = ResourceStrings.Get(668172852);
		this.tstrPlaylistSeparatorButtonRight.Size = new Size(6, 27);
		// 
		// tstrPlaylistDropSearch
		// 
		this.tstrPlaylistDropSearch.DisplayStyle = ToolStripItemDisplayStyle.Text;
		this.tstrPlaylistDropSearch.ImageTransparentColor = Color.Magenta;
		this.tstrPlaylistDropSearch.Name = ResourceStrings.Get(668172894);
		this.tstrPlaylistDropSearch.Size = new Size(13, 24);
		this.tstrPlaylistDropSearch.ToolTipText = ResourceStrings.Get(668172927);
		// 
		// playlistToolStripPosition
		// 
		this.playlistToolStripPosition.AutoSize = false;
		this.playlistToolStripPosition.Dock = DockStyle.Bottom;
		this.playlistToolStripPosition.GripStyle = ToolStripGripStyle.Hidden;
		this.playlistToolStripPosition.Items.AddRange(new ToolStripItem[] {
		this.tstrPlaylistButtonPrevious,
		this.tstrPlaylistButtonPlay,
		this.tstrPlaylistButtonPause,
		this.tstrPlaylistButtonStop,
		this.tstrPlaylistButtonNext,
		this.tstrPlaylistSeparatorControls,
		this.tstrPlaylistButtonRepeat,
		this.tstrPlaylistButtonShuffle,
		this.tstrPlaylistSeparatorPosition,
		this.tstrPlaylistLabelPosition,
		this.tstrPlaylistTrackPosition,
		this.tstrPlaylistTrackVolume,
		this.tstrPlaylistLabelVolume,
		this.tstrPlaylistSeparatorVolume});
		this.playlistToolStripPosition.Location = new Point(0, 427);
		this.playlistToolStripPosition.Name = ResourceStrings.Get(668172696);
		this.playlistToolStripPosition.Padding = new Padding(1, 0, 0, 0);
		this.playlistToolStripPosition.Size = new Size(632, 26);
		this.playlistToolStripPosition.TabIndex = 2;
		// 
		// tstrPlaylistButtonPrevious
		// 
		this.tstrPlaylistButtonPrevious.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerPrev;
		this.tstrPlaylistButtonPrevious.Name = ResourceStrings.Get(668172718);
		this.tstrPlaylistButtonPrevious.Size = new Size(23, 23);
		this.tstrPlaylistButtonPrevious.ToolTipText = ResourceStrings.Get(668172745);
		// 
		// tstrPlaylistButtonPlay
		// 
		this.tstrPlaylistButtonPlay.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerPlay;
		this.tstrPlaylistButtonPlay.Name = ResourceStrings.Get(668172794);
		this.tstrPlaylistButtonPlay.Size = new Size(23, 23);
		this.tstrPlaylistButtonPlay.ToolTipText = ResourceStrings.Get(668172545);
		// 
		// tstrPlaylistButtonPause
		// 
		this.tstrPlaylistButtonPause.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerPause;
		this.tstrPlaylistButtonPause.Name = ResourceStrings.Get(668172567);
		this.tstrPlaylistButtonPause.Size = new Size(23, 23);
		this.tstrPlaylistButtonPause.ToolTipText = ResourceStrings.Get(668172605);
		// 
		// tstrPlaylistButtonStop
		// 
		this.tstrPlaylistButtonStop.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerStop;
		this.tstrPlaylistButtonStop.Name = ResourceStrings.Get(668172608);
		this.tstrPlaylistButtonStop.Size = new Size(23, 23);
		this.tstrPlaylistButtonStop.ToolTipText = ResourceStrings.Get(668172631);
		// 
		// tstrPlaylistButtonNext
		// 
		this.tstrPlaylistButtonNext.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerNext;
		this.tstrPlaylistButtonNext.Name = ResourceStrings.Get(668172667);
		this.tstrPlaylistButtonNext.Size = new Size(23, 23);
		this.tstrPlaylistButtonNext.ToolTipText = ResourceStrings.Get(668172430);
		// 
		// tstrPlaylistSeparatorControls
		// 
		this.tstrPlaylistSeparatorControls.Name = ResourceStrings.Get(668172479);
		this.tstrPlaylistSeparatorControls.Size = new Size(6, 26);
		// 
		// tstrPlaylistButtonRepeat
		// 
		this.tstrPlaylistButtonRepeat.CheckOnClick = true;
		this.tstrPlaylistButtonRepeat.DisplayStyle = ToolStripItemDisplayStyle.Text;
		this.tstrPlaylistButtonRepeat.Image = ((Image)(resources.GetObject(ResourceStrings.Get(668172482))));
		this.tstrPlaylistButtonRepeat.Name = ResourceStrings.Get(668172513);
		this.tstrPlaylistButtonRepeat.Size = new Size(34, 23);
		this.tstrPlaylistButtonRepeat.Text = ResourceStrings.Get(668178582);
		this.tstrPlaylistButtonRepeat.ToolTipText = ResourceStrings.Get(668172534);
		// 
		// tstrPlaylistButtonShuffle
		// 
		this.tstrPlaylistButtonShuffle.CheckOnClick = true;
		this.tstrPlaylistButtonShuffle.DisplayStyle = ToolStripItemDisplayStyle.Text;
		this.tstrPlaylistButtonShuffle.Image = ((Image)(resources.GetObject(ResourceStrings.Get(668172322))));
		this.tstrPlaylistButtonShuffle.Name = ResourceStrings.Get(668172354);
		this.tstrPlaylistButtonShuffle.Size = new Size(45, 23);
		this.tstrPlaylistButtonShuffle.Text = ResourceStrings.Get(668178633);
		this.tstrPlaylistButtonShuffle.ToolTipText = ResourceStrings.Get(668172396);
		// 
		// tstrPlaylistSeparatorPosition
		// 
		this.tstrPlaylistSeparatorPosition.Name = ResourceStrings.Get(668174217);
		this.tstrPlaylistSeparatorPosition.Size = new Size(6, 26);
		// 
		// tstrPlaylistLabelPosition
		// 
		this.tstrPlaylistLabelPosition.Name = ResourceStrings.Get(668174236);
		this.tstrPlaylistLabelPosition.Size = new Size(44, 23);
		this.tstrPlaylistLabelPosition.Text = ResourceStrings.Get(668174266);
		// 
		// tstrPlaylistTrackPosition
		// 
		this.tstrPlaylistTrackPosition.AutoSize = false;
		this.tstrPlaylistTrackPosition.Margin = new Padding(0);
		this.tstrPlaylistTrackPosition.Maximum = 0d;
		this.tstrPlaylistTrackPosition.MediaPlayer = null;
		this.tstrPlaylistTrackPosition.Minimum = 0d;
		this.tstrPlaylistTrackPosition.Name = ResourceStrings.Get(668174283);
		this.tstrPlaylistTrackPosition.Size = new Size(100, 25);
		this.tstrPlaylistTrackPosition.ToolTipText = ResourceStrings.Get(668174312);
		this.tstrPlaylistTrackPosition.Value = 0d;
		// 
		// tstrPlaylistTrackVolume
		// 
		this.tstrPlaylistTrackVolume.Alignment = ToolStripItemAlignment.Right;
		this.tstrPlaylistTrackVolume.AutoSize = false;
		this.tstrPlaylistTrackVolume.Margin = new Padding(0);
		this.tstrPlaylistTrackVolume.Maximum = 100d;
		this.tstrPlaylistTrackVolume.Minimum = 0d;
		this.tstrPlaylistTrackVolume.Name = ResourceStrings.Get(668174085);
		this.tstrPlaylistTrackVolume.Size = new Size(60, 25);
		this.tstrPlaylistTrackVolume.Text = ResourceStrings.Get(668174112);
		this.tstrPlaylistTrackVolume.ToolTipText = ResourceStrings.Get(668174139);
		this.tstrPlaylistTrackVolume.Value = 9d;
		// 
		// tstrPlaylistLabelVolume
		// 
		this.tstrPlaylistLabelVolume.Alignment = ToolStripItemAlignment.Right;
		this.tstrPlaylistLabelVolume.Name = ResourceStrings.Get(668174148);
		this.tstrPlaylistLabelVolume.Size = new Size(41, 23);
		this.tstrPlaylistLabelVolume.Text = ResourceStrings.Get(668174176);
		// 
		// tstrPlaylistSeparatorVolume
		// 
		this.tstrPlaylistSeparatorVolume.Alignment = ToolStripItemAlignment.Right;
		this.tstrPlaylistSeparatorVolume.Name = ResourceStrings.Get(668174207);
		this.tstrPlaylistSeparatorVolume.Size = new Size(6, 26);
		// 
		// FormMain
		// 
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(632, 453);
		this.Controls.Add(this.playlistBaseSplit);
		this.Controls.Add(this.playlistToolStrip1);
		this.Controls.Add(this.menuStrip1);
		this.Controls.Add(this.playlistToolStripPosition);
		this.Icon = ((Icon)(resources.GetObject(ResourceStrings.Get(668173954))));
		this.MainMenuStrip = this.menuStrip1;
		this.MinimumSize = new Size(500, 350);
		this.Name = ResourceStrings.Get(668173973);
		this.StartPosition = FormStartPosition.Manual;
		this.Text = ResourceStrings.Get(668176586);
		this.menuStrip1.ResumeLayout(false);
		this.menuStrip1.PerformLayout();
		this.notifyContextMenuStrip.ResumeLayout(false);
		this.playlistBaseSplit.Panel1.ResumeLayout(false);
		this.playlistBaseSplit.Panel2.ResumeLayout(false);
		this.playlistBaseSplit.ResumeLayout(false);
		this.fileListToolStrip.ResumeLayout(false);
		this.fileListToolStrip.PerformLayout();
		this.playlistSplitMain.Panel1.ResumeLayout(false);
		this.playlistSplitMain.Panel2.ResumeLayout(false);
		this.playlistSplitMain.ResumeLayout(false);
		this.playlistToolStrip1.ResumeLayout(false);
		this.playlistToolStrip1.PerformLayout();
		this.playlistToolStripPosition.ResumeLayout(false);
		this.playlistToolStripPosition.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	
	/// <summary>
	/// Hides the window first so that the save steps below happen out of sight. All saves share one
	/// try block, so an exception in one step skips the later saves, but Terminate and the base
	/// call still run.
	/// </summary>
	protected override void OnClosing(CancelEventArgs e) {
		try { this.Visible = false; } catch { }
		try {
			// The library is closed before its options are saved, while the player's options are
			// saved before the player is closed.
			fileListPanel.OnLibraryClose();
			playlistView.OnPlaylistOptionsSave(null, null);
			playerView.OnPlayerOptionsSave(null, null);
			playerView.OnPlayerClose();
			fileListPanel.OnLibraryOptionsSave(null, null);
			// Joined with '|', the separator SetControlSizePos uses when it loads the history
			// again.
			Options.Main.LibraryFilters = SearchStrings.Join('|');
			Options.Main.LibraryVisible = showFileListMenuItem.Checked;
			Options.Main.PlaylistVisible = showPlaylistMenuItem.Checked;
			Options.Main.LibrarySplitter = playlistBaseSplit.GetSplitter();
			Options.Main.PlaylistSplitter = playlistSplitMain.GetSplitter();
		} catch { }
		// Runs even if saving failed, so external tools are still asked to close.
		Terminate();
		base.OnClosing(e);
	}
	
	/// <summary>
	/// Records the new geometry. When the taskbar button is turned off in the options, minimizing
	/// hides the window so only the tray icon is left, and returning to normal or maximized shows
	/// it again. Toolbar items are re-stretched last because the form's width may have changed.
	/// </summary>
	protected override void OnSizeChanged(System.EventArgs e) {
		base.OnSizeChanged(e);
		// SetControlSizePos sets Bounds and WindowState inside the constructor, which raises this
		// event. Returning early keeps those half-applied values from being saved or used to hide
		// the form.
		if (formInit) return;
		bool maximized = this.WindowState == FormWindowState.Maximized;
		bool minimized = this.WindowState == FormWindowState.Minimized;
		bool normalized = this.WindowState == FormWindowState.Normal;
		SaveControlSizePos();
		if (!Options.Main.WindowShowTaskbar) {
			if (minimized && this.Visible) { this.Hide(); }
			if (maximized || normalized) { if (!this.Visible) { Show(); } }
		}
		StretchToolStripItems();
	}
	
	protected override void OnLocationChanged(System.EventArgs e) {
		base.OnLocationChanged(e);
		SaveControlSizePos();
	}
	
	/// <summary>
	/// The tray icon click arrives after the form has lost focus to the taskbar, so this timestamp
	/// lets notifyIcon1_NotifyMouseDoubleClick tell whether the window was active just before the
	/// click.
	/// </summary>
	protected override void OnDeactivate(System.EventArgs e) {
		base.OnDeactivate(e);
		restoreTicks = DateTime.Now.Ticks;
	}
	
	/// <summary>
	/// Each text comes from lng.Get(key, fallback), with the designer text as the fallback. One try
	/// block covers every assignment, so a failure leaves the remaining texts unchanged, while the
	/// child views are still localized afterwards.
	/// </summary>
	public void OnLocalize()
	{
		this.SuspendLayout();
		try {
			Localizer lng = Localizer.Main;
			mediaMenu.Text = lng.Get(ResourceStrings.Get(668173539), ResourceStrings.Get(668179164));
			openFileMenuItem.Text = lng.Get(ResourceStrings.Get(668173314), ResourceStrings.Get(668177213));
			openFolderMenuItem.Text = lng.Get(ResourceStrings.Get(668173369), ResourceStrings.Get(668177279));
			exitToolStripMenuItem.Text = lng.Get(ResourceStrings.Get(668173407), ResourceStrings.Get(668179006));
			viewMenu.Text = lng.Get(ResourceStrings.Get(668173439), ResourceStrings.Get(668179032));
			miniModeMenuItem.Text = lng.Get(ResourceStrings.Get(668175262), ResourceStrings.Get(668175283));
			fullModeMenuItem.Text = lng.Get(ResourceStrings.Get(668175300), ResourceStrings.Get(668175354));
			showFileListMenuItem.Text = lng.Get(ResourceStrings.Get(668175104), ResourceStrings.Get(668178877));
			showPlaylistMenuItem.Text = lng.Get(ResourceStrings.Get(668175141), ResourceStrings.Get(668178925));
			playMenu.Text = lng.Get(ResourceStrings.Get(668175193), ResourceStrings.Get(668176932));
			previousMenuItem.Text = lng.Get(ResourceStrings.Get(668175224), ResourceStrings.Get(668177074));
			playMenuItem.Text = lng.Get(ResourceStrings.Get(668175004), ResourceStrings.Get(668176932));
			pauseMenuItem.Text = lng.Get(ResourceStrings.Get(668175036), ResourceStrings.Get(668177004));
			stopMenuItem.Text = lng.Get(ResourceStrings.Get(668175071), ResourceStrings.Get(668176788));
			nextMenuItem.Text = lng.Get(ResourceStrings.Get(668175103), ResourceStrings.Get(668177151));
			repeatMenuItem.Text = lng.Get(ResourceStrings.Get(668174879), ResourceStrings.Get(668178582));
			shuffleMenuItem.Text = lng.Get(ResourceStrings.Get(668174911), ResourceStrings.Get(668178633));
			toolsMenu.Text = lng.Get(ResourceStrings.Get(668174928), ResourceStrings.Get(668178647));
			externalToolMenuItem.Text = lng.Get(ResourceStrings.Get(668174962), ResourceStrings.Get(668178441));
			optionsMenuItem.Text = lng.Get(ResourceStrings.Get(668174743), ResourceStrings.Get(668178482));
			helpMenu.Text = lng.Get(ResourceStrings.Get(668174795), ResourceStrings.Get(668178514));
			aboutMenuItem.Text = lng.Get(ResourceStrings.Get(668174826), ResourceStrings.Get(668178547));
			tsplPlaylistButtonAdd.Text = lng.Get(ResourceStrings.Get(668174605), ResourceStrings.Get(668179967));
			tsplPlaylistButtonAdd.ToolTipText = lng.Get(ResourceStrings.Get(668174629), ResourceStrings.Get(668179714));
			tstrPlaylistButtonAddFiles.Text = lng.Get(ResourceStrings.Get(668174682), ResourceStrings.Get(668179791));
			tstrPlaylistButtonAddFolders.Text = lng.Get(ResourceStrings.Get(668174709), ResourceStrings.Get(668179830));
			// The empty fallback keeps icon-only buttons without text unless a translation
			// supplies some.
			tstrPlaylistButtonRefresh.Text = lng.Get(ResourceStrings.Get(668174511), string.Empty);
			tstrPlaylistButtonRefresh.ToolTipText = lng.Get(ResourceStrings.Get(668174552), ResourceStrings.Get(668173307));
			tstrPlaylistLabelSearch.Text = lng.Get(ResourceStrings.Get(668174578), ResourceStrings.Get(668173137));
			tstrPlaylistDropSearch.Text = lng.Get(ResourceStrings.Get(668174382), string.Empty);
			tstrPlaylistDropSearch.ToolTipText = lng.Get(ResourceStrings.Get(668174416), ResourceStrings.Get(668172927));
			tstrPlaylistButtonMiniMode.Text = lng.Get(ResourceStrings.Get(668176259), ResourceStrings.Get(668172804));
			tstrPlaylistButtonMiniMode.ToolTipText = lng.Get(ResourceStrings.Get(668176314), ResourceStrings.Get(668172818));
			tstrPlaylistButtonFullMode.Text = lng.Get(ResourceStrings.Get(668176338), ResourceStrings.Get(668173000));
			tstrPlaylistButtonFullMode.ToolTipText = lng.Get(ResourceStrings.Get(668176142), ResourceStrings.Get(668173019));
			tsplPlaylistButtonAdd1.Text = lng.Get(ResourceStrings.Get(668176187), ResourceStrings.Get(668179645));
			tsplPlaylistButtonAdd1.ToolTipText = lng.Get(ResourceStrings.Get(668176210), ResourceStrings.Get(668179651));
			tstrPlaylistMenuFiles1.Text = lng.Get(ResourceStrings.Get(668176010), ResourceStrings.Get(668179456));
			tstrPlaylistMenuFolders1.Text = lng.Get(ResourceStrings.Get(668176036), ResourceStrings.Get(668179533));
			fileListButtonFolder.Text = lng.Get(ResourceStrings.Get(668176081), ResourceStrings.Get(668180050));
			fileListButtonFolder.ToolTipText = lng.Get(ResourceStrings.Get(668175876), ResourceStrings.Get(668175944));
			tsplPlaylistButtonOpen.Text = lng.Get(ResourceStrings.Get(668175990), ResourceStrings.Get(668179568));
			tsplPlaylistButtonOpen.ToolTipText = lng.Get(ResourceStrings.Get(668175790), ResourceStrings.Get(668175815));
			tstrPlaylistMenuOpenFiles.Text = lng.Get(ResourceStrings.Get(668175845), ResourceStrings.Get(668177213));
			tstrPlaylistMenuOpenFolder.Text = lng.Get(ResourceStrings.Get(668175644), ResourceStrings.Get(668177279));
			tstrPlaylistButtonPrevious.Text = lng.Get(ResourceStrings.Get(668175670), string.Empty);
			tstrPlaylistButtonPrevious.ToolTipText = lng.Get(ResourceStrings.Get(668175714), ResourceStrings.Get(668172745));
			tstrPlaylistButtonPlay.Text = lng.Get(ResourceStrings.Get(668175519), string.Empty);
			tstrPlaylistButtonPlay.ToolTipText = lng.Get(ResourceStrings.Get(668175543), ResourceStrings.Get(668172545));
			tstrPlaylistButtonPause.Text = lng.Get(ResourceStrings.Get(668175596), string.Empty);
			tstrPlaylistButtonPause.ToolTipText = lng.Get(ResourceStrings.Get(668175367), ResourceStrings.Get(668172605));
			tstrPlaylistButtonStop.Text = lng.Get(ResourceStrings.Get(668175423), string.Empty);
			tstrPlaylistButtonStop.ToolTipText = lng.Get(ResourceStrings.Get(668175447), ResourceStrings.Get(668172631));
			tstrPlaylistButtonNext.Text = lng.Get(ResourceStrings.Get(668185484), string.Empty);
			tstrPlaylistButtonNext.ToolTipText = lng.Get(ResourceStrings.Get(668185508), ResourceStrings.Get(668172430));
			tstrPlaylistButtonRepeat.Text = lng.Get(ResourceStrings.Get(668185565), ResourceStrings.Get(668178582));
			tstrPlaylistButtonRepeat.ToolTipText = lng.Get(ResourceStrings.Get(668185589), ResourceStrings.Get(668172534));
			tstrPlaylistButtonShuffle.Text = lng.Get(ResourceStrings.Get(668185386), ResourceStrings.Get(668178633));
			tstrPlaylistButtonShuffle.ToolTipText = lng.Get(ResourceStrings.Get(668185415), ResourceStrings.Get(668172396));
			tstrPlaylistLabelPosition.Text = lng.Get(ResourceStrings.Get(668185457), ResourceStrings.Get(668174266));
			tstrPlaylistTrackPosition.ToolTipText = lng.Get(ResourceStrings.Get(668185261), ResourceStrings.Get(668174312));
			tstrPlaylistLabelVolume.Text = lng.Get(ResourceStrings.Get(668185286), ResourceStrings.Get(668174176));
			tstrPlaylistTrackVolume.ToolTipText = lng.Get(ResourceStrings.Get(668185328), ResourceStrings.Get(668174139));
			showHideAppMenuItem.Text = lng.Get(ResourceStrings.Get(668185131), ResourceStrings.Get(668180459));
			notifyMenuItemOpenFiles.Text = lng.Get(ResourceStrings.Get(668185160), ResourceStrings.Get(668177213));
			notifyMenuItemOpenFolder.Text = lng.Get(ResourceStrings.Get(668185192), ResourceStrings.Get(668177279));
			notifyMenuItemPrev.Text = lng.Get(ResourceStrings.Get(668184971), ResourceStrings.Get(668177074));
			notifyMenuItemPlay.Text = lng.Get(ResourceStrings.Get(668185004), ResourceStrings.Get(668176932));
			notifyMenuItemPause.Text = lng.Get(ResourceStrings.Get(668185037), ResourceStrings.Get(668177004));
			notifyMenuItemStop.Text = lng.Get(ResourceStrings.Get(668185069), ResourceStrings.Get(668176788));
			notifyMenuItemNext.Text = lng.Get(ResourceStrings.Get(668184842), ResourceStrings.Get(668177151));
			notifyMenuItemExit.Text = lng.Get(ResourceStrings.Get(668184875), ResourceStrings.Get(668179006));
			openFileDialog1.Title = lng.Get(ResourceStrings.Get(668184884), ResourceStrings.Get(668184915));
			saveFileDialog1.Title = lng.Get(ResourceStrings.Get(668184930), ResourceStrings.Get(668173513));
		} catch { }
		// These calls sit outside the try block, so the views are localized even if this form's
		// own texts fail.
		fileListPanel.OnLocalize();
		playlistView.OnLocalize();
		playerView.OnLocalize();
		// Label and button widths change with the language, so the stretched items are sized again
		// before layout resumes.
		StretchToolStripItems();
		this.ResumeLayout();
	}
	
	/// <summary>
	/// Cancel ends the open. The original sender is passed on because PreformOpenDialog decides
	/// from it whether to play and replace.
	/// </summary>
	private void OpenFiles(object sender, EventArgs e) {
		if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
		List<string> items = new List<string>();
		items.AddRange(openFileDialog1.FileNames);
		PreformOpenDialog(sender, items);
	}
	
	/// <summary>
	/// Browsing starts at the process's current directory, and a confirmed choice becomes the new
	/// current directory, so the next browse opens where the last one ended.
	/// </summary>
	private void OpenFolder(object sender, EventArgs e) {
		folderBrowserDialog1.ShowNewFolderButton = false;
		folderBrowserDialog1.Description = Localizer.Main.Get(ResourceStrings.Get(668184706), ResourceStrings.Get(668184736));
		folderBrowserDialog1.SelectedPath = System.IO.Directory.GetCurrentDirectory();
		if (folderBrowserDialog1.ShowDialog() != DialogResult.OK) return;
		System.IO.Directory.SetCurrentDirectory (folderBrowserDialog1.SelectedPath);
		
		// The search dialog is modal; its Files list is read only after ShowDialog returns.
		MELSALIO.IO.File.Searching.FormFileSearching dlg = new MELSALIO.IO.File.Searching.FormFileSearching();
		
		dlg.Text = ResourceStrings.Get(668184773);
		dlg.Search (folderBrowserDialog1.SelectedPath, Players.MediaPlayer.c_sFilterAUDIO + Players.MediaPlayer.c_sFilterVIDEO + Players.MediaPlayer.c_sFilterSWF + Players.MediaPlayer.c_sFilterFLV + Players.MediaPlayer.c_sFilterDVD);
		dlg.ShowDialog();
		// If the first search finds no media files, it is shown once more with a different
		// caption, searching the folder for playlists, as a drop does. A second empty result
		// abandons the open.
		if (dlg.Files == null || dlg.Files.Count < 1) {
			dlg.Text = ResourceStrings.Get(668186245);
			dlg.Search (folderBrowserDialog1.SelectedPath, Players.MediaPlayer.c_sFilterPLAYLIST);
			dlg.ShowDialog();
		}
		if (dlg.Files == null || dlg.Files.Count < 1) return;
		// The sender is forwarded unchanged, so a folder opened from an "open" command plays,
		// while one opened from another source is only queued.
		PreformOpenDialog(sender, dlg.Files);
	}
	
	/// <summary>
	/// The sender carries the payload. Null opens an empty path. A string opens that path at
	/// position 0. A ParamsPlayerOpen opens its path at its stored position. Any other type is
	/// ignored, and the types must match exactly.
	/// </summary>
	private void TrackChanged(object sender, EventArgs e) {
		try {
			if (sender == null) {
				playerView.OnPlayerOpenFile(string.Empty, 0d);
			} else if (sender.GetType() == typeof(string)) {
				playerView.OnPlayerOpenFile((string)sender, 0d);
			} else if (sender.GetType() == typeof(ParamsPlayerOpen)) {
				ParamsPlayerOpen info = (ParamsPlayerOpen)sender;
				playerView.OnPlayerOpenFile(info.Path, info.Position);
			}
		} catch { }
	}
	
	/// <summary>
	/// Play, Pause and Stop wrap the player calls so that an exception from the player does not
	/// escape into the menu, tray or mini-mode handlers that call them.
	/// </summary>
	private void Play(object sender, EventArgs e) {
		try {
			playerView.OnPlayerPlay(sender, e);
		} catch { }
	}
	
	private void Pause(object sender, EventArgs e) {
		try {
			playerView.OnPlayerPause(sender, e);
		} catch { }
	}
	
	private void Stop(object sender, EventArgs e) {
		try {
			playerView.OnPlayerStop(sender, e);
		} catch { }
	}

	/// <summary>
	/// The sender is a boxed bool from the player view. True hides the main form while the player
	/// is full screen, and false shows it again. Any other type throws on the cast, and the
	/// exception is swallowed.
	/// </summary>
	private void FullScreenChanged(object sender, EventArgs e) {
		if (sender == null) return;
		try {
			this.Visible = !(bool)sender;
		} catch { }
	}
	
	private void PlayerView_FilesDropped(object sender, EventArgs e) {
		OpenDroppedItems(playerView, sender);
	}
	
	/// <summary>
	/// Previous and Next go through the playlist view, while the bottom toolbar's transport buttons
	/// call the player view directly.
	/// </summary>
	private void Previous(object sender, EventArgs e) {
		try {
			playlistView.OnPlaylistPrevious(sender, e);
		} catch { }
	}
	
	private void Next(object sender, EventArgs e) {
		try {
			playlistView.OnPlaylistNext(sender, e);
		} catch { }
	}
	
	private void PlayPlaylist(object sender, EventArgs e) {
		try {
			// Only an exact MediaItems instance is accepted; subclasses are ignored by the GetType
			// comparison.
			if (sender == null || sender.GetType() != typeof(MediaItems)) return;
			// Replaces the playlist and starts playback.
			playlistView.OnPlaylistAddItems((MediaItems)sender, true, true);
		} catch { }
	}
	
	private void QueuePlaylist(object sender, EventArgs e) {
		try {
			if (sender == null || sender.GetType() != typeof(MediaItems)) return;
			// Queuing never starts playback and replaces only an empty playlist.
			playlistView.OnPlaylistAddItems((MediaItems)sender, (playlistView.MediaItemsCount < 1), false);
		} catch { }
	}
	
	/// <summary>
	/// An empty playlist returns before the save dialog opens. A false return from SaveM3U shows an
	/// error box, and exceptions are swallowed.
	/// </summary>
	private void SavePlaylist(object sender, EventArgs e) {
		try {
			if (sender == null || sender.GetType() != typeof(MediaItems)) return;
			MediaItems playlist = (MediaItems)sender;
			if (playlist.Count < 1) return;
			if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
			if (!MELSALIO.MediaPlayer.Classes.IO.SaveM3U (playlist, saveFileDialog1.FileName, true, true)) {
				string caption = Localizer.Main.Get(ResourceStrings.Get(668186295), ResourceStrings.Get(668186323));
				string message = Localizer.Main.Get(ResourceStrings.Get(668186351), ResourceStrings.Get(668186137));
				MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		} catch { }
	}
	
	/// <summary>
	/// Accepts a boxed bool from SetControlSizePos, or a button or menu item whose Checked state
	/// CheckOnClick has already toggled. Any other sender type turns looping off. The resulting
	/// state is then copied to both the menu item and the button, so clicking the unchecked button
	/// checks the menu item too. Setting Checked in code does not raise Click, so this does not
	/// loop.
	/// </summary>
	private void Repeat_CheckedChanged(object sender, EventArgs e) {
		try {
			if (sender == null) return;
			bool check = false;
			// A bool passed as object is boxed, so GetType returns Boolean and this exact
			// comparison matches.
			if (sender.GetType() == typeof(bool)) check = (bool)sender;
			else if (sender is ToolStripButton) check = ((ToolStripButton)sender).Checked;
			else if (sender is ToolStripMenuItem) check = ((ToolStripMenuItem)sender).Checked;
			playlistView.OnPlaylistLoop(check);
			repeatMenuItem.Checked = check;
			tstrPlaylistButtonRepeat.Checked = check;
		} catch { }
	}
	
	/// <summary>
	/// Works the same way as Repeat_CheckedChanged, for shuffle: bool or toggled item in, playlist
	/// updated, and the menu item and button kept in step.
	/// </summary>
	private void Shuffle_CheckedChanged(object sender, EventArgs e) {
		try {
			if (sender == null) return;
			bool check = false;
			if (sender.GetType() == typeof(bool)) check = (bool)sender;
			else if (sender is ToolStripButton) check = ((ToolStripButton)sender).Checked;
			else if (sender is ToolStripMenuItem) check = ((ToolStripMenuItem)sender).Checked;
			playlistView.OnPlaylistShuffle(check);
			shuffleMenuItem.Checked = check;
			tstrPlaylistButtonShuffle.Checked = check;
		} catch { }
	}

	/// <summary>
	/// In these drop handlers, the event's sender is the dropped payload; the receiving view is
	/// passed as the target so that OpenDroppedItems can tell the targets apart.
	/// </summary>
	private void PlaylistView_FilesDropped(object sender, EventArgs e) {
		OpenDroppedItems(playlistView, sender);
	}

	private void FileListPanel_FilesDropped(object sender, EventArgs e) {
		OpenDroppedItems(fileListPanel, sender);
	}

	/// <summary>
	/// The library raises each filter string it applies, and the string is recorded in the recent
	/// history that feeds the search drop-down.
	/// </summary>
	private void searchText_Open(object sender, EventArgs e) {
		try {
			if (sender == null || sender.GetType() != typeof(string)) return;
			SearchStrings.Push ((string)sender);
		} catch { }
	}
	
	private void ShowFileList_CheckedChanged(object sender, EventArgs e) {
		try {
			if (sender == null) return;
			bool check = false;
			if (sender.GetType() == typeof(bool)) check = (bool)sender;
			else if (sender is ToolStripButton) check = ((ToolStripButton)sender).Checked;
			else if (sender is ToolStripMenuItem) check = ((ToolStripMenuItem)sender).Checked;
			// Toolbar items tied to the file list follow its visibility. Add1 appears only when
			// the file list is hidden and the playlist is shown; Open appears only when both are
			// hidden.
			playlistBaseSplit.Panel1Collapsed = !check;
			tsplPlaylistButtonAdd.Visible = tstrPlaylistButtonRefresh.Visible = tstrPlaylistSeparatorButtonLeft.Visible = tstrPlaylistLabelSearch.Visible = tstrPlaylistComboSearch.Visible = tstrPlaylistDropSearch.Visible = !playlistBaseSplit.Panel1Collapsed;
			tsplPlaylistButtonAdd1.Visible = playlistBaseSplit.Panel1Collapsed && !playlistSplitMain.Panel1Collapsed;
			tsplPlaylistButtonOpen.Visible = playlistBaseSplit.Panel1Collapsed && playlistSplitMain.Panel1Collapsed;
			// Needed when the sender is a bool, since no menu click has changed the check state
			// then.
			showFileListMenuItem.Checked = check;
		} catch { }
	}
	
	/// <summary>
	/// Unlike ShowFileList_CheckedChanged, this leaves the search and refresh items alone, because
	/// they depend only on the file list pane.
	/// </summary>
	private void ShowPlaylist_CheckedChanged(object sender, EventArgs e) {
		try {
			if (sender == null) return;
			bool check = false;
			if (sender.GetType() == typeof(bool)) check = (bool)sender;
			else if (sender is ToolStripButton) check = ((ToolStripButton)sender).Checked;
			else if (sender is ToolStripMenuItem) check = ((ToolStripMenuItem)sender).Checked;
			playlistSplitMain.Panel1Collapsed = !check;
			tsplPlaylistButtonAdd1.Visible = playlistBaseSplit.Panel1Collapsed && !playlistSplitMain.Panel1Collapsed;
			tsplPlaylistButtonOpen.Visible = playlistBaseSplit.Panel1Collapsed && playlistSplitMain.Panel1Collapsed;
			showPlaylistMenuItem.Checked = check;
		} catch { }
	}
	
	private void ShowMiniMode(object sender, EventArgs e) {
		try {
			// The popup runs modally while the main form is hidden. Its handlers are removed after
			// ShowDialog returns so the discarded popup keeps no references to this form.
			// The popup loads its skin, the configured one or else the built-in one, and takes its
			// saved place itself.
			remotePopup = new FormCompactSmall();
			this.Visible = false;
			remotePopup.TopLevel = true;
			remotePopup.TopMost = true;
			remotePopup.RequestPlaylistPrev += new EventHandler(Previous);
			remotePopup.RequestPlaylistNext += new EventHandler(Next);
			remotePopup.RequestPlayerPlay += new EventHandler(Play);
			remotePopup.RequestPlayerPause += new EventHandler(Pause);
			remotePopup.RequestPlayerStop += new EventHandler(Stop);
			remotePopup.RequestOpenFiles += new EventHandler(OpenFiles);
			remotePopup.RequestOpenFolder += new EventHandler(OpenFolder);
			DialogResult result = remotePopup.ShowDialog(this);
			remotePopup.RequestPlaylistPrev -= new EventHandler(Previous);
			remotePopup.RequestPlaylistNext -= new EventHandler(Next);
			remotePopup.RequestPlayerPlay -= new EventHandler(Play);
			remotePopup.RequestPlayerPause -= new EventHandler(Pause);
			remotePopup.RequestPlayerStop -= new EventHandler(Stop);
			remotePopup.RequestOpenFiles -= new EventHandler(OpenFiles);
			remotePopup.RequestOpenFolder -= new EventHandler(OpenFolder);
			remotePopup.Dispose();
			remotePopup = null;
			// Abort from the popup is taken as a request to quit. Close runs OnClosing, so the
			// settings are still saved.
			if (result == DialogResult.Abort) {
				Close();
				return;
			}
		} catch { }
		// This is a separate try block, so the main form is shown again even if the popup code
		// threw. Clearing remotePopup also lets tray show/hide work again after such a failure.
		try {
			remotePopup = null;
			this.Visible = true;
			this.BringToFront();
			TopLevel = true;
			Activate();
		} catch { }
	}
	
	/// <summary>
	/// The player decides whether full screen is entered or left, and it reports back through
	/// RequestPlayerFullscreen, which FullScreenChanged handles.
	/// </summary>
	private void ToggleFullScreen(object sender, EventArgs e) {
		playerView.OnPlayerFullscreen(sender, e);
	}
	
	/// <summary>
	/// The list is rebuilt every time the drop-down opens. Null and empty history entries are
	/// skipped, and the loop stops once 20 items exist, so 25 entries with two empty ones give the
	/// first 20 non-empty strings.
	/// </summary>
	private void UpdateMenuSearch(object sender, EventArgs e) {
		try {
			tstrPlaylistDropSearch.DropDownItems.Clear();
			for (int i = 0; i < SearchStrings.Count; i++) {
				if (tstrPlaylistDropSearch.DropDownItems.Count > 19) break;
				if (SearchStrings[i] != null && SearchStrings[i].Length >= 1) {
					tstrPlaylistDropSearch.DropDownItems.Add(SearchStrings[i], global::MELSALIO.MediaPlayer.Properties.Resources.Filter16);
				}
			}
		} catch { }
	}
	
	/// <summary>
	/// Setting the combo text raises TextChanged, which is wired to fileListPanel.OnLibraryFilter,
	/// so choosing an entry applies that filter at once.
	/// </summary>
	private void InsertMenuSearch(object sender, ToolStripItemClickedEventArgs e) {
		try {
			if (e.ClickedItem == null || e.ClickedItem.Text == null || e.ClickedItem.Text.Length < 1) return;
			tstrPlaylistComboSearch.Text = e.ClickedItem.Text;
		} catch { }
	}
	
	/// <summary>
	/// Closes through Close, so quitting from a menu still runs the saves in OnClosing.
	/// </summary>
	private void exitToolStripMenuItem_ItemClick(object sender, EventArgs e) {
		Close();
	}
	
	private void externalToolMenuItem_ItemClick(object sender, EventArgs e) {
		LaunchExternalTool();
	}
	
	/// <summary>
	/// The dialog is registered with the localizer only while it is open. The tray icon and taskbar
	/// settings are applied again afterwards, since the dialog may have changed them.
	/// </summary>
	private void optionsMenuItem_ItemClick(object sender, EventArgs e) {
		FormOptions dlg = new FormOptions();
		Localizer.Main.Windows.Add(dlg);
		dlg.ShowDialog(this);
		Localizer.Main.Windows.Remove(dlg);
		dlg.Dispose();
		notifyIcon1.Visible = Options.Main.WindowShowTray;
		ShowInTaskbar = Options.Main.WindowShowTaskbar;
	}

	private void aboutMenuItem_ItemClick(object sender, EventArgs e) {
		FormAbout dlg = new FormAbout();
		dlg.ShowDialog(this);
	}
	
	/// <summary>
	/// A single click runs the same logic as a double click.
	/// </summary>
	private void notifyIcon1_NotifyMouseClick(object sender, MouseEventArgs e) {
		notifyIcon1_NotifyMouseDoubleClick(sender, e);
	}

	/// <summary>
	/// Left button only. Ticks are 100 ns each. When minimized, the window is restored only if more
	/// than 0.5 s (5,000,000 ticks) have passed since it last lost focus. Otherwise a click within
	/// 0.1 s (1,000,000 ticks) of losing focus means the window was active just before, so it is
	/// minimized; any later click brings it to the front.
	/// </summary>
	private void notifyIcon1_NotifyMouseDoubleClick(object sender, MouseEventArgs e) {
		if (e.Button != MouseButtons.Left) return;
		if (this.WindowState == FormWindowState.Minimized) {
			if (DateTime.Now.Ticks - restoreTicks > 5000000L) {
				this.Show();
				this.WindowState = FormWindowState.Normal;
				return;
			}
		} else {
			if (DateTime.Now.Ticks - restoreTicks < 1000000L) {
				this.WindowState = FormWindowState.Minimized;
				return;
			}
			this.BringToFront();
			TopLevel = true;
			Activate();
		}
	}

	/// <summary>
	/// Ignored while mini mode or full screen is active, since the main form is hidden on purpose
	/// then.
	/// </summary>
	private void showHideAppMenuItem_ItemClick(object sender, EventArgs e) {
		if (remotePopup != null || playerView.IsFullscreen) return;
		if (this.WindowState == FormWindowState.Minimized) {
			this.Show();
			this.WindowState = FormWindowState.Normal;
			return;
		}
		this.WindowState = FormWindowState.Minimized;
	}

	/// <summary>
	/// int.MinValue marks an option that was never saved. Width and height are clamped between
	/// MinimumSize and the primary working area, so a saved width of 3000 on a 1920-pixel area
	/// becomes 1920 and a saved 300 becomes 500. An unset position is centered. A window lying
	/// within 4 px of leaving the area is centered again: with an area of 0–1920 and a width of
	/// 800, a left of 1917 is at least 1916, so left becomes (0+1920−800)/2 = 560.
	/// </summary>
	private void SetControlSizePos() {
		try {
			int width = this.Width;
			if (Options.Main.WindowWidth != int.MinValue) width = System.Math.Min(System.Math.Max(Options.Main.WindowWidth, this.MinimumSize.Width), System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width);
			int height = this.Height;
			if (Options.Main.WindowHeight != int.MinValue) height = System.Math.Min(System.Math.Max(Options.Main.WindowHeight, this.MinimumSize.Height), System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height);
			int left = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Left + System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right - width) / 2;
			if (Options.Main.WindowLeft != int.MinValue) left = Options.Main.WindowLeft;
			int top  = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Top + System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom - height) / 2;
			if (Options.Main.WindowTop != int.MinValue) top = Options.Main.WindowTop;
			if (left >= System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right  - 4 || 
				top  >= System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom - 4 || 
				left + width  <= System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Left + 4 || 
				top  + height <= System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Top  + 4) {
				left = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Left + System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right - width) / 2;
				top = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Top + System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom - height) / 2;
			}
			this.Bounds = new System.Drawing.Rectangle(left, top, width, height);
			if (Options.Main.WindowMaximized) WindowState = FormWindowState.Maximized;
			else WindowState = FormWindowState.Normal;
		} catch { }
		// These steps sit outside the try block, so the options below are applied even if
		// restoring the bounds failed.
		SearchStrings.Load (Options.Main.LibraryFilters, '|');
		tstrPlaylistComboSearch.SetItems (SearchStrings);
		// The saved flags are passed as boxed bool senders, which takes the bool branch of each
		// handler.
		Repeat_CheckedChanged (Options.Main.PlaylistLoop, null);
		Shuffle_CheckedChanged (Options.Main.PlaylistShuffle, null);
		// Both visibility handlers set the Add1 and Open buttons from the state of both panes. The
		// playlist call runs second and sees the final file list state, so its result is the one
		// that stands.
		ShowFileList_CheckedChanged (Options.Main.LibraryVisible, null);
		ShowPlaylist_CheckedChanged (Options.Main.PlaylistVisible, null);
		playlistBaseSplit.SetSplitter (Options.Main.LibrarySplitter);
		playlistSplitMain.SetSplitter (Options.Main.PlaylistSplitter);
		notifyIcon1.Visible = Options.Main.WindowShowTray;
		ShowInTaskbar = Options.Main.WindowShowTaskbar;
		fileListPanel.OnLibraryOptionsLoad (null, null);
		playlistView.OnPlaylistOptionsLoad (null, null);
	}
	
	/// <summary>
	/// The maximized flag is always saved, but the bounds are saved only in the normal state. The
	/// size to restore therefore survives maximizing and minimizing.
	/// </summary>
	private void SaveControlSizePos() {
		if (formInit) return;
		bool maximized = this.WindowState == FormWindowState.Maximized;
		bool minimized = this.WindowState == FormWindowState.Minimized;
		Options.Main.WindowMaximized = maximized;
		if (!maximized && !minimized) {
			Options.Main.WindowLeft = this.Bounds.Left;
			Options.Main.WindowTop = this.Bounds.Top;
			Options.Main.WindowWidth = this.Bounds.Width;
			Options.Main.WindowHeight = this.Bounds.Height;
		}
	}
	
	/// <summary>
	/// Visual setup for the custom split containers and toolbars, plus the window and tray icons
	/// and the tray context menu.
	/// </summary>
	private void InitializeControls()
	{
		playlistBaseSplit.TabStop = false;
		playlistBaseSplit.SetSplitterLine(false);
		playlistSplitMain.TabStop = false;
		playlistSplitMain.SetSplitterColors(SystemColors.ControlDark, SystemColors.ControlDark, Color.Empty, Color.Empty);
		playlistSplitMain.SetSplitterLine(true);
		playlistToolStrip1.GetBarRenderer().ShowTopBorder = false;
		playlistToolStrip1.GetBarRenderer().ShowBottomBorder = false;
		fileListToolStrip.GetBarRenderer().ShowTopBorder = false;
		fileListToolStrip.GetBarRenderer().ShowBottomBorder = false;
		playlistToolStripPosition.GetBarRenderer().ShowTopBorder = false;
		playlistToolStripPosition.GetBarRenderer().ShowBottomBorder = false;
		Icon = global::MELSALIO.MediaPlayer.Properties.Resources.SE_MediaPlayer_Main;
		notifyIcon1.Icon = global::MELSALIO.MediaPlayer.Properties.Resources.SE_MediaPlayer_Tray;
		notifyIcon1.ContextMenuStrip = notifyContextMenuStrip;
	}
	
	/// <summary>
	/// When no tool path is found, both the menu item and its separator are removed, leaving only
	/// Options in the Tools menu.
	/// </summary>
	private void InitializeExternalTool()
	{
		externalToolPath = ProcessLauncher.FindToolPath();
		if (!string.IsNullOrEmpty(externalToolPath)) return;
		toolsMenu.DropDownItems.Remove(externalToolMenuItem);
		toolsMenu.DropDownItems.Remove(toolStripSeparator6);
	}
	
	/// <summary>
	/// Wires every menu, toolbar, tray and view event. The toolbar Add button feeds the library,
	/// Add1 feeds the playlist, and Open runs OpenFiles or OpenFolder.
	/// </summary>
	private void AttachEvents()
	{
		tsplPlaylistButtonAdd.ButtonClick += new EventHandler(fileListPanel.OnLibraryAddFiles);
		tstrPlaylistButtonAddFiles.Click += new EventHandler(fileListPanel.OnLibraryAddFiles);
		tstrPlaylistButtonAddFolders.Click += new EventHandler(fileListPanel.OnLibraryAddFolder);
		
		// Add1 and Open start hidden. ShowFileList_CheckedChanged and ShowPlaylist_CheckedChanged
		// later set their visibility from the panel layout.
		tsplPlaylistButtonAdd1.Visible = false;
		tsplPlaylistButtonAdd1.ButtonClick += new EventHandler(playlistView.OnPlaylistAddFiles);
		tstrPlaylistMenuFiles1.Click += new EventHandler(playlistView.OnPlaylistAddFiles);
		tstrPlaylistMenuFolders1.Click += new EventHandler(playlistView.OnPlaylistAddFolder);
		
		tsplPlaylistButtonOpen.Visible = false;
		tsplPlaylistButtonOpen.ButtonClick += new EventHandler(OpenFiles);
		tstrPlaylistMenuOpenFiles.Click += new EventHandler(OpenFiles);
		tstrPlaylistMenuOpenFolder.Click += new EventHandler(OpenFolder);
		
		// A null sender reruns the library's current filter, which rebuilds its list.
		tstrPlaylistButtonRefresh.Click += delegate { fileListPanel.OnLibraryFilter(null, null); };
		// Each text change filters the library at once, whether it comes from typing or from
		// InsertMenuSearch.
		tstrPlaylistComboSearch.TextChanged += new EventHandler(fileListPanel.OnLibraryFilter);
		tstrPlaylistDropSearch.DropDownOpening += new EventHandler(UpdateMenuSearch);
		tstrPlaylistDropSearch.DropDownItemClicked += new ToolStripItemClickedEventHandler(InsertMenuSearch);
		fileListButtonFolder.Click += new EventHandler(fileListPanel.OnLibraryAddFolder);
		
		// Click runs after CheckOnClick has toggled the button, so the handler reads the new
		// state.
		tstrPlaylistButtonRepeat.Click += new EventHandler(Repeat_CheckedChanged);
		tstrPlaylistButtonShuffle.Click += new EventHandler(Shuffle_CheckedChanged);
		tstrPlaylistButtonMiniMode.Click += new EventHandler(ShowMiniMode);
		tstrPlaylistButtonFullMode.Click += new EventHandler(ToggleFullScreen);
		
		// The bottom transport buttons call the player view directly, without the
		// exception-swallowing wrappers the menus use.
		tstrPlaylistButtonPrevious.Click += new EventHandler(playerView.OnPlayerPrevious);
		tstrPlaylistButtonPlay.Click += new EventHandler(playerView.OnPlayerPlay);
		tstrPlaylistButtonPause.Click += new EventHandler(playerView.OnPlayerPause);
		tstrPlaylistButtonStop.Click += new EventHandler(playerView.OnPlayerStop);
		tstrPlaylistButtonNext.Click += new EventHandler(playerView.OnPlayerNext);
		
		// Overflow is turned off so that every item stays on the strip.
		playlistToolStrip1.CanOverflow = false;
		playlistToolStripPosition.CanOverflow = false;
		
		// Binds the seek bar to the player's media player.
		tstrPlaylistTrackPosition.MediaPlayer = playerView.MediaPlayer;
		
		openFileMenuItem.Click += new EventHandler(OpenFiles);
		openFolderMenuItem.Click += new EventHandler(OpenFolder);
		exitToolStripMenuItem.Click += new EventHandler(exitToolStripMenuItem_ItemClick);
		
		miniModeMenuItem.Click += new EventHandler(ShowMiniMode);
		fullModeMenuItem.Click += new EventHandler(ToggleFullScreen);
		
		// These are starting values only; SetControlSizePos replaces them from the saved options.
		showFileListMenuItem.Checked = showPlaylistMenuItem.Checked = true;
		showFileListMenuItem.Click += new EventHandler(ShowFileList_CheckedChanged);
		showPlaylistMenuItem.Click += new EventHandler(ShowPlaylist_CheckedChanged);
		
		previousMenuItem.Click += new EventHandler(Previous);
		playMenuItem.Click += new EventHandler(Play);
		pauseMenuItem.Click += new EventHandler(Pause);
		stopMenuItem.Click += new EventHandler(Stop);
		nextMenuItem.Click += new EventHandler(Next);
		repeatMenuItem.Click += new EventHandler(Repeat_CheckedChanged);
		shuffleMenuItem.Click += new EventHandler(Shuffle_CheckedChanged);
		
		externalToolMenuItem.Click += new EventHandler(externalToolMenuItem_ItemClick);
		optionsMenuItem.Click += new EventHandler(optionsMenuItem_ItemClick);
		aboutMenuItem.Click += new EventHandler(aboutMenuItem_ItemClick);
		
		showHideAppMenuItem.Click += new EventHandler(showHideAppMenuItem_ItemClick);
		notifyMenuItemOpenFiles.Click += new EventHandler(OpenFiles);
		notifyMenuItemOpenFolder.Click += new EventHandler(OpenFolder);
		notifyMenuItemPrev.Click += new EventHandler(Previous);
		notifyMenuItemPlay.Click += new EventHandler(Play);
		notifyMenuItemPause.Click += new EventHandler(Pause);
		notifyMenuItemStop.Click += new EventHandler(Stop);
		notifyMenuItemNext.Click += new EventHandler(Next);
		notifyMenuItemExit.Click += new EventHandler(exitToolStripMenuItem_ItemClick);
		
		// Requests from the three views start here; each is forwarded by a handler of this form to
		// the view that owns the action.
		playerView.RequestOpenFiles += new EventHandler(OpenFiles);
		playerView.RequestOpenFolder += new EventHandler(OpenFolder);
		playerView.RequestPlaylistPrev += new EventHandler(Previous);
		playerView.RequestPlaylistNext += new EventHandler(Next);
		playerView.RequestPlayerFullscreen += new EventHandler(FullScreenChanged);
		playerView.RequestPlayerDrop += new EventHandler(PlayerView_FilesDropped);
		
		playlistView.RequestOpenFiles += new EventHandler(OpenFiles);
		playlistView.RequestOpenFolder += new EventHandler(OpenFolder);
		playlistView.RequestPlayerOpen += new EventHandler(TrackChanged);
		playlistView.RequestPlayerPlay += new EventHandler(Play);
		playlistView.RequestPlayerPause += new EventHandler(Pause);
		playlistView.RequestPlayerStop += new EventHandler(Stop);
		playlistView.RequestPlaylistSave += new EventHandler(SavePlaylist);
		playlistView.RequestPlaylistDrop += new EventHandler(PlaylistView_FilesDropped);
		
		fileListPanel.RequestOpenFiles += new EventHandler(OpenFiles);
		fileListPanel.RequestOpenFolder += new EventHandler(OpenFolder);
		fileListPanel.RequestPlaylistOpen += new EventHandler(PlayPlaylist);
		fileListPanel.RequestPlaylistAdd += new EventHandler(QueuePlaylist);
		fileListPanel.RequestPlaylistSave += new EventHandler(SavePlaylist);
		fileListPanel.RequestLibraryDrop += new EventHandler(FileListPanel_FilesDropped);
		fileListPanel.RequestLibraryFilter += new EventHandler(searchText_Open);
	}
	
	/// <summary>
	/// For example, Open Files from the Media menu gives play and replace true, so the playlist is
	/// replaced and playback starts. An add from the library, where the sender is fileListPanel,
	/// with a non-empty playlist gives both false, so only the library grows. The same add with an
	/// empty playlist gives replace true, and the playlist is filled without playing. A DropContext
	/// sender sets both flags directly.
	/// </summary>
	private void PreformOpenDialog(object sender, List<string> e) {
		if (e.Count < 1) return;
		MediaItems newbox = new MediaItems();
		foreach (string path in e) newbox.AddItem (path);
		// AddItem may drop every path, for example unsupported files, so the count is checked
		// again after filtering.
		if (newbox.Count < 1) return;
		fileListPanel.OnLibraryAddItems (newbox);
		
		// Only the "open" commands start playback and replace the playlist contents. Add commands
		// and other senders append, unless the playlist is empty.
		bool play = sender == playerView || sender == openFileMenuItem || sender == openFolderMenuItem || sender == notifyMenuItemOpenFiles || sender == notifyMenuItemOpenFolder || sender == tsplPlaylistButtonOpen || sender == tstrPlaylistMenuOpenFiles || sender == tstrPlaylistMenuOpenFolder;
		bool replace = play || playlistView.MediaItemsCount < 1;
		if (sender != null && sender.GetType() == typeof(DropContext)) {
			DropContext data = (DropContext)sender;
			play = data.Play;
			replace = data.Replace;
		}
		// A plain add from the file list with nothing to play or replace stops after adding the
		// files to the file list. Every other source is always forwarded to the playlist.
		if (play || replace || sender != fileListPanel) {
			playlistView.OnPlaylistAddItems (newbox, replace, play);
		}
	}
	
	/// <summary>
	/// Resizes the search box and the seek bar to fit their toolbars after width or text changes.
	/// </summary>
	private void StretchToolStripItems() {
		MELSALIO.Controls.Strips.Common.ResizeStripItem (playlistToolStrip1, tstrPlaylistComboSearch, 5, 4);
		MELSALIO.Controls.Strips.Common.ResizeStripItem (playlistToolStripPosition, tstrPlaylistTrackPosition, 0, 4);
	}
	
	/// <summary>
	/// The sender is the target view and e is the payload. A path list goes to PreformOpenDialog
	/// with the view as sender: a drop on the player plays and replaces, a drop on the playlist
	/// appends or fills an empty playlist, and a drop on the library with a non-empty playlist
	/// updates only the library. Empty lists and unknown payload types are ignored.
	/// </summary>
	private void OpenDroppedItems(object sender, object e) {
		try {
			if (e == null || sender == null) return;
			if (e.GetType() == typeof(List<string>)) {
				List<string> list = (List<string>)e;
				if (list.Count < 1) return;
				PreformOpenDialog(sender, list);
			} else if (e.GetType() == typeof(MediaItems)) {
				// A playlist dropped on the playlist view is queued, while one dropped on the player
				// replaces the playlist and plays. Drops on other targets are ignored.
				if (sender == playlistView) {
					playlistView.OnPlaylistAddItems((MediaItems)e, (playlistView.MediaItemsCount < 1), false);
				} else if (sender == playerView) {
					playlistView.OnPlaylistAddItems((MediaItems)e, true, true);
				}
			}
		} catch { }
	}
	
	/// <summary>
	/// Asks each process that is still running to close its main window; it neither waits for nor
	/// kills any process. Each process has its own try block, so one failure does not skip the
	/// rest.
	/// </summary>
	private void Terminate() {
		for (int i = 0; i < externalToolProcesses.Count; i++) {
			try {
				Process proc = externalToolProcesses[i];
				if (proc != null && !proc.HasExited) proc.CloseMainWindow();
			} catch { }
		}
	}
	
	/// <summary>
	/// Passes the form's center when the form is visible with a created handle, so the tool can
	/// place itself there; otherwise Point.Empty is passed. Bounds of (100, 50, 800, 600) give
	/// (500, 350). A started process is kept for Terminate.
	/// </summary>
	private void LaunchExternalTool() {
		try {
			System.Drawing.Point location = System.Drawing.Point.Empty;
			if (this.Visible && this.IsHandleCreated && this.Bounds.Width > 0 && this.Bounds.Height > 0) {
				location.X = this.Bounds.Left + this.Bounds.Width / 2;
				location.Y = this.Bounds.Top + this.Bounds.Height / 2;
			}
			Process proc = ProcessLauncher.Launch(externalToolPath, string.Empty, location, false);
			if (proc != null) externalToolProcesses.Add (proc);
		} catch { }
	}
}
}
