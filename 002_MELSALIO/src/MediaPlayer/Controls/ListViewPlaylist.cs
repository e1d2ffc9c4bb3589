using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MELSALIO.MediaPlayer.Controls
{
	/// <summary>
	/// Playlist rows, each holding its MediaItem in Tag. SelectedIndex is the played row, shown in
	/// bold, and is kept apart from the highlighted rows in SelectedIndices.
	/// </summary>
	public class ListViewPlaylist : ListView
	{
		/// <summary>
		/// Raised by SelectItem with the played row's MediaItem as the sender, or null for none.
		/// </summary>
		public event EventHandler SelectedItemChanged;
		
		private int m_nSelectedIndex = -1;
		private ImageList m_oImageList = new ImageList();
		
		/// <summary>
		/// Setting it only marks the played row again, for instance at its new index after rows
		/// above it were removed; it raises nothing.
		/// </summary>
		public int SelectedIndex
		{
			get { return m_nSelectedIndex; }
			set
			{
				m_nSelectedIndex = value;
				for (int i = 0; i < Items.Count; i++)
				{
					FontStyle eStyle = (i == m_nSelectedIndex) ? FontStyle.Bold : FontStyle.Regular;
					if (Items[i].Font.Style != eStyle) Items[i].Font = new Font(Font, eStyle);
				}
			}
		}
		
		public ListViewPlaylist()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			
			// Rows take image 0 for audio and 1 for every other type.
			m_oImageList.Images.Add(Properties.Resources.ListAudioFile16);
			m_oImageList.Images.Add(Properties.Resources.ListVideoFile16);
			SmallImageList = m_oImageList;
		}
		
		/// <summary>
		/// Makes the row the played one and raises SelectedItemChanged; an index outside the rows
		/// means none. bHighlight also makes it the only highlighted row, focused and scrolled into
		/// view.
		/// </summary>
		public void SelectItem(int nIndex, bool bHighlight)
		{
			if (nIndex >= Items.Count) nIndex = -1;
			SelectedIndex = Math.Max(-1, nIndex);
			
			if (bHighlight && m_nSelectedIndex >= 0)
			{
				SelectedIndices.Clear();
				Items[m_nSelectedIndex].Selected = true;
				Items[m_nSelectedIndex].Focused = true;
				EnsureVisible(m_nSelectedIndex);
			}
			
			if (null != SelectedItemChanged)
				SelectedItemChanged((m_nSelectedIndex >= 0) ? Items[m_nSelectedIndex].Tag : null, EventArgs.Empty);
		}
		
		/// <summary>
		/// The highlighted rows in ascending order.
		/// </summary>
		public List<int> GetSelectedIndices()
		{
			List<int> arIndices = new List<int>();
			foreach (int n in SelectedIndices) arIndices.Add(n);
			arIndices.Sort();
			return arIndices;
		}
	}
}
