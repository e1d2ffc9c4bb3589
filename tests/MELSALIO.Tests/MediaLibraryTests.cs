using System;
using System.Collections.Generic;
using System.IO;
using MELSALIO.MediaPlayer.Classes;
using Xunit;

namespace MELSALIO.Tests
{
	public class MediaLibraryTests : IDisposable
	{
		private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "MediaLibraryTests-" + Guid.NewGuid().ToString("N"));

		public MediaLibraryTests()
		{
			Directory.CreateDirectory(Path.Combine(m_sDir, "sub"));
		}

		public void Dispose()
		{
			Directory.Delete(m_sDir, true);
		}

		private string Touch(string sName)
		{
			string sPath = Path.Combine(m_sDir, sName);
			File.WriteAllBytes(sPath, new byte[16]);
			return sPath;
		}

		private static List<string> Paths(MediaItems arItems)
		{
			return arItems.ConvertAll(o => o.Path);
		}

		[Fact]
		public void AddItemExpandsM3UAndPLS()
		{
			string sA = Touch("a.mp3"), sB = Touch(Path.Combine("sub", "b.avi"));
			File.WriteAllLines(Path.Combine(m_sDir, "list.m3u"), new[] { "#EXTM3U", "#EXTINF:10,a", "a.mp3", sB, "missing.mp3" });
			File.WriteAllLines(Path.Combine(m_sDir, "list.pls"), new[] { "[playlist]", "File1=sub\\b.avi", "Title1=b", "File2=" + sA, "File3=gone.mp3", "NumberOfEntries=3" });

			MediaItems arItems = new MediaItems();
			arItems.AddItem(Path.Combine(m_sDir, "list.m3u"));
			arItems.AddItem(Path.Combine(m_sDir, "list.pls"));
			arItems.AddItem(Path.Combine(m_sDir, "absent.m3u"));
			arItems.AddItem(Touch("notes.txt"));
			arItems.AddItem(sA);

			Assert.Equal(new List<string> { sA, sB, sB, sA, sA }, Paths(arItems));
			Assert.Equal("a.mp3", arItems[0].Title);
			Assert.Equal(MediaTypes.Audio, arItems[0].Type);
			Assert.Equal(MediaTypes.Video, arItems[1].Type);
			Assert.Equal("", arItems[0].Duration);
		}

		[Fact]
		public void LibraryFileKeepsPathsDurationsAndTags()
		{
			MediaItem oTagged = new MediaItem("/m/Queen/track 1.mp3");
			oTagged.Duration = "03:25";
			oTagged.Info = new MediaInfo { Artist = "Queen", Album = "Jazz", Year = "1978", Track = "1", Title = "Mustapha", Genre = "Rock" };
			string sFile = Path.Combine(m_sDir, "MediaPlayer.exe.MediaLibrary");

			Assert.True(MELSALIO.MediaPlayer.Classes.IO.SaveMediaLibrary(new MediaItems { oTagged, new MediaItem("/m/plain.avi") }, sFile));
			MediaItems arRead = MELSALIO.MediaPlayer.Classes.IO.OpenMediaLibrary(sFile);

			Assert.Equal(new List<string> { "/m/Queen/track 1.mp3", "/m/plain.avi" }, Paths(arRead));
			Assert.Equal("03:25", arRead[0].Duration);
			MediaInfo oInfo = arRead[0].Info;
			Assert.Equal(new[] { "Queen", "Jazz", "1978", "1", "Mustapha", "Rock" }, new[] { oInfo.Artist, oInfo.Album, oInfo.Year, oInfo.Track, oInfo.Title, oInfo.Genre });
			Assert.Null(arRead[1].Info);
			Assert.Empty(MELSALIO.MediaPlayer.Classes.IO.OpenMediaLibrary(Path.Combine(m_sDir, "none")));
		}

		[Fact]
		public void SaveM3UIsReadBackByAddItem()
		{
			MediaItems arItems = new MediaItems { new MediaItem(Touch("a.mp3")), new MediaItem(Touch(Path.Combine("sub", "b.mp3"))) };
			arItems[0].Duration = "01:05";
			string sRelative = Path.Combine(m_sDir, "sub", "relative.m3u"), sAbsolute = Path.Combine(m_sDir, "absolute.m3u");

			Assert.True(MELSALIO.MediaPlayer.Classes.IO.SaveM3U(arItems, sRelative, true, true));
			Assert.True(MELSALIO.MediaPlayer.Classes.IO.SaveM3U(arItems, sAbsolute, false, false));
			Assert.Equal(new[] { "#EXTM3U", "#EXTINF:65,a.mp3", Path.Combine("..", "a.mp3"), "#EXTINF:-1,b.mp3", Path.Combine(".", "b.mp3") }, File.ReadAllLines(sRelative));

			MediaItems arRead = new MediaItems();
			arRead.AddItem(sRelative);
			arRead.AddItem(sAbsolute);
			Assert.Equal(Paths(arItems).ConvertAll(Path.GetFullPath), Paths(arRead).GetRange(0, 2));
			Assert.Equal(Paths(arItems), Paths(arRead).GetRange(2, 2));
		}
	}
}
