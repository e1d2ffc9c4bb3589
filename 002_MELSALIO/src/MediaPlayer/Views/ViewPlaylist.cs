/*
 * Shows the current playlist as a two-column list of name and folder, and turns menu, key, mouse
 * and drag-drop actions into Request* events that the hosting code handles for opening files,
 * playback and saving. Items to add are queued in m_oItemsAdd and moved into the list by a timer
 * in chunks, so a large batch reaches the list across several ticks. m_dStartAfterAdd holds an
 * index plus a fraction: once enough rows exist, the row at that index is selected and the
 * fraction becomes the play position. Previous and next follow the loop and shuffle options, keep
 * a shuffle history for going back, and skip entries whose file does not exist. Column widths are
 * kept as a percentage split, with m_bBusy guarding against re-entrant resize events.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using MELSALIO.MediaPlayer.Classes;
using MELSALIO.MediaPlayer.Classes.Delegates;
using MELSALIO.Classes.Localization;
using MELSALIO.MediaPlayer.Controls;
#endregion

namespace MELSALIO.MediaPlayer.Views
{
	/// <summary>
	/// Implements ILocalizeWindow so that OnLocalize can replace the header, hint, column and menu
	/// texts.
	/// </summary>
	public class ViewPlaylist : CustomPanel, ILocalizeWindow
	{
		#region Members

		private System.ComponentModel.IContainer components = null;

		#region MainMenu and ContextMenu

		/// <summary>
		/// The same context menu is attached to both the panel and the list view in the
		/// constructor, so it appears whether or not the list is visible.
		/// </summary>
		private MELSALIO.Controls.Strips.ContextMenuStripCustom contextMenuPlaylist;
		private ListViewPlaylist listViewItems;
		private ToolStripMenuItem contextPlaylistAddFiles;
		private ToolStripMenuItem contextPlaylistAddFolder;
		private ToolStripSeparator contextPlaylistSep1;
		private ToolStripMenuItem contextPlaylistRemoveSelected;
		private ToolStripMenuItem contextPlaylistRemoveAll;
		private ToolStripSeparator contextPlaylistSep2;
		private ToolStripMenuItem contextPlaylistProperties;

		#endregion

		#region Events: RequestPlaylist*

		/// <summary>
		/// Every event passes its payload in the sender argument and null EventArgs.
		/// RequestPlayerOpen gets a ParamsPlayerOpen or null, RequestPlaylistSave gets a
		/// MediaItems, and RequestPlaylistDrop gets whatever DragDrop.OnDragDrop returned.
		/// </summary>
		public event System.EventHandler RequestOpenFiles	= null;
		public event System.EventHandler RequestOpenFolder	= null;
		public event System.EventHandler RequestPlayerOpen	= null;
		public event System.EventHandler RequestPlayerPlay	= null;
		public event System.EventHandler RequestPlayerPause	= null;
		public event System.EventHandler RequestPlayerStop	= null;
		public event System.EventHandler RequestPlaylistSave	= null;
		public event System.EventHandler RequestPlaylistDrop	= null;

		#endregion

		/// <summary>
		/// Items waiting to be shown. Each timer tick takes rows from the head of this queue, and
		/// GetAllListItems appends whatever is left, so saving includes entries not yet displayed.
		/// </summary>
		private MediaItems m_oItemsAdd = new MediaItems();
		/// <summary>
		/// A Windows Forms timer, so its ticks run on the UI thread. It is enabled only by
		/// OnPlaylistAddItems and turns itself off once the queue is empty.
		/// </summary>
		private System.Windows.Forms.Timer m_oTimerAdd = new System.Windows.Forms.Timer();
		/// <summary>
		/// A value of -1 means nothing is pending. Otherwise the whole part is the row to select
		/// and the fraction is the start position; for example, 3.25 selects row 3 and opens it at
		/// 0.25.
		/// </summary>
		private double m_dStartAfterAdd = -1;
		/// <summary>
		/// Caps the number of rows moved per tick; 120 queued items take three ticks (50, 50, 20).
		/// </summary>
		private int m_nItemsAddAtTime = 50;

		private Random m_oRandom = new Random();
		/// <summary>
		/// Acts as a stack of the rows that were left by each shuffled next; OnPlaylistPrevious
		/// pops it.
		/// </summary>
		private List<int> m_arrShuffleHistory = new List<int>();

		/// <summary>
		/// Set while column widths are being changed in code, so that ColumnWidthChanged does not
		/// recompute the split from a width that was just assigned.
		/// </summary>
		private bool m_bBusy = false;
		/// <summary>
		/// Percentage of the usable width given to the first column, with the second column getting
		/// the rest. A user drag clamps it to between 10 and 90.
		/// </summary>
		private int m_nListColumnsWidth1 = 66;

		#endregion

		#region Properties

		public int MediaItemsCount { get { return this.listViewItems.Items.Count; } }

		#endregion

		#region Init / Localization

		public ViewPlaylist()
		{
			InitializeComponent();

			this.m_oBackColor1 = System.Drawing.Color.FromArgb(226, 235, 239);
			this.m_oBackColor2 = Imaging.InterpolateColor(this.m_oBackColor1, Color.Black, 0.2);

			this.m_sHeaderText = "Current Playlist";
			this.m_sTextText = "Click here to add media files...";

			// Both add items only raise request events; the host opens the dialogs and calls
			// OnPlaylistAddItems.
			this.contextPlaylistAddFiles.Click		+= new System.EventHandler(this.OnPlaylistAddFiles);
			this.contextPlaylistAddFolder.Click	+= new System.EventHandler(this.OnPlaylistAddFolder);
			this.contextPlaylistRemoveSelected.Click	+= new System.EventHandler(this.OnPlaylistRemoveSelection);
			this.contextPlaylistRemoveAll.Click		+= new System.EventHandler(this.OnPlaylistRemoveAll);
			this.contextPlaylistProperties.Click	+= new System.EventHandler(this.OnPlaylistProperties);

			this.ContextMenuStrip = this.contextMenuPlaylist;
			// Clicking the bare panel, which is exposed when the list is hidden because it is
			// empty, asks the host to add files.
			this.Click += new System.EventHandler(this.OnPlaylistAddFiles);

			// Held true while the columns are rebuilt, so the width-changed handler returns early
			// during setup.
			this.m_bBusy = true;
			this.listViewItems.ContextMenuStrip = this.contextMenuPlaylist;
			this.listViewItems.Columns.Clear();
			this.listViewItems.Columns.Add("Name", 200);
			this.listViewItems.Columns.Add("Path", 200);
			this.listViewItems.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnPlaylistKeyDown);
			this.listViewItems.MouseDoubleClick += new MouseEventHandler(this.listViewItems_MouseDoubleClick);
			this.listViewItems.SelectedItemChanged += new System.EventHandler(this.listViewItems_SelectedItemChanged);
			this.listViewItems.ColumnWidthChanged += new ColumnWidthChangedEventHandler(listViewItems_ColumnWidthChanged);
			this.m_bBusy = false;
			// Applies the default split once both columns exist and m_bBusy is cleared again.
			ResizeListColumns();

			this.AllowDrop = true;

			// Only the interval is set here; the timer starts when items are queued.
			this.m_oTimerAdd.Interval = 5;
			this.m_oTimerAdd.Tick += new System.EventHandler(this.timerAdd_Tick);
		}

		public void OnLocalize()
		{
			// If any lookup throws, the texts that were already assigned remain and the rest keep
			// their previous values. ResumeLayout sits outside the try, so it runs in either case.
			this.SuspendLayout();
			try
			{
				Localizer loc = Localizer.Main;

				this.m_sHeaderText = loc.Get("Forms-Main-Views-Playlist-Header", "Current Playlist");
				this.m_sTextText = loc.Get("Forms-Main-Views-Playlist-Text", "Click here to add media files...");
				this.listViewItems.Columns[0].Text = loc.Get("Forms-Main-Views-Playlist-Columns-Name", "Name");
				this.listViewItems.Columns[1].Text = loc.Get("Forms-Main-Views-Playlist-Columns-Path", "Path");
				this.contextPlaylistAddFiles.Text = loc.Get("Forms-Main-Views-Playlist-Menu-PlaylistAddFiles", "Add files to Playlist...");
				this.contextPlaylistAddFolder.Text  = loc.Get("Forms-Main-Views-Playlist-Menu-PlaylistAddFolder", "Add folder to Playlist...");
				this.contextPlaylistRemoveSelected.Text  = loc.Get("Forms-Main-Views-Playlist-Menu-PlaylistRemoveSelection", "Remove selected files from Playlist");
				this.contextPlaylistRemoveAll.Text  = loc.Get("Forms-Main-Views-Playlist-Menu-PlaylistRemoveAll", "Remove all files from Playlist");
				this.contextPlaylistProperties.Text  = loc.Get("Forms-Main-Views-Playlist-Menu-PlaylistProperties", "Properties...");
				this.Invalidate();
			}
			catch {}
			this.ResumeLayout();

		}

		#endregion

		#region Overrides

		protected override void OnClientSizeChanged(System.EventArgs e)
		{
			base.OnClientSizeChanged(e);
			// Keeps the percentage split when the panel is resized.
			ResizeListColumns();
			ResizeSeekControl();
		}

		protected override void OnDragEnter(System.Windows.Forms.DragEventArgs e)
		{
			base.OnDragEnter(e);
			Classes.DragDrop.OnDragEnter(e);
		}

		protected override void OnDragDrop(System.Windows.Forms.DragEventArgs e)
		{
			base.OnDragDrop(e);

			try
			{
				// Without a subscriber, the dropped data is not even read. A null result from the
				// helper means there was nothing usable to pass on.
				if (null == RequestPlaylistDrop) return;
				object o = Classes.DragDrop.OnDragDrop(e, this);
				if (null == o) return;

				RequestPlaylistDrop(o, null);
			}
			catch {}
		}

		#endregion

		#region Event handlers

		private void timerAdd_Tick(object sender, System.EventArgs e)
		{
			int nAddCount = 0;
			try
			{
				// Takes up to m_nItemsAddAtTime items from the head of the queue.
				nAddCount = Math.Min(m_nItemsAddAtTime, this.m_oItemsAdd.Count);
				this.listViewItems.BeginUpdate();

				for (int i = 0; i < nAddCount; i++)
				{
					// Add Items
					MediaItem mItem = this.m_oItemsAdd[i];
					ListViewItem li = new ListViewItem(mItem.Title);
					// Image 0 is used for audio items and image 1 for every other type.
					li.ImageIndex = (mItem.Type == MediaTypes.Audio ? 0 : 1);
					li.SubItems.Add (System.IO.Path.GetDirectoryName(mItem.Path));
					// Tag keeps the MediaItem, which the properties, search, navigation and save
					// paths read back.
					li.Tag = mItem;
					this.listViewItems.Items.Add(li);
				}
			}
			catch {}
			finally
			{
				// Runs even if building a row throws, so EndUpdate always pairs with BeginUpdate.
				this.listViewItems.EndUpdate();
				// The rows shown this tick are always the head of the queue, so dropping the first
				// nAddCount entries keeps queue order matching list order.
				if (nAddCount <= this.m_oItemsAdd.Count && nAddCount > 0)
					this.m_oItemsAdd.RemoveRange(0, nAddCount);

				ShowNoItemsMessage();

				// Pending start: if the queue is empty and the index is beyond the list, fall back
				// to row 0; otherwise wait for more ticks. For example, with 120 items and a start
				// of 75.4, the first tick shows 50 rows and waits, and the second shows 100 rows
				// and selects row 75.
				if (m_dStartAfterAdd >= 0)
				{
					// Start Play Selected
					if (this.m_oItemsAdd.Count < 1 && m_dStartAfterAdd >= this.listViewItems.Items.Count)
						m_dStartAfterAdd = 0;

					if (m_dStartAfterAdd < this.listViewItems.Items.Count)
					{
						// The selection handler reads m_dStartAfterAdd to get the fractional
						// position, so the value is cleared only after SelectItem.
						this.listViewItems.SelectItem((int) m_dStartAfterAdd, true);
						m_dStartAfterAdd = -1;
					}
				}

				// Stops ticking once the queue is drained; a later OnPlaylistAddItems enables the
				// timer again.
				if (this.m_oItemsAdd.Count < 1)
					m_oTimerAdd.Enabled = false;
			}
		}

		/// <summary>
		/// The sender is expected to be the chosen MediaItem. Anything else, including null, asks
		/// the host to open nothing, and an empty path is ignored.
		/// </summary>
		void listViewItems_SelectedItemChanged(object sender, System.EventArgs e)
		{
			if (this.RequestPlayerOpen == null)
				return;
			try
			{
				if (sender == null || sender.GetType() != typeof(MediaItem))
				{
					this.RequestPlayerOpen(null, null);
				}
				else
				{
					string s = ((MediaItem)sender).Path;
					if (s.Length < 1)
						return;
					double position = 0;
					// The fraction of a pending start becomes the position, for example 75.4 gives
					// about 0.4; a normal selection opens at 0.
					if (m_dStartAfterAdd >= 0)
						position = Math.Abs(m_dStartAfterAdd - Math.Floor(m_dStartAfterAdd));

					this.RequestPlayerOpen(new ParamsPlayerOpen(s, position), null);
				}
			}
			catch {}

		}


		private void listViewItems_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// A double-click is handled exactly like pressing Return in the list.
			this.OnPlaylistKeyDown(this.listViewItems, new KeyEventArgs(Keys.Return));
		}

		private void listViewItems_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			// m_bBusy also screens out the events raised by ResizeListColumns assigning widths.
			if (m_bBusy || listViewItems.Columns.Count < 1 || e.ColumnIndex < 0)
				return;
			int nUsableWidth = listViewItems.Width - SystemInformation.VerticalScrollBarWidth - 4;

			// Converts the dragged width to a percentage of the usable width. For example, with
			// 400 usable pixels, dragging column 0 to 300 gives 75, and dragging column 1 to 300
			// gives the first column 25.
			int n = (100 * listViewItems.Columns[e.ColumnIndex].Width) / nUsableWidth;
			n = Math.Min(90, Math.Max(10, n));
			if (e.ColumnIndex == 0)
				m_nListColumnsWidth1 = n;
			else if (e.ColumnIndex == 1)
				m_nListColumnsWidth1 = 100 - n;
			// Refits both columns so that together they fill the usable width.
			ResizeListColumns();
		}

		#endregion

		#region Event proxies

		public void OnPlaylistOptionsLoad(object sender, System.EventArgs e)
		{
			string path;
			try
			{
				if (Options.Main.PlaylistAutoSave)
				{
					// Set before queueing so the timer selects the saved row and position after
					// loading. bStartPlay is false here so that this value is not overwritten with
					// 0.
					this.m_dStartAfterAdd = Options.Main.PlaylistMediaPosition;
					path = Application.ExecutablePath + ".Playlist.m3u";
					// A string sender overrides the default file, which sits next to the
					// executable.
					if (sender != null && sender.GetType() == typeof(string))
						path = (string)sender;

					MediaItems oMedia = new MediaItems();
					oMedia.AddItem(path);
					// Replaces the current list and queue with the single playlist path.
					this.OnPlaylistAddItems(oMedia, true, false);
				}
			}
			catch {}
		}

		public void OnPlaylistOptionsSave(object sender, System.EventArgs e)
		{
			string path;
			try
			{
				if (Options.Main.PlaylistAutoSave)
				{
					// The selected index is saved as the whole part; the fractional part is the
					// position that the player saves, and is kept.
					Options.Main.PlaylistMediaPosition = this.listViewItems.SelectedIndex + (Options.Main.PlaylistMediaPosition - Math.Floor(Options.Main.PlaylistMediaPosition));

					path = Application.ExecutablePath + ".Playlist.m3u";
					if (sender != null && sender.GetType() == typeof(string))
						path = (string)sender;

					// Entries still queued by a batch being added are saved too.
					MediaItems oMedia = this.GetAllListItems();

					Classes.IO.SaveM3U(oMedia, path, false, true);
				}
			}
			catch {}
		}

		public void OnPlaylistAddFiles(object sender, System.EventArgs e)
		{
			if (null != RequestOpenFiles)
				RequestOpenFiles(this, null);
		}

		public void OnPlaylistAddFolder(object sender, System.EventArgs e)
		{
			if (null != RequestOpenFolder)
				RequestOpenFolder(this, null);
		}

		public void OnPlaylistSave(object sender, System.EventArgs e)
		{
			// Sends the shown rows plus the still-queued items as the sender.
			if (null != RequestPlaylistSave)
				RequestPlaylistSave(this.GetAllListItems(), null);
		}

		public void OnPlaylistRemoveSelection(object sender, System.EventArgs e)
		{
			try
			{
				List<int> arSelected = this.listViewItems.GetSelectedIndices();
				if (arSelected.Count < 1)
					return;

				// Whether to confirm depends on the count and the two options. No is the default
				// button, so pressing Enter cancels.
				if ((arSelected.Count == 1 && Options.Main.ConfirmPlaylistDelete1) || (arSelected.Count > 1 && Options.Main.ConfirmPlaylistDeleteN))
				{
					string title = Localizer.Main.Get("Messages-Titles-Confirm", "Confirmation");
					string text = Localizer.Main.Get("Messages-Content-PlaylistRemoveSelection", "Are you sure you want to delete #ITEMS# selected file(s) from Current Playlist?");
					text = text.Replace("#ITEMS#", arSelected.Count.ToString());

					if (MessageBox.Show(text, title, 
						MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, 
						MessageBoxDefaultButton.Button2) != DialogResult.Yes)
						return;
				}

				// The row at SelectedIndex is kept by reference because removal shifts indices,
				// and its new index is looked up afterwards.
				ListViewItem liPrev = null;
				if (this.listViewItems.SelectedIndex >= 0 && this.listViewItems.SelectedIndex < this.listViewItems.Items.Count)
					liPrev = this.listViewItems.Items[this.listViewItems.SelectedIndex];

				bool bIsDeletingSelected = false;
				for (int i = 0; i < arSelected.Count; i++)
				{
					if (arSelected[i] == this.listViewItems.SelectedIndex)
					{
						bIsDeletingSelected = true;
						break;
					}
				}

				listViewItems.BeginUpdate();
				// Removing from the end of the index list keeps the earlier indices valid, which
				// requires GetSelectedIndices to return them in ascending order.
				for (int i = arSelected.Count - 1; i >= 0; i--)
					this.listViewItems.Items.RemoveAt(arSelected[i]);

				// Focus moves to the first removed position, clamped to the last row. For example,
				// removing rows 8 and 9 of 10 gives min(8, 7) = 7. An emptied list gives -1.
				int nCorrectIndex = Math.Min(arSelected[0], this.listViewItems.Items.Count - 1);
				if (nCorrectIndex >= 0)
				{
					this.listViewItems.Items[nCorrectIndex].Selected = true;
					this.listViewItems.Items[nCorrectIndex].Focused = true;
					this.listViewItems.EnsureVisible(nCorrectIndex);
				}

				// If the row at SelectedIndex was removed, the row that took the first removed
				// position is selected instead. Otherwise the old row is restored at its new
				// index.
				if (bIsDeletingSelected)
					this.listViewItems.SelectItem(nCorrectIndex, false);
				else
				{
					int nPrevIndex = (liPrev != null) ? this.listViewItems.Items.IndexOf(liPrev) : -1;
					if (nPrevIndex >= 0 && nPrevIndex < this.listViewItems.Items.Count)
						this.listViewItems.SelectedIndex = nPrevIndex;
					else
						this.listViewItems.SelectItem(nCorrectIndex, false);
				}
			}
			catch {}

			// Sits outside the try so that an exception after BeginUpdate still ends the update.
			// The early returns all happen before BeginUpdate.
			this.listViewItems.EndUpdate();
			ShowNoItemsMessage();
		}

		public void OnPlaylistRemoveAll(object sender, System.EventArgs e)
		{
			try
			{
				if (this.listViewItems.Items.Count < 1)
					return;

				// Uses the same confirmation rules as removing a selection, based on the total row
				// count.
				if ((this.listViewItems.Items.Count == 1 && Options.Main.ConfirmPlaylistDelete1) || (this.listViewItems.Items.Count > 1 && Options.Main.ConfirmPlaylistDeleteN))
				{
				string title = Localizer.Main.Get("Messages-Titles-Confirm", "Confirmation");
				string text = Localizer.Main.Get("Messages-Content-PlaylistRemoveAll", "Are you sure you want to remove all files from Current Playlist?");

					if (MessageBox.Show(text, title, 
						MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, 
						MessageBoxDefaultButton.Button2) != DialogResult.Yes)
						return;
				}

				// Entries still queued by a batch being added go as well.
				this.m_oItemsAdd.Clear();
				listViewItems.BeginUpdate();
				this.listViewItems.Items.Clear();
				listViewItems.EndUpdate();
				// Index -1 clears the current item.
				this.listViewItems.SelectItem(-1, false);
			}
			catch {}

			ShowNoItemsMessage();
		}

		public void OnPlaylistPrevious(object sender, System.EventArgs e)
		{
			try
			{
				// With fewer than two rows there is nowhere else to go.
				if (this.listViewItems.Items.Count < 2)
					return;

				int n = 0;
				if (Options.Main.PlaylistShuffle)
				{
					if (m_arrShuffleHistory.Count < 1)
						n = m_oRandom.Next(listViewItems.Items.Count);
					else
					{
						// Pops entries until one is still in range, because the list may have
						// shrunk since the entry was recorded. An empty or exhausted history falls
						// back to a random row.
						while (m_arrShuffleHistory.Count > 0)
						{
							n = m_arrShuffleHistory[m_arrShuffleHistory.Count - 1];
							m_arrShuffleHistory.RemoveAt(m_arrShuffleHistory.Count - 1);

							if (n < 0 || n >= listViewItems.Items.Count)
								continue;
							break;
						}
						if (n < 0 || n >= listViewItems.Items.Count)
							n = m_oRandom.Next(listViewItems.Items.Count);
					}
				}
				else
				{
					if (Options.Main.PlaylistLoop)
						n = (listViewItems.SelectedIndex - 1 + listViewItems.Items.Count) % listViewItems.Items.Count;
					else
						n = Math.Max(listViewItems.SelectedIndex - 1, 0);
				}

				if (n < 0 || n >= this.listViewItems.Items.Count || n == this.listViewItems.SelectedIndex)
					return;
				int nWanted = n;
				// Walks backwards from n, wrapping round, to the first row whose file exists.
				n = PlaylistAccurateFindNext(n, -1);
				// Without loop or shuffle, skipping missing files does not wrap round to the end.
				if (!Options.Main.PlaylistShuffle && !Options.Main.PlaylistLoop && n > nWanted)
					return;
				if (n < 0 || n >= this.listViewItems.Items.Count || n == this.listViewItems.SelectedIndex)
					return;
				this.listViewItems.SelectItem(n, false);

			}
			catch {}
		}

		public void OnPlaylistNext(object sender, System.EventArgs e)
		{
			try
			{
				if (this.listViewItems.Items.Count < 2)
					return;

				int n = 0;
				if (Options.Main.PlaylistShuffle)
				{
					// Redraws until the pick differs from the current row. This ends because there
					// are at least two rows.
					n = m_oRandom.Next(listViewItems.Items.Count);
					while (n == listViewItems.SelectedIndex)
						n = m_oRandom.Next(listViewItems.Items.Count);
				}
				else
				{
					if (Options.Main.PlaylistLoop)
						n = (listViewItems.SelectedIndex + 1) % listViewItems.Items.Count;
					else
						n = Math.Min(listViewItems.SelectedIndex + 1, listViewItems.Items.Count - 1);
				}

				if (n < 0 || n >= this.listViewItems.Items.Count || n == this.listViewItems.SelectedIndex)
					return;
				int nWanted = n;
				// Walks forwards from n, wrapping round, to the first row whose file exists.
				n = PlaylistAccurateFindNext(n, +1);
				// Without loop or shuffle, skipping missing files does not wrap round to the start.
				if (!Options.Main.PlaylistShuffle && !Options.Main.PlaylistLoop && n < nWanted)
					return;
				if (n < 0 || n >= this.listViewItems.Items.Count || n == this.listViewItems.SelectedIndex)
					return;
				// Only a shuffled move that actually happens is recorded, so that
				// OnPlaylistPrevious can return to the row that was left.
				if(Options.Main.PlaylistShuffle)
					m_arrShuffleHistory.Add(listViewItems.SelectedIndex);
				this.listViewItems.SelectItem(n, false);

			}
			catch {}
		}

		public void OnPlaylistPlay(object sender, System.EventArgs e)
		{
			if (null != RequestPlayerPlay)
				RequestPlayerPlay(this, null);
		}

		public void OnPlaylistPause(object sender, System.EventArgs e)
		{
			if (null != RequestPlayerPause)
				RequestPlayerPause(this, null);
		}

		public void OnPlaylistStop(object sender, System.EventArgs e)
		{
			if(null != RequestPlayerStop)
				RequestPlayerStop(this, null);
		}

		public void OnPlaylistProperties(object sender, System.EventArgs e)
		{
			try
			{
				// Prefers the focused row and falls back to the first selected row. Only a
				// MediaItem tag with a non-empty path opens the shell properties dialog.
				ListViewItem li = this.listViewItems.FocusedItem;
				if(li == null && this.listViewItems.SelectedItems.Count > 0)
					li = this.listViewItems.SelectedItems[0];

				if (li == null || li.Tag == null || li.Tag.GetType() != typeof(MediaItem))
					return;
				string path = ((MediaItem)li.Tag).Path;
				if (path.Length < 1)
					return;
				MELSALIO.IO.File.ShellOperations.ShowPropertiesDiaog(path);
			}
			catch {}
		}

		public void OnPlaylistSearch(object sender, System.EventArgs e)
		{
			try
			{
				if (this.listViewItems.Items.Count < 1)
					return;

				List<string> arStrings = new List<string>();
				if (arStrings.Count < 1)
					return;
				int nStep = 1;
				// A bool sender gives the direction: true searches forward and false searches
				// backward.
				if (sender != null && sender.GetType() == typeof(bool))
					nStep = ((bool)sender ? +1 : -1);

				int nStarterIndex = -1;
				if (null != listViewItems.FocusedItem)
					nStarterIndex = listViewItems.FocusedItem.Index;
				else if (listViewItems.SelectedIndices.Count > 0)
					nStarterIndex = listViewItems.SelectedIndices[0];

				// Begins one step past the focused or selected row. For example, with 5 rows, no
				// row and a forward step, (-1 + 1 + 5) % 5 = 0.
				nStarterIndex = (nStarterIndex + nStep + listViewItems.Items.Count) % listViewItems.Items.Count;

				for (int i = 0; i < listViewItems.Items.Count; i++)
				{
					// Adding 3 * count keeps the dividend positive when nStep is -1, so the index
					// wraps around backwards.
					int n = ((3 * listViewItems.Items.Count) + nStarterIndex + (nStep * i)) % listViewItems.Items.Count;
					try
					{
						if (listViewItems.Items[n].Tag == null)
							continue;
						MediaItem mi = (MediaItem) listViewItems.Items[n].Tag;
						if (!mi.FindStrings(arStrings))
							continue;

						this.listViewItems.SelectedIndices.Clear();
						this.listViewItems.SelectedIndices.Add(n);
						this.listViewItems.Items[n].Focused = true;
						this.listViewItems.EnsureVisible(n);
						break;
					}
					catch {};
				}
			}
			catch {}
		}

		public void OnPlaylistKeyDown(object sender, KeyEventArgs e)
		{
			// F3, Ctrl+Right and Ctrl+Down search forward, while Shift+F3, Ctrl+Left and Ctrl+Up
			// search backward. These work whatever has focus.
			if(
				(e.KeyCode == Keys.F3 && (!e.Control && !e.Alt && !e.Shift)) ||
				(e.KeyCode == Keys.Right && e.Control && (!e.Alt && !e.Shift)) ||
				(e.KeyCode == Keys.Down && e.Control && (!e.Alt) && (!e.Shift)))
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				this.OnPlaylistSearch(true, null);
			}
			else
			{
				if (
					(e.KeyCode == Keys.F3 && (!e.Control && !e.Alt && e.Shift)) ||
					(e.KeyCode == Keys.Left && e.Control && (!e.Alt) && (!e.Shift)) ||
					(e.KeyCode == Keys.Up && e.Control && (!e.Alt) && (!e.Shift)))
				{
					e.Handled = true;
					e.SuppressKeyPress = true;
					this.OnPlaylistSearch(false, null);
				}
			}

			// Return, Alt+Return, Delete and Ctrl+A act only when they come from the list or the
			// list has focus. Return plays the first selected row.
			if (sender == this.listViewItems || this.listViewItems.Focused)
			{
				if (e.KeyCode == Keys.Return && !e.Control && !e.Alt && !e.Shift)
				{
					e.Handled = true;
					e.SuppressKeyPress = true;
					if (this.listViewItems.SelectedIndices.Count > 0)
						this.listViewItems.SelectItem(this.listViewItems.SelectedIndices[0], false);
				}
				else if (e.KeyCode == Keys.Return && !e.Control && e.Alt && !e.Shift)
				{
					e.Handled = true;
					e.SuppressKeyPress = true;
					this.OnPlaylistProperties(this, null);
				}
				else if (e.KeyCode == Keys.Delete && !e.Control && !e.Alt && !e.Shift)
				{
					e.Handled = true;
					e.SuppressKeyPress = true;
					this.OnPlaylistRemoveSelection(this, null);
				}
				else if (e.KeyCode == Keys.A && e.Control && !e.Alt && !e.Shift)
				{
					e.Handled = true;
					e.SuppressKeyPress = true;
					listViewItems.BeginUpdate();
					for (int n = 0; n < listViewItems.Items.Count; n++)
						this.listViewItems.Items[n].Selected = true;
					listViewItems.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Only queues the items, and the timer shows them. With bClearList set, both the queue and
		/// the list are emptied first. bStartPlay picks row 0, which is the first new item only
		/// when the list was cleared.
		/// </summary>
		public void OnPlaylistAddItems(MediaItems arItems, bool bClearList, bool bStartPlay)
		{
			try
			{
				// Replacing the list also drops the entries still queued from an earlier batch.
				if (bClearList) this.m_oItemsAdd.Clear();
				this.m_oItemsAdd.AddRange(arItems);
				if (bClearList) listViewItems.Items.Clear();

				if (bStartPlay) this.m_dStartAfterAdd = 0;
				m_oTimerAdd.Enabled = true;
			}
			catch {}
		}

		public void OnPlaylistLoop(bool bLoop)
		{
			try
			{
				// Only stores the option; OnPlaylistPrevious and OnPlaylistNext read it on each
				// call.
				Options.Main.PlaylistLoop = bLoop;
			}
			catch {}
		}

		public void OnPlaylistShuffle(bool bShuffle)
		{
			try
			{
				Options.Main.PlaylistShuffle = bShuffle;
			}
			catch {}
		}

		#endregion

		#region Misc

		private void ShowNoItemsMessage()
		{
			// Hides the list when it is empty, exposing the panel, whose Click requests files.
			listViewItems.Visible = (this.listViewItems.Items.Count > 0);
		}

		#endregion


		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			// The add timer is no component of the container.
			if( disposing )
				m_oTimerAdd.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.listViewItems = new ListViewPlaylist();
			this.contextMenuPlaylist = new MELSALIO.Controls.Strips.ContextMenuStripCustom(this.components);
			this.contextPlaylistAddFiles = new System.Windows.Forms.ToolStripMenuItem();
			this.contextPlaylistAddFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.contextPlaylistSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.contextPlaylistRemoveSelected = new System.Windows.Forms.ToolStripMenuItem();
			this.contextPlaylistRemoveAll = new System.Windows.Forms.ToolStripMenuItem();
			this.contextPlaylistSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.contextPlaylistProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuPlaylist.SuspendLayout();
			this.SuspendLayout();
			// 
			// listViewItems
			// 
			this.listViewItems.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewItems.FullRowSelect = true;
			this.listViewItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listViewItems.HideSelection = false;
			this.listViewItems.Location = new System.Drawing.Point(0, 1);
			this.listViewItems.Name = "listViewItems";
			this.listViewItems.SelectedIndex = -1;
			this.listViewItems.ShowGroups = false;
			this.listViewItems.Size = new System.Drawing.Size(500, 298);
			this.listViewItems.TabIndex = 9;
			this.listViewItems.UseCompatibleStateImageBehavior = false;
			this.listViewItems.View = System.Windows.Forms.View.Details;
			// 
			// contextMenuPlaylist
			// 
			this.contextMenuPlaylist.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextPlaylistAddFiles,
            this.contextPlaylistAddFolder,
            this.contextPlaylistSep1,
            this.contextPlaylistRemoveSelected,
            this.contextPlaylistRemoveAll,
            this.contextPlaylistSep2,
            this.contextPlaylistProperties});
			this.contextMenuPlaylist.Name = "contextMenuStrip1";
			this.contextMenuPlaylist.Size = new System.Drawing.Size(237, 148);
			// 
			// contextPlaylistAddFiles
			// 
			this.contextPlaylistAddFiles.Image = global::MELSALIO.MediaPlayer.Properties.Resources.AddFile16;
			this.contextPlaylistAddFiles.Name = "contextPlaylistAddFiles";
			this.contextPlaylistAddFiles.Size = new System.Drawing.Size(236, 22);
			this.contextPlaylistAddFiles.Text = "Add files to Playlist...";
			// 
			// contextPlaylistAddFolder
			// 
			this.contextPlaylistAddFolder.Image = global::MELSALIO.MediaPlayer.Properties.Resources.AddFolder16;
			this.contextPlaylistAddFolder.Name = "contextPlaylistAddFolder";
			this.contextPlaylistAddFolder.Size = new System.Drawing.Size(236, 22);
			this.contextPlaylistAddFolder.Text = "Add folder to Playlist...";
			// 
			// contextPlaylistSep1
			// 
			this.contextPlaylistSep1.Name = "contextPlaylistSep1";
			this.contextPlaylistSep1.Size = new System.Drawing.Size(233, 6);
			// 
			// contextPlaylistRemoveSelected
			// 
			this.contextPlaylistRemoveSelected.Image = global::MELSALIO.MediaPlayer.Properties.Resources.DeleteFile16;
			this.contextPlaylistRemoveSelected.Name = "contextPlaylistRemoveSelected";
			this.contextPlaylistRemoveSelected.Size = new System.Drawing.Size(236, 22);
			this.contextPlaylistRemoveSelected.Text = "Remove selected files from Playlist";
			// 
			// contextPlaylistRemoveAll
			// 
			this.contextPlaylistRemoveAll.Image = global::MELSALIO.MediaPlayer.Properties.Resources.DeleteAllFiles16;
			this.contextPlaylistRemoveAll.Name = "contextPlaylistRemoveAll";
			this.contextPlaylistRemoveAll.Size = new System.Drawing.Size(236, 22);
			this.contextPlaylistRemoveAll.Text = "Remove all files from Playlist";
			// 
			// contextPlaylistSep2
			// 
			this.contextPlaylistSep2.Name = "contextPlaylistSep2";
			this.contextPlaylistSep2.Size = new System.Drawing.Size(233, 6);
			// 
			// contextPlaylistProperties
			// 
			this.contextPlaylistProperties.Image = global::MELSALIO.MediaPlayer.Properties.Resources.Properties;
			this.contextPlaylistProperties.Name = "contextPlaylistProperties";
			this.contextPlaylistProperties.Size = new System.Drawing.Size(236, 22);
			this.contextPlaylistProperties.Text = "Properties...";
			// 
			// ViewPlaylist
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listViewItems);
			this.Name = "ViewPlaylist";
			this.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
			this.Size = new System.Drawing.Size(500, 300);
			this.contextMenuPlaylist.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion



		/// <summary>
		/// Returns the shown rows in display order, followed by the items still queued. Each Tag is
		/// cast to MediaItem.
		/// </summary>
		MediaItems GetAllListItems()
		{
			MediaItems arOut = new MediaItems();
			for (int i = 0; i < this.listViewItems.Items.Count; i++)
				arOut.Add((MediaItem) this.listViewItems.Items[i].Tag);

			// Add Awaited
			arOut.AddRange(this.m_oItemsAdd);

			return arOut;
		}

		int PlaylistAccurateFindNext(int nStartIndex, int nStep)
		{
			try
			{
				int nCount = this.listViewItems.Items.Count;
				if (nCount < 1)
					return -1;

				// Adding 4 * count keeps the dividend non-negative when stepping by -1. For
				// example, with 5 rows, a start of 1 and a step of -1, the rows visited are 1, 0,
				// 4, 3 and 2.
				nStartIndex += (nCount * 4);
				for (int i = 0; i < nCount; i++)
				{
					int n = (nStartIndex + (i * nStep)) % nCount;
					if (listViewItems.Items[n].Tag == null)
						continue;
					MediaItem mItem = (MediaItem)listViewItems.Items[n].Tag;
					// Checks File.Exists on each candidate, so a walk over many missing files
					// touches the disk once per row.
					if (mItem == null || !System.IO.File.Exists(mItem.Path))
						continue;
					return n;
				}
			}
			catch {}
			// Returns -1 when the list is empty, no file exists, or an error occurs; callers treat
			// -1 as nothing to select.
			return -1;
		}

		void ResizeSeekControl()
		{
		}

		void ResizeListColumns()
		{
			// m_bBusy doubles as a re-entry guard, since assigning the widths raises
			// ColumnWidthChanged.
			if (this.listViewItems.Columns.Count < 2)
				return;
			if (m_bBusy)
				return;
			m_bBusy = true;

			int nUsableWidth = listViewItems.Width - SystemInformation.VerticalScrollBarWidth - 4;

			// The result uses integer percentages. For example, 400 usable pixels at 66 gives 264
			// and 136. Zero or negative widths are skipped when the control is very narrow.
			int w0 = (nUsableWidth * m_nListColumnsWidth1) / 100, w1 = (nUsableWidth * (100 - m_nListColumnsWidth1)) / 100;
			if (w0 > 0)
				listViewItems.Columns[0].Width = w0;
			if (w1 > 0)
				listViewItems.Columns[1].Width = w1;

			m_bBusy = false;
		}
	}
}
