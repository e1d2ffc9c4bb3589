using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace MELSALIO.Tests
{
	/// <summary>
	/// The media files the tests play, their look into non-public fields, and their watch for modal windows.
	/// </summary>
	static class TestMedia
	{
		/// <summary>
		/// Silent 8 kHz, 8-bit mono PCM of the given length.
		/// </summary>
		public static string WriteWav(string sPath, int nMilliseconds)
		{
			int nBytes = 8 * nMilliseconds;
			using (BinaryWriter w = new BinaryWriter(File.Create(sPath)))
			{
				w.Write("RIFF".ToCharArray()); w.Write(36 + nBytes); w.Write("WAVEfmt ".ToCharArray());
				w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
				w.Write("data".ToCharArray()); w.Write(nBytes); w.Write(new byte[nBytes]);
			}
			return sPath;
		}

		/// <summary>
		/// An AVI's main header alone: 40 frames of 40000 microseconds, 320 x 240.
		/// </summary>
		public static string WriteAvi(string sPath)
		{
			using (BinaryWriter w = new BinaryWriter(File.Create(sPath)))
			{
				w.Write("RIFF".ToCharArray()); w.Write(4 + 12 + 64); w.Write("AVI LIST".ToCharArray()); w.Write(4 + 64);
				w.Write("hdrlavih".ToCharArray()); w.Write(56);
				foreach (int n in new[] { 40000, 0, 0, 0, 40, 0, 1, 0, 320, 240 }) w.Write(n);
				w.Write(new byte[16]);
			}
			return sPath;
		}

		/// <summary>
		/// 10 s of MPEG 1 layer III at 128 kbit/s (160,000 bytes of frames), behind a 30-byte ID3v2
		/// tag and followed by an ID3v1.1 tag.
		/// </summary>
		public static string WriteMP3(string sPath)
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

		// Runs oAction once the modal window of type T shows; what it throws is kept for the test,
		// and asking for it ends the watch.
		public static Func<Exception> WhenShown<T>(Action<T> oAction) where T : Form
		{
			Exception oError = new TimeoutException(typeof(T).Name);
			Timer oTimer = new Timer { Interval = 100 };
			oTimer.Tick += delegate
			{
				foreach (Form oForm in Application.OpenForms)
				{
					if (!(oForm is T) || !oForm.Visible) continue;
					oTimer.Stop();
					try { oError = null; oAction((T)oForm); }
					catch (Exception e) { oError = e; ((T)oForm).Close(); }
					return;
				}
			};
			oTimer.Start();
			return () => { oTimer.Dispose(); return oError; };
		}

		/// <summary>
		/// Runs the message loop (timers, painting) until fDone answers true or nMilliseconds have passed.
		/// </summary>
		public static bool WaitFor(Func<bool> fDone, int nMilliseconds)
		{
			DateTime tEnd = DateTime.Now.AddMilliseconds(nMilliseconds);
			while (!fDone() && DateTime.Now < tEnd)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			return fDone();
		}

		public static T Field<T>(object oObject, string sName)
		{
			return (T)oObject.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oObject);
		}
	}
}
