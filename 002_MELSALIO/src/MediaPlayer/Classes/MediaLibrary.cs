using System;
using System.Collections.Generic;

namespace MELSALIO.MediaPlayer.Classes {
	/// <summary>
	/// The media library: items in the order they were added, each path once (ignoring case).
	/// Every member locks the list, so the background info loader can read it while the view
	/// adds and removes items.
	/// </summary>
	public class MediaLibrary {
		private MediaItems		m_oItems	= new MediaItems();
		private HashSet<string>	m_oPaths	= new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		public int Count {
			get {
				lock (m_oItems) return m_oItems.Count;
			}
		}

		public MediaItem this[int nIndex] {
			get {
				lock (m_oItems) return m_oItems[nIndex];
			}
		}

		public int IndexOf(MediaItem oItem) {
			lock (m_oItems) return m_oItems.IndexOf(oItem);
		}

		/// <summary>
		/// Appends the items whose paths are not in the library yet; false when none was new.
		/// </summary>
		public bool AddItems(MediaItems arItems) {
			bool	bChanged	= false;
			lock (m_oItems) {
				foreach (MediaItem oItem in arItems) {
					if (!m_oPaths.Add(oItem.Path)) continue;
					m_oItems.Add(oItem);
					bChanged	= true;
				}
			}
			return bChanged;
		}

		public void RemoveItems(MediaItems arItems) {
			HashSet<MediaItem>	oRemove	= new HashSet<MediaItem>(arItems);
			lock (m_oItems) {
				m_oItems.RemoveAll(delegate(MediaItem oItem) {
					if (!oRemove.Contains(oItem)) return false;
					m_oPaths.Remove(oItem.Path);
					return true;
				});
			}
		}

		public void ClearItems() {
			lock (m_oItems) {
				m_oItems.Clear();
				m_oPaths.Clear();
			}
		}

		/// <summary>
		/// A copy of the items, for saving.
		/// </summary>
		public MediaItems GetAllItems() {
			MediaItems	arItems	= new MediaItems();
			lock (m_oItems) arItems.AddRange(m_oItems);
			return arItems;
		}
	}
}
