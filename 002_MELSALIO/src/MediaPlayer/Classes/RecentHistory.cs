using System.Collections.Generic;

namespace MELSALIO.MediaPlayer.Classes {
	/// <summary>
	/// Most recent first, each text once, at most the capacity given; kept in the options as one
	/// string joined by a separator.
	/// </summary>
	public class RecentHistory : List<string> {
		private int		m_nCapacity;

		public RecentHistory(int nCapacity) {
			m_nCapacity	= nCapacity;
		}

		/// <summary>
		/// A text already in the list moves to the front; the oldest falls off past the capacity.
		/// </summary>
		public void Push(string sText) {
			Remove(sText);
			Insert(0, sText);
			if (Count > m_nCapacity) RemoveRange(m_nCapacity, Count - m_nCapacity);
		}

		public string Join(char cSeparator) {
			return string.Join(cSeparator.ToString(), ToArray());
		}

		public void Load(string sJoined, char cSeparator) {
			Clear();
			if (null == sJoined) return;
			foreach (string sText in sJoined.Split(new char[] { cSeparator }, System.StringSplitOptions.RemoveEmptyEntries))
				if (Count < m_nCapacity) Add(sText);
		}
	}
}
