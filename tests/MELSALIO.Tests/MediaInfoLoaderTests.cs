using System;
using System.IO;
using MELSALIO.MediaPlayer.Classes;
using Xunit;
using static MELSALIO.Tests.TestMedia;

namespace MELSALIO.Tests
{
	public class MediaInfoLoaderTests
	{
		[Fact]
		public void SyncLoaderFillsDurationAndTagsOfMP3()
		{
			string sPath = WriteMP3(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mp3"));
			try
			{
				MediaLibrary oLibrary = new MediaLibrary();
				File.Copy(sPath, sPath + ".mp3");
				oLibrary.AddItems(new MediaItems { new MediaItem(sPath), new MediaItem(sPath + ".mp3") });
				// An item that has its duration (from a playlist, say) still gets its tags.
				oLibrary[1].Duration = "01:23";
				MediaInfoSyncLoader oLoader = new MediaInfoSyncLoader(oLibrary);
				oLoader.Start();
				oLoader.ProcessSync();
				oLoader.ProcessSync();
				Assert.Equal("01:23", oLibrary[1].Duration);
				Assert.Equal("Song", oLibrary[1].Info.Title);

				MediaItem oItem = oLibrary[0];
				Assert.Equal("00:10", oItem.Duration);
				Assert.Equal(new[] { "Song", "Band", "Record", "1999", "7", "Rock" },
					new[] { oItem.Info.Title, oItem.Info.Artist, oItem.Info.Album, oItem.Info.Year, oItem.Info.Track, oItem.Info.Genre });
				Assert.Equal(-1, oLoader.CurrentIndex);
			}
			finally
			{
				File.Delete(sPath);
				File.Delete(sPath + ".mp3");
			}
		}
	}
}
