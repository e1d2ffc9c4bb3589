using MELSALIO.IO.File.Searching;

namespace MELSALIO.MediaPlayer.Classes {
	/// <summary>
	/// A list of media items, as the views pass them around and drag them ("MediaItems").
	/// </summary>
	public class MediaItems : System.Collections.Generic.List<MediaItem> {
		/// <summary>
		/// An .m3u or .pls playlist adds the entries it lists that exist; a missing or unreadable
		/// playlist adds nothing. Any other media file adds itself; files of no known media type
		/// and the playlist formats that cannot be read here are skipped.
		/// </summary>
		public void AddItem(string sPath) {
			string		sExt	= System.IO.Path.GetExtension(sPath).ToLower();
			if (sExt == ".m3u" || sExt == ".pls") {
				FileList	oList	= new FileList();
				if ((sExt == ".m3u") ? oList.FromFileM3U(sPath) : oList.FromFilePLS(sPath))
					foreach (FileInfo oFile in oList) Add(new MediaItem(oFile.FilePath));
				return;
			}
			MediaTypes	eType	= Common.GetFileMediaType(sPath);
			if (eType != MediaTypes.Unknown && eType != MediaTypes.Playlist) Add(new MediaItem(sPath));
		}
	}
}
