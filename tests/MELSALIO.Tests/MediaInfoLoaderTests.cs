using System;
using System.IO;
using System.Text;
using MELSALIO.MediaPlayer.Classes;
using Xunit;

namespace MELSALIO.Tests
{
	public class MediaInfoLoaderTests
	{
		/// <summary>
		/// 10 s of MPEG 1 layer III at 128 kbit/s (160,000 bytes of frames), behind a 30-byte ID3v2
		/// tag and followed by an ID3v1.1 tag.
		/// </summary>
		private static string WriteMP3(string sPath)
		{
			using (FileStream oStream = File.Create(sPath))
			{
				oStream.Write(new byte[] { (byte)'I', (byte)'D', (byte)'3', 3, 0, 0, 0, 0, 0, 20 }, 0, 10);
				oStream.Write(new byte[20], 0, 20);
				byte[] arFrame = new byte[160000];
				for (int i = 0; i + 4 <= arFrame.Length; i += 417)
				{
					arFrame[i] = 0xFF; arFrame[i + 1] = 0xFB; arFrame[i + 2] = 0x90;
				}
				oStream.Write(arFrame, 0, arFrame.Length);
				byte[] arTag = new byte[128];
				Encoding.ASCII.GetBytes("TAG").CopyTo(arTag, 0);
				Encoding.ASCII.GetBytes("Song").CopyTo(arTag, 3);
				Encoding.ASCII.GetBytes("Band  ").CopyTo(arTag, 33);
				Encoding.ASCII.GetBytes("Record").CopyTo(arTag, 63);
				Encoding.ASCII.GetBytes("1999").CopyTo(arTag, 93);
				arTag[126] = 7;
				arTag[127] = 17;
				oStream.Write(arTag, 0, 128);
			}
			return sPath;
		}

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
