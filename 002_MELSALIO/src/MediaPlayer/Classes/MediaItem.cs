using System;
using System.Collections.Generic;

namespace MELSALIO.MediaPlayer.Classes {
	/// <summary>
	/// One media file of the library or the playlist. Duration is the time text ("" while
	/// unknown) and Info is null until the file's tags have been read.
	/// </summary>
	public class MediaItem {
		public string Path {
			get {
				return m_sPath;
			}
		}

		public string Title {
			get {
				return m_sTitle;
			}
		}

		public string Duration {
			get {
				return m_sDuration;
			}
			set {
				m_sDuration	= (null == value) ? "" : value;
			}
		}

		public MediaInfo Info		= null;

		public MediaTypes Type {
			get {
				return m_eType;
			}
		}

		private string		m_sPath		= "";
		private string		m_sTitle	= "";
		private string		m_sDuration	= "";
		private MediaTypes	m_eType		= MediaTypes.Unknown;

		public MediaItem(string sPath) {
			m_sPath		= sPath;
			m_sTitle	= System.IO.Path.GetFileName(sPath);
			m_eType		= Common.GetFileMediaType(sPath);
		}

		/// <summary>
		/// True when every part occurs, ignoring case, in the title, the path or one of the tags.
		/// </summary>
		public bool FindStrings(List<string> arParts) {
			string	sText	= m_sTitle + "\n" + m_sPath;
			if (null != Info)
				sText	+= "\n" + Info.Artist + "\n" + Info.Album + "\n" + Info.Year + "\n" + Info.Track + "\n" + Info.Title + "\n" + Info.Genre;
			foreach (string sPart in arParts)
				if (sText.IndexOf(sPart, StringComparison.CurrentCultureIgnoreCase) < 0) return false;
			return true;
		}
	}
}
