/*
 * Describes one existing file found by a search: its full path, its file name, and an optional
 * display name that falls back to the file name when empty.
 */
using System.IO;

namespace MELSALIO.IO.File.Searching {
	public class FileInfo {
		public bool IsValid {
			get {
				try {
					// Existence is checked again on each read, so a file deleted after FromFile
					// makes this false.
					if (m_strFilePath.Length < 1)	return false;
					return System.IO.File.Exists(m_strFilePath);
				} catch {
				}
				return false;
			}
		}

		public string Name {
			get {
				if (m_strName.Length > 0) return m_strName;
				return m_strFileName;
			}
			set {
				m_strName	= value;
			}
		}

		public string FileName {
			get {
				return m_strFileName;
			}
		}

		public string FilePath {
			get {
				return m_strFilePath;
			}
		}

		public bool FromFile(string strFilePath) {
			try {
				if (!System.IO.File.Exists(strFilePath))	return false;
				m_strFilePath	= strFilePath;
				m_strFileName	= new System.IO.FileInfo(m_strFilePath).Name;
				m_strName		= "";
				return true;
			} catch {
			}
			return false;
		}

		private string				m_strName			= "";
		private string				m_strFileName		= "";
		private string				m_strFilePath		= "";
	}
}
