using System;
using System.IO;
using Xunit;
using static MELSALIO.Tests.TestMedia;

namespace MELSALIO.Tests
{
	public class PlayersTests : IDisposable
	{
		private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "PlayersTests" + Guid.NewGuid().ToString("N"));
		private readonly MELSALIO.Controls.MediaPlayer.Players.MediaPlayer m_oPlayer = new MELSALIO.Controls.MediaPlayer.Players.MediaPlayer();

		public PlayersTests()
		{
			Directory.CreateDirectory(m_strDir);
		}

		public void Dispose()
		{
			m_oPlayer.Close();
			m_oPlayer.Dispose();
			Directory.Delete(m_strDir, true);
		}

		[Fact]
		public void WavPlaysPausesResumesSeeksAndEnds()
		{
			string strWav = WriteWav(Path.Combine(m_strDir, "tone.wav"), 2000);
			int nEnded = 0;
			m_oPlayer.PlayEnded += delegate { nEnded++; };

			Assert.True(m_oPlayer.Open(strWav));
			Assert.Equal(2000, m_oPlayer.Duration);
			Assert.True(m_oPlayer.Play());
			WaitFor(() => false, 300);
			Assert.InRange(m_oPlayer.Position, 150, 1000);

			Assert.True(m_oPlayer.Pause());
			Assert.True(m_oPlayer.IsPaused);
			double dPaused = m_oPlayer.Position;
			WaitFor(() => false, 200);
			Assert.Equal(dPaused, m_oPlayer.Position);

			Assert.True(m_oPlayer.Play());
			Assert.False(m_oPlayer.IsPaused);
			WaitFor(() => false, 200);
			Assert.True(m_oPlayer.Position > dPaused);

			Assert.True(m_oPlayer.Seek(1500));
			Assert.InRange(m_oPlayer.Position, 1500, 1700);
			Assert.Equal(0, nEnded);
			WaitFor(() => nEnded > 0, 3000);
			// The end is told once, not again on each tick after it.
			WaitFor(() => false, 200);
			Assert.Equal(1, nEnded);

			// Play after the end starts the file again.
			Assert.True(m_oPlayer.Play());
			WaitFor(() => false, 200);
			Assert.InRange(m_oPlayer.Position, 100, 1000);

			// A seek while stopped leaves the player stopped there.
			Assert.True(m_oPlayer.Stop());
			Assert.True(m_oPlayer.Seek(500));
			WaitFor(() => false, 200);
			Assert.Equal(500, m_oPlayer.Position);

			// A video paused after Stop has not ended.
			Assert.True(m_oPlayer.Open(WriteAvi(Path.Combine(m_strDir, "clip.avi"))));
			Assert.True(m_oPlayer.Play());
			Assert.True(m_oPlayer.Stop());
			Assert.True(m_oPlayer.Pause());
			WaitFor(() => false, 200);
			Assert.Equal(1, nEnded);
		}

		[Fact]
		public void FileNoEngineTakesIsNotOpened()
		{
			string strText = Path.Combine(m_strDir, "notes.mp3");
			File.WriteAllText(strText, "plain text, neither sound nor video");
			Assert.False(m_oPlayer.Open(strText));
			Assert.False(m_oPlayer.IsValid);
		}
	}
}
