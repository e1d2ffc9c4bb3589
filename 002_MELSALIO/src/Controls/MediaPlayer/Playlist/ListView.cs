namespace MELSALIO.Controls.MediaPlayer.Playlist
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  /// Playlist list view whose tracks can be reordered by dragging, with the played track shown in
  /// bold. The played track is kept as an index, so every move must look its position up again.
  /// </summary>
  public class ListView : System.Windows.Forms.ListView
  {
    public event EventHandler ItemOrderChanged;

    /// <summary>
    /// Index of the played item, or -1 when none. Moving items makes it stale, so OnMouseUp
    /// recomputes it from m_oItemSelected once a drag ends.
    /// </summary>
    private int m_nSelectedIndex = -1;

    private ListViewItem m_oItemDrag = null;

    /// <summary>
    /// Played item held for the length of a drag, so its new index can be found after items have
    /// moved.
    /// </summary>
    private ListViewItem m_oItemSelected = null;

    /// <summary>
    /// Index of the currently played item
    /// </summary>
    public int SelectedIndex
    {
      get { return m_nSelectedIndex; }
      set { SelectItem(value); }
    }

    public ListView()
    {
      // Double buffering cuts flicker, since items are moved on every mouse move during a drag.
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      SetStyle(ControlStyles.ResizeRedraw, true);
      SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
    }

    protected override void OnItemDrag(ItemDragEventArgs e)
    {
      base.OnItemDrag(e);

      // Set the drag node and select it
      m_oItemDrag = e.Item as ListViewItem;
      if(m_oItemDrag == null)
      {
        return;
      }

      // Set selected item
      if(m_nSelectedIndex >= 0)
      {
        // Capture the played item before any move shifts the indices.
        m_oItemSelected = Items[m_nSelectedIndex];
      }
      else
      {
        m_oItemSelected = null;
      }
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);

      // Raised on every mouse up that ends a drag, even if nothing moved. The event args are null.
      if(m_oItemDrag != null && ItemOrderChanged != null)
        ItemOrderChanged(this, null);

      // Save selected item
      if(m_oItemSelected != null)
        m_nSelectedIndex = Items.IndexOf(m_oItemSelected);

      // Reset values
      m_oItemSelected = null;
      m_oItemDrag = null;
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);
      if(m_oItemDrag != null)
      {
        // Items are moved live on each mouse move, not on drop.
        DragMove();
      }
    }

    private void DragMove()
    {
      // Get drop node
      Point p = this.PointToClient(Cursor.Position);
      ListViewItem drop = GetItemAt(p.X, p.Y);
      if(drop == null)
      {
        return;
      }

      if(m_oItemDrag == null)
      {
        m_oItemDrag = drop;
        // Set selected item
        if(m_nSelectedIndex >= 0)
          m_oItemSelected = Items[m_nSelectedIndex];
        else
          m_oItemSelected = null;
      }

      BeginUpdate();

      // Move the dragged node to the new location
      if(ShowGroups == false)
      {
        // Take the target index before removing, so the dragged item ends at the drop item's old
        // index. Example: dragging index 1 over index 4 gives A C D E B F from A B C D E F.
        int dropIndex = drop.Index;

        // If there already an item in the collection, remove it
        if(this.Items.IndexOf(m_oItemDrag) >= 0)
          this.Items.Remove(m_oItemDrag);

        this.Items.Insert(dropIndex, m_oItemDrag);
      }
      // Move the drag and drop items to the new locations
      else
      {
        // With groups shown, items only reorder within the drop item's group. An item from another
        // group is not found there and stays put.
        ListViewGroup group = drop.Group;
        if(group != null)
        {
          // Positions in the group's own collection, not in Items.
          int dropIndex = group.Items.IndexOf(drop);
          int dragIndex = group.Items.IndexOf(m_oItemDrag);
          if((dropIndex >= 0) && (dragIndex >= 0) && (dropIndex != dragIndex))
          {
            group.Items.RemoveAt(dragIndex);
            group.Items.Insert(dropIndex, m_oItemDrag);
          }
        }
      }

      // Show updates
      EndUpdate();
    }

    public void SelectItem(int nIndex)
    {
      try
      {
        // Indices past the end are ignored. Negative values are stored but change no fonts.
        if(nIndex >= Items.Count)
        {
          return;
        }

        BeginUpdate();
        m_nSelectedIndex = nIndex;
        if(m_nSelectedIndex >= 0)
        {
          for(int i = 0; i < Items.Count; ++i)
          {
            if(m_nSelectedIndex != i)
            {
              // Fonts are only replaced when the style differs, so unchanged items keep their Font
              // objects.
              if(Items[i].Font.Style == FontStyle.Bold)
              {
                Items[i].Font = new Font(this.Font, FontStyle.Regular);
              }
            }
            else if(Items[i].Font.Style != FontStyle.Bold)
            {
              Items[i].Font = new Font(this.Font, FontStyle.Bold);
            }
          }

          // Ensures that the specified item is visible within the control, scrolling the contents of the control if necessary. 
          Items[nIndex].EnsureVisible();
        }
        EndUpdate();
      }
      catch
      {
      }
    }
  }
}
