/*
 * Shows a list of media items in a virtual-mode details list, where rows are built on demand. The
 * control keeps its own ordered view list, separate from the library it is given. Callers change
 * that list with the MediaItems methods and then call UpdateView, which sets VirtualListSize. The
 * ListView then asks OnRetrieveVirtualItem for each row it needs. MediaItemsUpdateView maps the
 * visible rows back to their indices in the library and repaints only when a changed range of
 * library indices covers a visible row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using MELSALIO.MediaPlayer.Classes;
using MELSALIO.MediaPlayer;
using MELSALIO.Imports;

namespace MELSALIO.MediaPlayer.Controls
{
	public class ListViewLibrary : ListView
	{
		//=====================================================
		#region Variables
		//=====================================================
		
		//Library...
		private MediaLibrary m_oLibrary = new MediaLibrary();
		
		//View Items...
		private MediaItems m_oViewItems = new MediaItems();
		/// <summary>
		/// Fallback row for when building a real row fails; it has one empty cell per column.
		/// </summary>
		private ListViewItem m_oListItemBlank = null;
		
		//View Imagelist...
		private ImageList m_oImageList = new ImageList();
		
		#endregion

		//=====================================================
		#region Class Implementation
		//=====================================================
		public MediaItem FocusedMediaItem
		{
			// Uses the focused row's Tag first and falls back to the first selected index. Any
			// exception yields null.
			get
			{
				try
				{
					if(null!=FocusedItem && null!=FocusedItem.Tag)
						return (MediaItem)(FocusedItem.Tag);
					else if(0<SelectedIndices.Count)
						return MediaItemsGetAt(SelectedIndices[0]);
					else
						return null;
				}
				catch
				{
				}
				return null;
			}
		}
		
		public ListViewLibrary()
		{
			SetStyle(
					ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(
					ControlStyles.ResizeRedraw, true);
			SetStyle(
					ControlStyles.OptimizedDoubleBuffer, true);
			
			// Image index 0 is audio and 1 is video; this order must match the ImageIndex choice
			// in OnRetrieveVirtualItem.
			m_oImageList.Images.Add(Properties.Resources.ListAudioFile16);
			m_oImageList.Images.Add(Properties.Resources.ListVideoFile16);
			
			CreateColumns();
			// Must run after CreateColumns, because the blank row's cell count comes from
			// Columns.Count.
			CreateBlankItem();
			
			View						= System.Windows.Forms.View.Details;
			HideSelection				= false;
			HeaderStyle					= ColumnHeaderStyle.Nonclickable;
			FullRowSelect				= true;
			MultiSelect					= true;
			ShowGroups					= false;
			SmallImageList				= m_oImageList;
			VirtualMode					= true;
		}
		
		protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
		{
			base.OnRetrieveVirtualItem(e);
			try
			{
				// Subitems are added in column order: directory, Duration, then six tag cells. The
				// else branch adds six empty cells so every row has all nine cells.
				MediaItem oItem = m_oViewItems[e.ItemIndex];
				ListViewItem oLVI = new ListViewItem(oItem.Title);
				
				CreateSubitem(oLVI, Path.GetDirectoryName(oItem.Path));
				CreateSubitem(oLVI, oItem.Duration);
				if( Options.Main.LibraryLoadFileInfo && null != oItem.Info )
				{
					CreateSubitem(oLVI, oItem.Info.Artist);
					CreateSubitem(oLVI, oItem.Info.Album);
					CreateSubitem(oLVI, oItem.Info.Year);
					CreateSubitem(oLVI, oItem.Info.Track);
					CreateSubitem(oLVI, oItem.Info.Title);
					CreateSubitem(oLVI, oItem.Info.Genre);
				}
				else
				{
					CreateSubitem(oLVI, "");
					CreateSubitem(oLVI, "");
					CreateSubitem(oLVI, "");
					CreateSubitem(oLVI, "");
					CreateSubitem(oLVI, "");
					CreateSubitem(oLVI, "");
				}
				
				// Audio gets icon 0; any other type gets icon 1.
				oLVI.ImageIndex = (MediaTypes.Audio==oItem.Type)?(0):(1);
				
				oLVI.Tag = oItem;
				e.Item = oLVI;
			}
			catch
			{
				// Any failure, such as an index past the view list, shows the blank row instead of
				// throwing.
				e.Item = m_oListItemBlank;
			}
			return;
		}
		
		public void MediaItemsSetLibrary(MediaLibrary oLibrary)
		{
			m_oLibrary = oLibrary;
		}
		
		public int MediaItemsGetCount()
		{
			return m_oViewItems.Count;
		}
		
		public MediaItem MediaItemsGetAt(int nListIndex)
		{
			return m_oViewItems[nListIndex];
		}
		
		public void MediaItemsClear()
		{
			// The virtual size is shrunk before clearing, so the list is not asked for rows the
			// emptied view no longer has.
			VirtualListSize = 0;
			m_oViewItems.Clear();
		}
		
		public void MediaItemsAdd(MediaItem oItem)
		{
			// Does not change VirtualListSize; call UpdateView after adding.
			m_oViewItems.Add(oItem);
		}
		
		public void MediaItemsRemoveAt(int nListIndex)
		{
			m_oViewItems.RemoveAt(nListIndex);
		}
		
		public void MediaItemsRemoveItems(MediaItems oItems)
		{
			BeginUpdate();
			for(int i=0; i<oItems.Count; i++)
			{
				try
				{
					// A failure on one item is ignored so the remaining items are still removed;
					// UpdateView then resizes the list.
					m_oViewItems.Remove( oItems[i] );
				}
				catch
				{
				}
			}
			UpdateView();
			EndUpdate();
		}
		
		/// <summary>
		/// Updates the list when virtual indices have changed.
		/// </summary>
		/// <param name="nFirstIndex">First virtual index.</param>
		/// <param name="nLastIndex">Last virtual index.</param>
		public void MediaItemsUpdateView(int nFirstIndex, int nLastIndex)
		{
			try
			{
				if(0>=m_oViewItems.Count)
					return;
				
				// Row height comes from the first row, and Math.Max guards against dividing by
				// zero. For example, a client height of 100 with a row height of 17 gives
				// ceil(5.88) = 6 visible rows.
				int nItemHeight = GetItemRect(0).Height;
				int nVisibleItems = (int)Math.Ceiling( (double)(ClientRectangle.Height) / Math.Max( 1, nItemHeight ) );
				
				//Check if any of the visible items has changed...
				int nTopIndex = TopItem.Index;
				// This end index can run past the list, so it is clamped. For example, with 10
				// items, top 7 and 6 visible rows, 13 becomes 9.
				int nEndIndex = nTopIndex + nVisibleItems;
				
				nTopIndex = Math.Max( 0, Math.Min( m_oViewItems.Count-1, nTopIndex ) );
				nEndIndex = Math.Max( 0, Math.Min( m_oViewItems.Count-1, nEndIndex ) );
				
				int nTopVirtualIndex	= m_oLibrary.IndexOf(MediaItemsGetAt(nTopIndex));
				int nEndVirtualIndex	= m_oLibrary.IndexOf(MediaItemsGetAt(nEndIndex));
				
				// Returns early when the top row's library index lies after the range or the last
				// row's library index lies before it.
				if( nTopVirtualIndex>nLastIndex || nEndVirtualIndex<nFirstIndex )
					return;
				
				bool bUpdate = false;
				
				//Check first and last...
				if( !bUpdate )
				{
					if( nFirstIndex<=nTopVirtualIndex && nTopVirtualIndex<=nLastIndex )
						bUpdate = true;
				}
				if( !bUpdate )
				{
					if( nFirstIndex<=nEndVirtualIndex && nEndVirtualIndex<=nLastIndex )
						bUpdate = true;
				}
				
				//Check intermediate items...
				if( !bUpdate )
				{
					// Only rows strictly between the top and end are checked here, since both ends
					// were checked above.
					for(int i=nTopIndex+1; i<nEndIndex; i++)
					{
						int nVirtualIndex	= m_oLibrary.IndexOf(MediaItemsGetAt(i));
						if( nFirstIndex<=nVirtualIndex && nVirtualIndex<=nLastIndex )
						{
							bUpdate = true;
							break;
						}
					}
				}
				
				if( bUpdate )
					Invalidate();
			}
			catch
			{
			}
		}
		
		public MediaItems MediaItemsGetSelectedItems()
		{
			MediaItems oItems = new MediaItems();
			
			// The selected indices are copied out first and then mapped to items through the view
			// list.
			int[] nIndices = new int[SelectedIndices.Count];
			SelectedIndices.CopyTo(nIndices,0);
			for(int i=0; i<nIndices.Length; i++)
				oItems.Add( MediaItemsGetAt(nIndices[i]) );
			
			return oItems;
		}
		
		public void UpdateView()
		{
			// Must follow any add or remove so the number of rows the list shows matches the view
			// list.
			VirtualListSize = m_oViewItems.Count;
		}
		
		#region Helper methods
		/// <summary>
		/// Creates columns.
		/// </summary>
		private void CreateColumns()
		{
			// Column order must match the order of subitems in OnRetrieveVirtualItem.
			Columns.Clear();
			Columns.Add("Name", 200);
			Columns.Add("Path", 200);
			Columns.Add("Duration", 60, HorizontalAlignment.Right);
			Columns.Add("Artist", 60, HorizontalAlignment.Left);
			Columns.Add("Album", 60, HorizontalAlignment.Left);
			Columns.Add("Year", 40, HorizontalAlignment.Left);
			Columns.Add("#", 24, HorizontalAlignment.Right);
			Columns.Add("Title", 60, HorizontalAlignment.Left);
			Columns.Add("Genre", 60, HorizontalAlignment.Left);
		}

		/// <summary>
		/// Creates a blank list item.
		/// </summary>
		private void CreateBlankItem()
		{
			m_oListItemBlank = new ListViewItem("");
			// Starts at 1 because the item text already fills the first column.
			for(int i=1; i<Columns.Count; i++) m_oListItemBlank.SubItems.Add("");
		}
		
		/// <summary>
		/// Creates list subitem.
		/// </summary>
		private void CreateSubitem(ListViewItem oItem, string sValue)
		{
			// Null tag fields become empty cells.
			if(null==sValue)
				oItem.SubItems.Add("");
			else
				oItem.SubItems.Add( sValue );	
		}
		#endregion
		
		#endregion
	}
}
