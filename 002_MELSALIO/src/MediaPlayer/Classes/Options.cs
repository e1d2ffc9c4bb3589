/*
 * Holds the player's user settings with their defaults, and saves or loads them as XML.
 * FromXmlFile loads the document and hands its root element to FromXmlNode, which reads each
 * setting by key through the program's Xml helper, passing the field's default as the fallback.
 * ToXmlFile writes every setting under the same keys, so a key renamed on one side must be renamed
 * on the other. Only the string settings pass through StringToXml on writing and StringFromXml on
 * reading.
 */
namespace MELSALIO.MediaPlayer.Classes
{
	using System.Xml;
	using System.IO;

	public class Options
	{
		/// <summary>
		/// One shared instance, created with the field defaults.
		/// </summary>
		static public Options Main = new Options();

		public string Language = "English";
		public bool PlaylistVisible = true;
		/// <summary>
		/// Splitter values default to 50, both here and as the fallback in FromXmlNode.
		/// </summary>
		public double PlaylistSplitter = 50;
		public bool PlaylistAutoSave = true;
		public bool PlaylistLoop = true;
		public bool PlaylistShuffle = false;
        public double PlaylistMediaPosition = 0;
		public bool LibraryVisible = true;
		public double LibrarySplitter = 50;
		public bool LibraryLoadFileInfo = true;
		public string LibraryFilters = "";
		/// <summary>
		/// int.MinValue is the default for every window and compact position and size, both here
		/// and as the fallback passed in FromXmlNode.
		/// </summary>
		public int WindowLeft = int.MinValue;
		public int WindowTop = int.MinValue;
		public int WindowWidth = int.MinValue;
		public int WindowHeight = int.MinValue;
		public bool WindowMaximized = false;
		public bool WindowShowTray = false;
		public bool WindowShowTaskbar = true;
		public string CompactSkin = "";
		public int CompactLeft = int.MinValue;
		public int CompactTop = int.MinValue;
		public bool ConfirmLibraryDelete1 = true;
		public bool ConfirmLibraryDeleteN = true;
		public bool ConfirmPlaylistDelete1 = true;
		public bool ConfirmPlaylistDeleteN = true;

		public bool FromXmlFile(string sPath)
		{
			// A missing or malformed file throws in Load before any field changes, so false is
			// returned with every setting as it was.
			try {
				XmlDocument doc = new XmlDocument();
				// With no resolver, Load fetches no external DTD or entity.
				doc.XmlResolver = null;
				doc.Load(sPath);
				// The options element, past an XML declaration that the file may begin with.
				return this.FromXmlNode(doc.DocumentElement);
			} catch { }
			return false;
		}

		/// <summary>
		/// Fields are assigned in order. If one read throws, the fields before it already hold new
		/// values, the rest keep their old ones, and false is returned.
		/// </summary>
		public bool FromXmlNode(XmlNode oNode)
		{
			try {
                this.Language = MELSALIO.Classes.Xml.StringFromXml(MELSALIO.Classes.Xml.GetString(oNode, "Global-Language", "English"));
				this.PlaylistVisible = MELSALIO.Classes.Xml.GetBool(oNode, "Playlist-Visible", true);
				this.PlaylistSplitter = MELSALIO.Classes.Xml.GetDouble(oNode, "Playlist-Splitter", 50);
				this.PlaylistAutoSave = MELSALIO.Classes.Xml.GetBool(oNode, "Playlist-AutoSave", true);
				this.PlaylistLoop = MELSALIO.Classes.Xml.GetBool(oNode, "Playlist-Loop", true);
				this.PlaylistShuffle = MELSALIO.Classes.Xml.GetBool(oNode, "Playlist-Shuffle", false);
                this.PlaylistMediaPosition = MELSALIO.Classes.Xml.GetDouble(oNode, "Playlist-MediaPosition", 0);
				this.LibraryVisible = MELSALIO.Classes.Xml.GetBool(oNode, "Library-Visible", true);
				this.LibrarySplitter = MELSALIO.Classes.Xml.GetDouble(oNode, "Library-Splitter", 50);
				this.LibraryLoadFileInfo = MELSALIO.Classes.Xml.GetBool(oNode, "Library-LoadFileInfo", true);
				this.LibraryFilters = MELSALIO.Classes.Xml.StringFromXml(MELSALIO.Classes.Xml.GetString(oNode, "Library-Filters", ""));
				this.WindowLeft = MELSALIO.Classes.Xml.GetInt(oNode, "Window-Left", int.MinValue);
				this.WindowTop = MELSALIO.Classes.Xml.GetInt(oNode, "Window-Top", int.MinValue);
				this.WindowWidth = MELSALIO.Classes.Xml.GetInt(oNode, "Window-Width", int.MinValue);
				this.WindowHeight = MELSALIO.Classes.Xml.GetInt(oNode, "Window-Height", int.MinValue);
				this.WindowMaximized = MELSALIO.Classes.Xml.GetBool(oNode, "Window-Maximized", false);
				this.WindowShowTray = MELSALIO.Classes.Xml.GetBool(oNode, "Window-ShowTray", false);
				this.WindowShowTaskbar = MELSALIO.Classes.Xml.GetBool(oNode, "Window-ShowTaskbar", true);
				this.CompactLeft = MELSALIO.Classes.Xml.GetInt(oNode, "Compact-Left", int.MinValue);
				this.CompactTop = MELSALIO.Classes.Xml.GetInt(oNode, "Compact-Top", int.MinValue);
				this.CompactSkin = MELSALIO.Classes.Xml.StringFromXml(MELSALIO.Classes.Xml.GetString(oNode, "Compact-Skin", ""));
				this.ConfirmLibraryDelete1 = MELSALIO.Classes.Xml.GetBool(oNode, "Confirm-Library-Delete1", true);
				this.ConfirmLibraryDeleteN = MELSALIO.Classes.Xml.GetBool(oNode, "Confirm-Library-DeleteN", true);
				this.ConfirmPlaylistDelete1 = MELSALIO.Classes.Xml.GetBool(oNode, "Confirm-Playlist-Delete1", true);
				this.ConfirmPlaylistDeleteN = MELSALIO.Classes.Xml.GetBool(oNode, "Confirm-Playlist-DeleteN", true);
				return true;
			} catch { }
			return false;
		}

