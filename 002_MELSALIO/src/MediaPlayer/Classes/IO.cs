using System;
using System.IO;
using System.Text;
using MELSALIO.IO.File.Searching;

namespace MELSALIO.MediaPlayer.Classes {
	/// <summary>
	/// Reads and writes the media library file and M3U playlists.
	/// </summary>
	public class IO {
		/// <summary>
		/// The library file holds one item per line, its fields separated by tabs: path and
		/// duration, then artist, album, year, track, title and genre when the tags were read.
		/// A missing or unreadable file gives the items read so far.
		/// </summary>
		public static MediaItems OpenMediaLibrary(string sFile) {
			MediaItems	arItems	= new MediaItems();
			try {
				foreach (string sLine in File.ReadAllLines(sFile, Encoding.UTF8)) {
					string[]	arFields	= sLine.Split('\t');
					if (arFields[0].Length < 1) continue;
					MediaItem	oItem		= new MediaItem(arFields[0]);
					if (arFields.Length > 1) oItem.Duration = arFields[1];
					if (arFields.Length > 7) {
						oItem.Info			= new MediaInfo();
						oItem.Info.Artist	= arFields[2];
						oItem.Info.Album	= arFields[3];
						oItem.Info.Year		= arFields[4];
						oItem.Info.Track	= arFields[5];
						oItem.Info.Title	= arFields[6];
						oItem.Info.Genre	= arFields[7];
					}
					arItems.Add(oItem);
				}
			} catch {
			}
			return arItems;
		}

		public static bool SaveMediaLibrary(MediaItems arItems, string sFile) {
			try {
				using (StreamWriter oWriter = new StreamWriter(sFile, false, Encoding.UTF8)) {
					foreach (MediaItem oItem in arItems) {
						string	sLine	= oItem.Path + "\t" + Field(oItem.Duration);
						if (null != oItem.Info)
							sLine	+= "\t" + Field(oItem.Info.Artist) + "\t" + Field(oItem.Info.Album) + "\t" + Field(oItem.Info.Year) +
									   "\t" + Field(oItem.Info.Track) + "\t" + Field(oItem.Info.Title) + "\t" + Field(oItem.Info.Genre);
						oWriter.WriteLine(sLine);
					}
				}
				return true;
			} catch {
			}
			return false;
		}

		/// <summary>
		/// Writes the items as an M3U playlist, like FileList.ToFileM3U: with bRelativePaths each
		/// path is relative to the playlist's folder; with bExtended the "#EXTM3U" header and an
		/// "#EXTINF:seconds,title" line (-1 for an unknown length) precede each path.
		/// </summary>
		public static bool SaveM3U(MediaItems arItems, string sFile, bool bRelativePaths, bool bExtended) {
			try {
				string	sFolder	= Path.GetDirectoryName(sFile);
				using (StreamWriter oWriter = new StreamWriter(sFile, false, Encoding.Default)) {
					if (bExtended) oWriter.WriteLine("#EXTM3U");
					foreach (MediaItem oItem in arItems) {
						if (bExtended) {
							double	dTime	= Common.GetTimeMilliseconds(oItem.Duration);
							oWriter.WriteLine("#EXTINF:" + ((dTime < 0) ? -1 : (long) (dTime / 1000)) + "," + oItem.Title);
						}
						oWriter.WriteLine(bRelativePaths ? FileList.EvaluateRelativePath(sFolder, oItem.Path) : oItem.Path);
					}
				}
				return true;
			} catch {
			}
			return false;
		}

		private static string Field(string sValue) {
			return sValue.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
		}
	}
}
