using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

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

		// Runs the message loop (the players' timers) for up to nMilliseconds, or until bDone answers true.
		private static void Pump(int nMilliseconds, Func<bool> bDone = null)
		{
			Stopwatch oWatch = Stopwatch.StartNew();
			while (oWatch.ElapsedMilliseconds < nMilliseconds && (null == bDone || !bDone()))
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		private string WriteFile(string strName, params object[] arParts)
		{
			string strPath = Path.Combine(m_strDir, strName);
			using (BinaryWriter oWriter = new BinaryWriter(File.Create(strPath)))
				foreach (object oPart in arParts)
				{
					if (oPart is string) oWriter.Write(Encoding.ASCII.GetBytes((string)oPart));
					else if (oPart is byte[]) oWriter.Write((byte[])oPart);
					else oWriter.Write((int)oPart);
				}
			return strPath;
		}

		[Fact]
		public void WavPlaysPausesResumesSeeksAndEnds()
		{
			// 2 seconds of 8 kHz, 8-bit mono PCM
			string strWav = WriteFile("tone.wav", "RIFF", 36 + 16000, "WAVEfmt ", 16, new byte[] { 1, 0, 1, 0 }, 8000, 8000, new byte[] { 1, 0, 8, 0 }, "data", 16000, new byte[16000]);
			int nEnded = 0;
			m_oPlayer.PlayEnded += delegate { nEnded++; };

			Assert.True(m_oPlayer.Open(strWav));
			Assert.Equal(2000, m_oPlayer.Duration);
			Assert.True(m_oPlayer.Play());
			Pump(300);
			Assert.InRange(m_oPlayer.Position, 150, 1000);

			Assert.True(m_oPlayer.Pause());
			Assert.True(m_oPlayer.IsPaused);
			double dPaused = m_oPlayer.Position;
			Pump(200);
			Assert.Equal(dPaused, m_oPlayer.Position);

			Assert.True(m_oPlayer.Play());
			Assert.False(m_oPlayer.IsPaused);
			Pump(200);
			Assert.True(m_oPlayer.Position > dPaused);

			Assert.True(m_oPlayer.Seek(1500));
			Assert.InRange(m_oPlayer.Position, 1500, 1700);
			Assert.Equal(0, nEnded);
			Pump(3000, () => nEnded > 0);
			Assert.True(nEnded > 0);
		}

		[Fact]
		public void AviOpensWithItsDurationAndPlays()
		{
			// An AVI's main header: 40 frames of 40000 microseconds
			string strAvi = WriteFile("clip.avi", "RIFF", 4 + 12 + 64, "AVI LIST", 4 + 64, "hdrlavih", 56, 40000, 0, 0, 0, 40, 0, 1, 0, 320, 240, new byte[16]);

			Assert.True(m_oPlayer.Open(strAvi));
			Assert.Equal(1600, m_oPlayer.Duration);
			Assert.True(m_oPlayer.Play());
			Pump(300);
			Assert.InRange(m_oPlayer.Position, 150, 1600);
		}

		[Fact]
		public void FileNoEngineTakesIsNotOpened()
		{
			Assert.False(m_oPlayer.Open(WriteFile("notes.mp3", "plain text, neither sound nor video")));
			Assert.False(m_oPlayer.IsValid);
		}
	}
}