		public bool ToXmlFile(string sPath)
		{
			try {
				// Each Set call returns the text for one entry, and s collects these entries in
				// the same order as FromXmlNode reads them.
				string s = "";
                s += MELSALIO.Classes.Xml.SetString("Global-Language", MELSALIO.Classes.Xml.StringToXml(this.Language));
				s += MELSALIO.Classes.Xml.SetBool("Playlist-Visible", this.PlaylistVisible);
				s += MELSALIO.Classes.Xml.SetDouble("Playlist-Splitter", this.PlaylistSplitter);
				s += MELSALIO.Classes.Xml.SetBool("Playlist-AutoSave", this.PlaylistAutoSave);
				s += MELSALIO.Classes.Xml.SetBool("Playlist-Loop", this.PlaylistLoop);
				s += MELSALIO.Classes.Xml.SetBool("Playlist-Shuffle", this.PlaylistShuffle);
                s += MELSALIO.Classes.Xml.SetDouble("Playlist-MediaPosition", this.PlaylistMediaPosition);
				s += MELSALIO.Classes.Xml.SetBool("Library-Visible", this.LibraryVisible);
				s += MELSALIO.Classes.Xml.SetDouble("Library-Splitter", this.LibrarySplitter);
				s += MELSALIO.Classes.Xml.SetBool("Library-LoadFileInfo", this.LibraryLoadFileInfo);
				s += MELSALIO.Classes.Xml.SetString("Library-Filters", MELSALIO.Classes.Xml.StringToXml(this.LibraryFilters));
				s += MELSALIO.Classes.Xml.SetInt("Window-Left", this.WindowLeft);
				s += MELSALIO.Classes.Xml.SetInt("Window-Top", this.WindowTop);
				s += MELSALIO.Classes.Xml.SetInt("Window-Width", this.WindowWidth);
				s += MELSALIO.Classes.Xml.SetInt("Window-Height", this.WindowHeight);
				s += MELSALIO.Classes.Xml.SetBool("Window-Maximized", this.WindowMaximized);
				s += MELSALIO.Classes.Xml.SetBool("Window-ShowTray", this.WindowShowTray);
				s += MELSALIO.Classes.Xml.SetBool("Window-ShowTaskbar", this.WindowShowTaskbar);
				s += MELSALIO.Classes.Xml.SetInt("Compact-Left", this.CompactLeft);
				s += MELSALIO.Classes.Xml.SetInt("Compact-Top", this.CompactTop);
				s += MELSALIO.Classes.Xml.SetString("Compact-Skin", MELSALIO.Classes.Xml.StringToXml(this.CompactSkin));
				s += MELSALIO.Classes.Xml.SetBool("Confirm-Library-Delete1", this.ConfirmLibraryDelete1);
				s += MELSALIO.Classes.Xml.SetBool("Confirm-Library-DeleteN", this.ConfirmLibraryDeleteN);
				s += MELSALIO.Classes.Xml.SetBool("Confirm-Playlist-Delete1", this.ConfirmPlaylistDelete1);
				s += MELSALIO.Classes.Xml.SetBool("Confirm-Playlist-DeleteN", this.ConfirmPlaylistDeleteN);
                // The collected entries become the value of a single "options" entry. s is passed
                // without StringToXml because it already holds the entries. The file is
                // overwritten as UTF-8, and Encoding.UTF8 writes a byte order mark first.
                // FromXmlFile reads these entries back from the document's root element.
                File.WriteAllText(sPath, MELSALIO.Classes.Xml.SetString("options", s), System.Text.Encoding.UTF8);
				return true;
			} catch { }
			// Any exception, such as a failed write, gives false.
			return false;
		}
	}
}
