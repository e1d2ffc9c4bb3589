using System.IO;
using System.Reflection;

namespace MELSALIO.Tests
{
	/// <summary>
	/// The media files the tests play and their look into non-public fields.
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

		public static T Field<T>(object oObject, string sName)
		{
			return (T)oObject.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oObject);
		}
	}
}
