/*
 * A FileStream subclass with readers for tag data: text in several encodings, big-endian and
 * synchsafe integers, version bytes and raw blocks. ReadText is the core text reader, and the
 * other string helpers wrap it. Every reader advances the shared stream position, so fields must
 * be read in file order.
 */
using System;
using System.IO;
using System.Text;
using MELSALIO.MediaPlayer.Classes.MP3;

/// <summary>
/// Derives from <see cref="System.IO.FileStream"/>, but adds all the functions for TagReading.
/// </summary>
internal sealed class TextAwareFileStream : FileStream
{
	public TextAwareFileStream(string path, FileMode mode, FileAccess access)
		: base(path, mode, access)
	{ }

	/// <summary>
	/// Reads at most lenOfStream bytes as one string and stops early at a terminator: one zero byte
	/// for single-byte text, or a zero pair for UTF-16. With checkForBOM, a byte-order mark
	/// overrides the given encoding. All bytes consumed are subtracted from refLength.
	/// </summary>
	public string ReadText(int lenOfStream, TextEncodings encoding, ref int refLength, bool checkForBOM)
	{
		if (lenOfStream <= 0)
			return String.Empty;

		long basePosition = base.Position;

		MemoryStream memdata = new MemoryStream();

		byte[] tempArr;
		if (checkForBOM && lenOfStream >= 3)
		{
			tempArr = new byte[3];
			base.Read(tempArr,0,tempArr.Length);
							
			if(tempArr[0] == 0xFF && tempArr[1] == 0xfe)
			{
				encoding = TextEncodings.UTF_16;
				// Only two of the three bytes read are the mark, so step back one.
				base.Position -= 1L;
				lenOfStream -= 2;
			}
			else if(tempArr[0] == 0xfe && tempArr[1] == 0xff)
			{
				encoding = TextEncodings.UTF_16BE;
				base.Position -= 1L;
				lenOfStream -= 2;
			}
			else if(tempArr[0] == 0xef && tempArr[1] == 0xbb && tempArr[2] == 0xbf)
			{
				encoding = TextEncodings.UTF8;
				lenOfStream -= 3;
			}
			else
			{
				// No mark was found, so rewind all three bytes.
				base.Position -= 3L;
			}
		}

		bool unicode = (encoding == TextEncodings.UTF_16 || encoding == TextEncodings.UTF_16BE);
		
		for (; lenOfStream > 0; lenOfStream--)
		{

			byte tempStorage = ReadByteValue();

			if (tempStorage != 0)
			{
				memdata.WriteByte(tempStorage);
				// In UTF-16 the byte after it belongs to the same character.
				if (unicode)
				{
					memdata.WriteByte(ReadByteValue());
					lenOfStream--;
				}
			}
			else
			{
				// In UTF-16 bytes go in pairs and only a pair of zero bytes ends the string; a zero
				// byte is kept together with the byte after it.
				if (unicode)
				{
					byte nextByte = ReadByteValue();

					if (nextByte == 0)
					{
						// Actually a string terminator
						break;
					}
					else
					{
						// a null character
						memdata.WriteByte(tempStorage);
						memdata.WriteByte(nextByte);
						lenOfStream--;
					}
				}
				else
				{
					// Actually a string terminator
					break;
				}
			}


		}
		
		// With an odd length in UTF-16 the last pair overshoots. For length 3, the first pair
		// leaves 1 and the second leaves -1, so the position steps back one byte.
		if (lenOfStream < 0)
			base.Position += lenOfStream;

		refLength -= Convert.ToInt32((base.Position - basePosition));
		return GetEncodingFor(encoding).GetString(memdata.ToArray());
	}

	public string ReadString(int lenOfStream, TextEncodings encoding)
	{
		int dummyLen = 0;
		return ReadText(lenOfStream, encoding, ref dummyLen,true);
	}

	public string ReadTextWithoutCount(int lenOfStream, TextEncodings encoding, bool checkForBOM)
	{
		int dummyLen = 0;
		return ReadText(lenOfStream, encoding, ref dummyLen, checkForBOM);
	}


	public byte ReadByteValue()
	{
		byte[] temp = new byte[1];
		base.Read(temp, 0, 1);
		// At end of stream the array keeps its zero, so ReadText sees a terminator.
		return temp[0];
	}

	public uint ReadBigEndianUInt(int byteWidth)
	{
		if (byteWidth > 4 || byteWidth < 1)
			throw new ArgumentOutOfRangeException("byteWidth");

		byte[] trgData = new byte[byteWidth];
		byte[] intData = new byte[4];

		base.Read(trgData, 0, byteWidth);

		// Right-align the bytes, then reverse them for a little-endian BitConverter. Bytes 01 02
		// become 00 00 01 02, then 02 01 00 00, which gives 258.
		trgData.CopyTo(intData, 4 - trgData.Length);
		Array.Reverse(intData);

		return BitConverter.ToUInt32(intData, 0);
	}

	public MemoryStream ReadBytesToStream(int lenOfStream)
	{

		byte[] mp3DataArr = new byte[lenOfStream];
		base.Read(mp3DataArr, 0, lenOfStream);

		MemoryStream streamMp3Data;
		streamMp3Data = new MemoryStream();
		// The returned stream is left positioned at its end.
		streamMp3Data.Write(mp3DataArr, 0, lenOfStream);

		return streamMp3Data;

	}

	public bool StartsWithSignature()
	{
		
		string firstBytes = ReadString(3, TextEncodings.Ascii);

		if (firstBytes == "")
			return true;

		return false;
	}

	public bool HasTrailingTagSignature()
	{
		
		base.Seek(-128, System.IO.SeekOrigin.End);
		

		string firstBytes = ReadString(3, TextEncodings.Ascii);

		if (firstBytes == "")
			return true;

		return false;
	}

	public System.Version ReadVersion()
	{
		return new Version("1." + ReadByteValue().ToString() + "." + ReadByteValue().ToString());
	}

	public int ReadSyncSafeInt()
	{
		// Each byte carries 7 bits, weighted 2^21, 2^14, 2^7 and 1. Bytes 00 00 02 01 give 257.
		int retInt = ReadByteValue() * 0x200000;
		retInt += ReadByteValue() * 0x4000;
		retInt += ReadByteValue() * 0x80;
		retInt += ReadByteValue();

		return retInt;
	}

	/// <summary>
	/// Converts the <see cref="TextEncodings"/> into <see cref="System.Text.Encoding"/>.
	/// </summary>
	public static System.Text.Encoding GetEncodingFor(TextEncodings enc)
	{
		switch(enc)
		{
			case TextEncodings.UTF_16:
				return System.Text.Encoding.Unicode;

			case TextEncodings.UTF_16BE:
				return System.Text.Encoding.GetEncoding("unicodeFFFE");

			case TextEncodings.UTF8:
				return System.Text.Encoding.UTF8;
			default:
				// Every other value, Ascii included, maps to Encoding.Default.
				return System.Text.Encoding.Default;
		}
	}

}
