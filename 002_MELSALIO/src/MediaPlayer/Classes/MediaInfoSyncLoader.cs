/*
 * Walks a media library one item per ProcessSync call and fills in missing duration and tag info
 * for each. Start sets the cursor to the first item, and each call processes that item and
 * advances, falling back to -1, the idle state, after the last item or on Stop. Values come first
 * from the extended file info reader; only when that gives no values or no duration are .mp3 files
 * read for their header and ID3v1 tag.
 */
using System;
using System.Collections;
using MELSALIO.IO.Info.Extended;

namespace MELSALIO.MediaPlayer.Classes {
	public class MediaInfoSyncLoader {
		public int CurrentIndex {
			get {
				return m_nCurrentIndex;
			}
		}

		private MediaLibrary	m_oLibrary		= null;
		private int				m_nCurrentIndex	= -1;

		public MediaInfoSyncLoader(MediaLibrary oLibrary) {
			m_oLibrary		= oLibrary;
		}

		public void Start() {
			if (m_oLibrary == null)		return;
			m_nCurrentIndex	= 0;
		}

		public void Stop() {
			m_nCurrentIndex	= -1;
		}

		public void ProcessSync() {
			// With no library, Start leaves the cursor at -1, so this check also covers a null
			// library.
			if (m_nCurrentIndex < 0)	return;
			if (m_nCurrentIndex >= m_oLibrary.Count) {
				m_nCurrentIndex	= -1;
				return;
			}
			try {
				// Failures in one item are swallowed and the cursor advances regardless, so a bad
				// file cannot stall the scan.
				ProcessItem(m_nCurrentIndex);
			} catch {
			}
			m_nCurrentIndex++;
			if (m_nCurrentIndex >= m_oLibrary.Count)	m_nCurrentIndex	= -1;
		}

		private bool ProcessItem(int nIndex) {
			MediaItem	oItem	= m_oLibrary[nIndex];
			// Items that already have both a duration and tag info are skipped, so repeated scans do
			// not reread files.
			if (oItem.Duration.Length > 0 && null != oItem.Info) return false;
			try {
				if (!System.IO.File.Exists(oItem.Path)) return false;

				Hashtable	oValues	= ExtenderInfoReader.GetFileInfo(oItem.Path);
				if (null != oValues) {
					if (ProcessExtended(oItem, oValues))	return true;
				}

				// The MP3 fallback also runs when ProcessExtended filled tags but found no
				// duration; Info then already exists, so only the duration is read from the
				// header.
				bool	bMP3	= oItem.Path.EndsWith(".mp3", StringComparison.InvariantCultureIgnoreCase);
				if (bMP3) return ProcessItemMP3(oItem);

			} catch {
			}
			return false;
		}

		private bool ProcessExtended(MediaItem oItem, Hashtable oValues) {
			// Only empty fields are filled, so values already present are never overwritten; Info
			// is created even if the reader returned none of the tags.
			if (oItem.Duration.Length < 1)	oItem.Duration				= ProcessExtendedGetTime(oValues, ExtendedInfoTypes.MediaDuration);
			if (null == oItem.Info)			oItem.Info					= new MediaInfo();
			if (oItem.Info.Title.Length < 1) oItem.Info.Title			= ProcessExtendedGetValue(oValues, ExtendedInfoTypes.MediaTitle);
			if (oItem.Info.Artist.Length < 1) oItem.Info.Artist			= ProcessExtendedGetValue(oValues, ExtendedInfoTypes.MediaArtist);
			if (oItem.Info.Album.Length < 1)	oItem.Info.Album		= ProcessExtendedGetValue(oValues, ExtendedInfoTypes.MediaAlbum);
			if (oItem.Info.Year.Length < 1)	oItem.Info.Year				= ProcessExtendedGetValue(oValues, ExtendedInfoTypes.MediaYear);
			if (oItem.Info.Track.Length < 1)	oItem.Info.Track		= ProcessExtendedGetValue(oValues, ExtendedInfoTypes.MediaTrack);
			if (oItem.Info.Genre.Length < 1) oItem.Info.Genre			= ProcessExtendedGetValue(oValues, ExtendedInfoTypes.MediaGenre);
			return (oItem.Duration.Length > 0);
		}

		private string ProcessExtendedGetValue(Hashtable oValues, ExtendedInfoTypes eType) {
			object	oSource	= oValues[eType];
			if (null == oSource)	return "";
			return ((ExtendedInfo) oSource).Value;
		}

		/// <summary>
		/// A negative result from GetTimeMilliseconds is treated as unreadable and gives an empty
		/// duration.
		/// </summary>
		private string ProcessExtendedGetTime(Hashtable oValues, ExtendedInfoTypes eType) {
			string	strValue	= ProcessExtendedGetValue(oValues, eType);
			if (strValue.Length < 1) return "";
			double	dValue		= Common.GetTimeMilliseconds(strValue);
			if (dValue >= 0) return Common.GetTimeString(dValue);
			return "";
		}

		private bool ProcessItemMP3(MediaItem oItem) {
			if (oItem.Duration.Length < 1) {
				MP3.MP3Header	oMp3Info	= new MELSALIO.MediaPlayer.Classes.MP3.MP3Header();
				oMp3Info.ReadMP3Information(oItem.Path);
				// The header length is multiplied by 1000 to match the millisecond value
				// GetTimeString also receives in ProcessExtendedGetTime.
				oItem.Duration			= Common.GetTimeString(oMp3Info.intLength * 1000);
			}
			if (null == oItem.Info) {
				MediaInfo	oInfo	= new MediaInfo();
				MP3.ID3v1	oID3	= new MELSALIO.MediaPlayer.Classes.MP3.ID3v1(oItem.Path, true);
				if (oID3.HaveTag) {
					oInfo.Title		= oID3.Title.Trim();
					oInfo.Artist	= oID3.Artist.Trim();
					oInfo.Album		= oID3.Album.Trim();
					oInfo.Year		= oID3.Year.Trim();
					oInfo.Track		= oID3.TrackNumber.ToString();

					// Genre indexes outside the table leave Genre at its new MediaInfo value;
					// without an ID3v1 tag Info stays null, yet true is still returned.
					if ((oID3.Genre >= 0) && (oID3.Genre < MP3.ID3v1.c_arGenres.Length))
						oInfo.Genre	= MP3.ID3v1.c_arGenres[oID3.Genre];

					oItem.Info       = oInfo;
				}
			}
			return true;
		}
	}
}
