using System;
using System.IO;

namespace MELSALIO.MediaPlayer.Classes.MP3 {
	/// <summary>
	/// Reads an MP3 file's first MPEG audio frame header, after any ID3v2 tag, and computes the
	/// play length in whole seconds (intLength): from the frame count of a Xing/Info header when
	/// the file has one (VBR), else from the audio size and the bit rate.
	/// </summary>
	public class MP3Header {
		public int intLength = 0;

		private static readonly int[,] c_arBitRates = {
			{ 0, 32, 64, 96, 128, 160, 192, 224, 256, 288, 320, 352, 384, 416, 448 },	// MPEG 1, layer I
			{ 0, 32, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 384 },		// MPEG 1, layer II
			{ 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 },		// MPEG 1, layer III
			{ 0, 32, 48, 56, 64, 80, 96, 112, 128, 144, 160, 176, 192, 224, 256 },		// MPEG 2 and 2.5, layer I
			{ 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 }			// MPEG 2 and 2.5, layers II and III
		};
		private static readonly int[] c_arSampleRates = { 44100, 48000, 32000 };

		/// <summary>
		/// False when no frame header is found in the first 64 KB of audio or the file cannot be
		/// read; intLength is then 0.
		/// </summary>
		public bool ReadMP3Information(string sFilePath) {
			intLength	= 0;
			try {
				using (FileStream oStream = new FileStream(sFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
					byte[]	arData	= new byte[65536];
					int		nRead	= oStream.Read(arData, 0, 10);
					long	nStart	= 0;
					// ID3v2: "ID3", version, flags (0x10 = footer), then a 28-bit size in four 7-bit bytes.
					if (nRead == 10 && arData[0] == 'I' && arData[1] == 'D' && arData[2] == '3')
						nStart	= 10 + ((arData[6] & 0x7F) << 21 | (arData[7] & 0x7F) << 14 | (arData[8] & 0x7F) << 7 | (arData[9] & 0x7F)) + (((arData[5] & 0x10) != 0) ? 10 : 0);
					long	nEnd	= oStream.Length;
					oStream.Seek(Math.Max(0, nEnd - 128), SeekOrigin.Begin);
					if (oStream.Read(arData, 0, 3) == 3 && arData[0] == 'T' && arData[1] == 'A' && arData[2] == 'G') nEnd -= 128;
					oStream.Seek(nStart, SeekOrigin.Begin);
					nRead	= oStream.Read(arData, 0, arData.Length);

					for (int i = 0; i + 4 <= nRead; i++) {
						if (arData[i] != 0xFF || (arData[i + 1] & 0xE0) != 0xE0) continue;
						int	nVersion	= (arData[i + 1] >> 3) & 3;		// 0 = MPEG 2.5, 2 = MPEG 2, 3 = MPEG 1
						int	nLayer		= 4 - ((arData[i + 1] >> 1) & 3);	// 4 = reserved
						int	nBitIndex	= arData[i + 2] >> 4;
						int	nRateIndex	= (arData[i + 2] >> 2) & 3;
						if (nVersion == 1 || nLayer == 4 || nBitIndex == 0 || nBitIndex == 15 || nRateIndex == 3) continue;

						bool	bMpeg1		= (nVersion == 3);
						int		nBitRate	= c_arBitRates[bMpeg1 ? nLayer - 1 : (nLayer == 1 ? 3 : 4), nBitIndex];
						int		nSampleRate	= c_arSampleRates[nRateIndex] / (bMpeg1 ? 1 : (nVersion == 2 ? 2 : 4));
						int		nSamples	= (nLayer == 1) ? 384 : ((nLayer == 3 && !bMpeg1) ? 576 : 1152);
						bool	bMono		= ((arData[i + 3] >> 6) == 3);

						// The Xing/Info header follows the side information of the first frame.
						int		nXing		= i + 4 + (bMpeg1 ? (bMono ? 17 : 32) : (bMono ? 9 : 17));
						if (nXing + 12 <= nRead && (arData[nXing + 7] & 1) != 0 &&
							(ReadText(arData, nXing) == "Xing" || ReadText(arData, nXing) == "Info")) {
							long	nFrames	= (long) arData[nXing + 8] << 24 | (long) arData[nXing + 9] << 16 | (long) arData[nXing + 10] << 8 | arData[nXing + 11];
							intLength	= (int) (nFrames * nSamples / nSampleRate);
						} else {
							intLength	= (int) ((nEnd - nStart - i) * 8 / (nBitRate * 1000L));
						}
						return true;
					}
				}
			} catch {
			}
			return false;
		}

		private static string ReadText(byte[] arData, int nStart) {
			return System.Text.Encoding.ASCII.GetString(arData, nStart, 4);
		}
	}
}
