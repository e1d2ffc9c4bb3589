using System;
using System.IO;
using System.Text;

namespace MELSALIO.MediaPlayer.Classes.MP3 {
	/// <summary>
	/// The ID3v1 tag: the last 128 bytes of the file, starting with "TAG". Text fields are
	/// ISO-8859-1, padded with zeros or spaces; a zero at byte 125 followed by a non-zero byte
	/// makes byte 126 the track number (ID3v1.1). Genre indexes c_arGenres; 255 means none.
	/// </summary>
	public class ID3v1 {
		public static readonly string[] c_arGenres = {
			"Blues", "Classic Rock", "Country", "Dance", "Disco", "Funk", "Grunge", "Hip-Hop", "Jazz", "Metal",
			"New Age", "Oldies", "Other", "Pop", "R&B", "Rap", "Reggae", "Rock", "Techno", "Industrial",
			"Alternative", "Ska", "Death Metal", "Pranks", "Soundtrack", "Euro-Techno", "Ambient", "Trip-Hop", "Vocal", "Jazz+Funk",
			"Fusion", "Trance", "Classical", "Instrumental", "Acid", "House", "Game", "Sound Clip", "Gospel", "Noise",
			"AlternRock", "Bass", "Soul", "Punk", "Space", "Meditative", "Instrumental Pop", "Instrumental Rock", "Ethnic", "Gothic",
			"Darkwave", "Techno-Industrial", "Electronic", "Pop-Folk", "Eurodance", "Dream", "Southern Rock", "Comedy", "Cult", "Gangsta",
			"Top 40", "Christian Rap", "Pop/Funk", "Jungle", "Native American", "Cabaret", "New Wave", "Psychadelic", "Rave", "Showtunes",
			"Trailer", "Lo-Fi", "Tribal", "Acid Punk", "Acid Jazz", "Polka", "Retro", "Musical", "Rock & Roll", "Hard Rock",
			"Folk", "Folk-Rock", "National Folk", "Swing", "Fast Fusion", "Bebob", "Latin", "Revival", "Celtic", "Bluegrass",
			"Avantgarde", "Gothic Rock", "Progressive Rock", "Psychedelic Rock", "Symphonic Rock", "Slow Rock", "Big Band", "Chorus", "Easy Listening", "Acoustic",
			"Humour", "Speech", "Chanson", "Opera", "Chamber Music", "Sonata", "Symphony", "Booty Bass", "Primus", "Porn Groove",
			"Satire", "Slow Jam", "Club", "Tango", "Samba", "Folklore", "Ballad", "Power Ballad", "Rhythmic Soul", "Freestyle",
			"Duet", "Punk Rock", "Drum Solo", "A capella", "Euro-House", "Dance Hall"
		};

		public bool		HaveTag		= false;
		public string	Title		= "";
		public string	Artist		= "";
		public string	Album		= "";
		public string	Year		= "";
		public int		TrackNumber	= 0;
		public int		Genre		= 255;

		private string	m_sFilePath	= "";

		/// <summary>
		/// With bLoadData the tag is read at once; a file without one leaves HaveTag false.
		/// </summary>
		public ID3v1(string sFilePath, bool bLoadData) {
			m_sFilePath	= sFilePath;
			if (bLoadData) Load();
		}

		private void Load() {
			byte[]	arTag	= new byte[128];
			using (FileStream oStream = new FileStream(m_sFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
				if (oStream.Length < 128) return;
				oStream.Seek(-128, SeekOrigin.End);
				if (oStream.Read(arTag, 0, 128) < 128) return;
			}
			Encoding	oLatin1	= Encoding.GetEncoding(28591);
			if (oLatin1.GetString(arTag, 0, 3) != "TAG") return;
			HaveTag	= true;
			Title	= GetText(oLatin1, arTag, 3, 30);
			Artist	= GetText(oLatin1, arTag, 33, 30);
			Album	= GetText(oLatin1, arTag, 63, 30);
			Year	= GetText(oLatin1, arTag, 93, 4);
			if (arTag[125] == 0 && arTag[126] != 0) TrackNumber = arTag[126];
			Genre	= arTag[127];
		}

		private static string GetText(Encoding oEncoding, byte[] arData, int nStart, int nLength) {
			string	sText	= oEncoding.GetString(arData, nStart, nLength);
			int		nEnd	= sText.IndexOf('\0');
			return (nEnd < 0) ? sText : sText.Substring(0, nEnd);
		}
	}
}
