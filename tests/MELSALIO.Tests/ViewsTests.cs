using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MELSALIO.MediaPlayer.Classes;
using MELSALIO.MediaPlayer.Controls;
using MELSALIO.MediaPlayer.Views;
using Xunit;
using static MELSALIO.Tests.TestMedia;

namespace MELSALIO.Tests
{
	public class ViewsTests
	{
		static MediaItems Items(string sPrefix, int nCount)
		{
			MediaItems arItems = new MediaItems();
			for (int i = 0; i < nCount; i++)
				arItems.Add(new MediaItem("/missing/" + sPrefix + i + ".mp3"));
			return arItems;
		}

		[Fact]
		public void LibraryRerunsItsFilterAtOnceInBatchesAndLoadsAddedItems()
		{
			using (ViewLibrary oView = new ViewLibrary())
			{
				ListViewLibrary oList = Field<ListViewLibrary>(oView, "listViewItems");
				MediaInfoAsyncLoader oLoader = Field<MediaInfoAsyncLoader>(oView, "m_oInfoLoader");

				// Adding reruns the filter directly, without the typing pause, one batch of 5000 at a time.
				oView.OnLibraryAddItems(Items("a", 5001));
				Assert.Equal(5000, oList.MediaItemsGetCount());

				// Items added while that pass runs still start the loader.
				lock (oLoader)
				{
					oLoader.Stop();
					oView.OnLibraryAddItems(Items("b", 1));
					Assert.NotEqual(-1, oLoader.CurrentIndex);
					oLoader.Active = false;
				}
			}
		}
	
		[Fact]
		public void LibraryListsAPathOnceAndAFilterKeepsItemsHoldingEveryWord()
		{
			using (ViewLibrary oView = new ViewLibrary())
			{
				ListViewLibrary oList = Field<ListViewLibrary>(oView, "listViewItems");
				oView.OnLibraryAddItems(new MediaItems { new MediaItem("/music/Rock/news.mp3"), new MediaItem("/music/Rock/queen.mp3") });
				oView.OnLibraryAddItems(new MediaItems { new MediaItem("/music/Rock/news.mp3"), new MediaItem("/music/Pop/news.mp3") });
				int nListed = oList.MediaItemsGetCount();

				// The main window's search box, after its typing pause.
				oView.OnLibraryFilter(new ToolStripTextBox { Text = " rock  NEWS" }, EventArgs.Empty);
				WaitFor(() => !Field<System.Windows.Forms.Timer>(oView, "m_oTimerFilter").Enabled, 5000);
				oView.OnLibraryClose();

				Assert.Equal(3, nListed);
				Assert.Equal(1, oList.MediaItemsGetCount());
				Assert.Equal("/music/Rock/news.mp3", oList.MediaItemsGetAt(0).Path);
			}
		}

