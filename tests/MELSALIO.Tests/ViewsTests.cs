using System;
using System.Linq;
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