		[Fact]
		public void LibraryRowsAreRepaintedWithWhatTheLoaderRead()
		{
			string sDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(sDir);
			try
			{
				MediaItems arItems = new MediaItems();
				for (int i = 0; i < 3; i++)
					arItems.Add(new MediaItem(WriteMP3(Path.Combine(sDir, i + ".mp3"))));
				using (Form oForm = new Form())
				using (ViewLibrary oView = new ViewLibrary { Dock = DockStyle.Fill })
				{
					oForm.Controls.Add(oView);
					oForm.Show();
					ListViewLibrary oList = Field<ListViewLibrary>(oView, "listViewItems");
					MediaInfoAsyncLoader oLoader = Field<MediaInfoAsyncLoader>(oView, "m_oInfoLoader");

					// The loader reads all three between two ticks, and the painting settles; then the tick comes.
					Field<System.Windows.Forms.Timer>(oView, "m_oTimerInfo").Enabled = false;
					oView.OnLibraryAddItems(arItems);
					WaitFor(() => oLoader.CurrentIndex == -1 && arItems.All(o => o.Info != null) && !Field<System.Windows.Forms.Timer>(oView, "m_oTimerFilter").Enabled, 5000);
					WaitFor(() => false, 500);
					List<int> arPainted = new List<int>();
					oList.RetrieveVirtualItem += (sender, e) => arPainted.Add(e.ItemIndex);
					typeof(ViewLibrary).GetMethod("OnTimerInfoTick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oView, new object[] { null, EventArgs.Empty });
					WaitFor(() => arPainted.Contains(0), 5000);

					oView.OnLibraryClose();
					Assert.Contains(0, arPainted);
					Assert.Equal(new[] { "00:10", "Band" }, new[] { oList.Items[0].SubItems[2].Text, oList.Items[0].SubItems[3].Text });
				}
			}
			finally
			{
				Directory.Delete(sDir, true);
			}
		}

		[Fact]
		public void PlaylistReplacesQueuedItemsSavesMediaItemsAndSplitsItsColumns()
		{
			using (ViewPlaylist oView = new ViewPlaylist())
			{
				ListViewPlaylist oList = Field<ListViewPlaylist>(oView, "listViewItems");
				int nWidth = oList.Width - SystemInformation.VerticalScrollBarWidth - 4;
				Assert.Equal(nWidth * 66 / 100, oList.Columns[0].Width);

				// A replacing batch drops what an earlier batch still had queued.
				oView.OnPlaylistAddItems(Items("old", 3), false, false);
				oView.OnPlaylistAddItems(Items("new", 2), true, false);
				object oSaved = null;
				oView.RequestPlaylistSave += (sender, e) => oSaved = sender;
				oView.OnPlaylistSave(null, EventArgs.Empty);
				MediaItems arSaved = Assert.IsType<MediaItems>(oSaved);
				Assert.Equal(new[] { "new0.mp3", "new1.mp3" }, arSaved.Select(i => i.Title).ToArray());

				// Remove all drops what a batch still had queued as well.
				Options.Main.ConfirmPlaylistDeleteN = false;
				oView.OnPlaylistAddItems(Items("more", 60), false, false);
				WaitFor(() => oList.Items.Count >= 50, 5000);
				oView.OnPlaylistRemoveAll(null, EventArgs.Empty);
				WaitFor(() => false, 200);
				Options.Main = new Options();
				Assert.Empty(oList.Items);
			}
		}
	
		[Fact]
		public void PlaylistKeepsThePlayingRowMarkedWhenARowAboveGoes()
		{
			string sDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(sDir);
			Options.Main.ConfirmPlaylistDelete1 = false;
			try
			{
				MediaItems arItems = new MediaItems();
				for (int i = 0; i < 5; i++)
					arItems.Add(new MediaItem(WriteWav(Path.Combine(sDir, i + ".wav"), 100)));
				using (ViewPlaylist oView = new ViewPlaylist())
				{
					ListViewPlaylist oList = Field<ListViewPlaylist>(oView, "listViewItems");
					oView.OnPlaylistAddItems(arItems, true, false);
					WaitFor(() => oList.Items.Count == 5, 5000);
					List<object> arOpened = new List<object>();
					oList.SelectedItemChanged += (sender, e) => arOpened.Add(sender);
					oList.SelectItem(2, false);
					oList.Items[0].Selected = true;

					oView.OnPlaylistRemoveSelection(null, EventArgs.Empty);

					Assert.Equal(1, oList.SelectedIndex);
					Assert.True(oList.Items[1].Font.Bold);
					Assert.False(oList.Items[2].Font.Bold);
					oView.OnPlaylistNext(null, EventArgs.Empty);
					Assert.Same(arItems[3], arOpened.Last());

					// Without loop, a missing last file ends the list instead of going round to the first.
					Options.Main.PlaylistLoop = false;
					File.Delete(arItems[4].Path);
					oView.OnPlaylistNext(null, EventArgs.Empty);
					Assert.Same(arItems[3], arOpened.Last());
				}
			}
			finally
			{
				Options.Main = new Options();
				Directory.Delete(sDir, true);
			}
		}

		[Fact]
		public void PlaylistRowAndPlayerPositionAreSavedTogether()
		{
			string sFile = System.IO.Path.GetTempFileName();
			Options.Main.PlaylistAutoSave = true;
			try
			{
				using (ViewPlaylist oPlaylist = new ViewPlaylist())
				using (ViewPlayer oPlayer = new ViewPlayer())
				{
					Options.Main.PlaylistMediaPosition = 0.25;
					Field<ListViewPlaylist>(oPlaylist, "listViewItems").SelectedIndex = 2;
					oPlaylist.OnPlaylistOptionsSave(sFile, EventArgs.Empty);
					Assert.Equal(2.25, Options.Main.PlaylistMediaPosition);

					// Entries still waiting to be listed are saved as well.
					oPlaylist.OnPlaylistAddItems(Items("queued", 60), false, false);
					WaitFor(() => Field<ListViewPlaylist>(oPlaylist, "listViewItems").Items.Count >= 50, 5000);
					oPlaylist.OnPlaylistOptionsSave(sFile, EventArgs.Empty);
					Assert.Equal(60, File.ReadAllLines(sFile).Count(s => s.StartsWith("/missing/")));

					// Nothing is open, so the player's part is 0 and the row stays.
					oPlayer.OnPlayerOptionsSave(null, EventArgs.Empty);
					oPlayer.OnPlayerClose();
					Assert.Equal(2.0, Options.Main.PlaylistMediaPosition);
				}
			}
			finally
			{
				Options.Main = new Options();
				System.IO.File.Delete(sFile);
			}
		}
	
		[Fact]
		public void PlayerHookHearsTheKeyboard()
		{
			using (ViewPlayer oPlayer = new ViewPlayer())
			{
				MELSALIO.Classes.Hooks.UserActivityHook oHook = Field<MELSALIO.Classes.Hooks.UserActivityHook>(oPlayer, "m_oHook");
				int nKeys = 0;
				oHook.KeyDown += (sender, e) => nKeys++;
				Message oMessage = Message.Create(IntPtr.Zero, 0x104, (IntPtr)Keys.Return, IntPtr.Zero);
				oHook.PreFilterMessage(ref oMessage);
				oPlayer.OnPlayerClose();
				Assert.Equal(1, nKeys);
			}
		}
	}
}
