using System;
using System.Windows.Forms;
using MELSALIO.MediaPlayer.Classes;
using MELSALIO.MediaPlayer.Properties;

/// <summary>
/// Displays a list of playing queue items.
/// </summary>
public sealed class FileListView : ListView
{
    private ListViewItem errorItem = null;
    private MediaLibrary library = new MediaLibrary();
    private MediaItems entries = new MediaItems();
    private ImageList imageList = new ImageList();

    /// <summary>
    /// Initializes a new instance of the <see cref="FileListView"/> class.
    /// </summary>
    public FileListView()
    {
        // Double buffering with all painting in WM_PAINT reduces flicker when the list redraws.
        this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
        this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
        this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
        // Image index 0 and 1 are chosen in OnRetrieveVirtualItem by file kind.
        this.imageList.Images.Add(Resources.ListAudioFile16);
        this.imageList.Images.Add(Resources.ListVideoFile16);
        this.CreateColumns();
        // Must follow CreateColumns, because the error item is sized by Columns.Count.
        this.CreateErrorItem();
        this.View = System.Windows.Forms.View.Details;
        this.HideSelection = false;
        this.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.FullRowSelect = true;
        this.MultiSelect = true;
        this.ShowGroups = false;
        this.SmallImageList = this.imageList;
        // Items are built on demand in OnRetrieveVirtualItem; VirtualListSize must be kept equal
        // to the entry count through RefreshVirtualSize.
        this.VirtualMode = true;
    }

    /// <summary>
    /// Gets the item with the keyboard focus.
    /// </summary>
    public MediaItem GetSelectedEntry()
    {
        try
        {
            // The focused item is preferred, and its Tag holds the entry. Otherwise the first
            // selected index is used; null is returned on no selection or any exception.
            var li = this.FocusedItem;
            if (li != null && li.Tag != null)
            {
                return (MediaItem)li.Tag;
            }

            if (this.SelectedIndices.Count < 1)
            {
                return null;
            }
            return this.GetEntryAt(this.SelectedIndices[0]);
        }
        catch
        {
        }
        return null;
    }

    protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
    {
        base.OnRetrieveVirtualItem(e);
        try
        {
            // A new item is built on each request. It must end with 9 cells to match the columns:
            // text, directory, one more field, then 6 detail cells.
            var pli = this.entries[e.ItemIndex];
            ListViewItem li = new ListViewItem(pli.Title);
            this.AddSubItem(li, System.IO.Path.GetDirectoryName(pli.Path));
            this.AddSubItem(li, pli.Duration);
            if (Options.Main.LibraryLoadFileInfo && pli.Info != null)
            {
                this.AddSubItem(li, pli.Info.Artist);
                this.AddSubItem(li, pli.Info.Album);
                this.AddSubItem(li, pli.Info.Year);
                this.AddSubItem(li, pli.Info.Track);
                this.AddSubItem(li, pli.Info.Title);
                this.AddSubItem(li, pli.Info.Genre);
            }
            else
            {
                // Six empty cells keep the cell count equal to the column count when details are
                // off or missing.
                this.AddSubItem(li, string.Empty);
                this.AddSubItem(li, string.Empty);
                this.AddSubItem(li, string.Empty);
                this.AddSubItem(li, string.Empty);
                this.AddSubItem(li, string.Empty);
                this.AddSubItem(li, string.Empty);
            }
            li.ImageIndex = (pli.Type == MediaTypes.Audio ? 0 : 1);
            li.Tag = pli;
            e.Item = li;
        }
        catch
        {
            // The shared error item is returned on any failure, such as an index beyond the
            // entries.
            e.Item = this.errorItem;
        }
    }

    /// <summary>
    /// Sets the library that gives each item its index.
    /// </summary>
    public void SetLibrary(MediaLibrary value)
    {
        this.library = value;
    }

    #region Functions

    public int GetEntryCount()
    {
        return this.entries.Count;
    }

    public MediaItem GetEntryAt(int index)
    {
        return this.entries[index];
    }

    public void ClearEntries()
    {
        // The size is zeroed before clearing, so the list never asks for an index the emptied
        // collection lacks.
        this.VirtualListSize = 0;
        this.entries.Clear();
    }

    public void AddEntry(MediaItem item)
    {
        // This does not change VirtualListSize; callers must call RefreshVirtualSize afterwards.
        this.entries.Add(item);
    }

    public void RemoveEntryAt(int index)
    {
        this.entries.RemoveAt(index);
    }

    public void RemoveEntries(MediaItems items)
    {
        this.BeginUpdate();
        for (int i = 0; i < items.Count; i++)
        {
            try
            {
                // A failed removal is skipped and the rest still run; the size is refreshed once
                // at the end.
                this.entries.Remove(items[i]);
            }
            catch
            {

            }
        }

        this.RefreshVirtualSize();
        this.EndUpdate();
    }

    /// <summary>
    /// Invalidates items if some have a library index in the given range, inclusive on both ends.
    /// 
    /// Call this to minimize redraw cost after modifying library items.
    /// </summary>
    public void InvalidateRange(int minIndex, int maxIndex)
    {
        try
        {
            if (this.entries.Count < 1)
            {
                return;
            }

            // Get the indices of all items that are visible and test their values.

            // items are always of the same height
            var r = this.GetItemRect(0);
            int h = r.Height;

            // How many items could be shown on the whole display
            int visibleCount = (int)System.Math.Ceiling((double)this.ClientRectangle.Height / System.Math.Max(1, h));

            // What is the current top item
            int itop = this.TopItem.Index;

            // What is the current bottom item index
            int ibot = itop + visibleCount;

            // Both indices are clamped to the last entry, so ibot is valid even near the end of
            // the list.
            itop = System.Math.Max(0, System.Math.Min(this.entries.Count - 1, itop));
            ibot = System.Math.Max(0, System.Math.Min(this.entries.Count - 1, ibot));

            // get the values of the top and bottom items
            int mintop = this.library.IndexOf(this.GetEntryAt(itop));
            int maxbot = this.library.IndexOf(this.GetEntryAt(ibot));

            // exit if the given range doesn't intersect the current range
            if (mintop > maxIndex || maxbot < minIndex)
            {
                return;
            }

            bool invalidate = false;
            if (!invalidate && minIndex <= mintop && mintop <= maxIndex)
            {
                invalidate = true;
            }

            if (!invalidate && minIndex <= maxbot && maxbot <= maxIndex)
            {
                invalidate = true;
            }

            // Check the median values if the above failed
            if (!invalidate)
            {
                // Only the rows strictly between top and bottom are checked, since those two were
                // tested above.
                for (int i = itop + 1; i < ibot; i++)
                {
                    int value = this.library.IndexOf(this.GetEntryAt(i));
                    if (minIndex <= value && value <= maxIndex)
                    {
                        invalidate = true;
                        break;
                    }
                }
            }

            // Invalidate if the current range intersect the [minIndex..maxIndex] interval
            if (invalidate)
            {
                this.Invalidate();
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Gets the list of selected items.
    /// </summary>
    public MediaItems GetSelectedEntries()
    {
        MediaItems items = new MediaItems();
        var ix = new int[this.SelectedIndices.Count];
        this.SelectedIndices.CopyTo(ix, 0);

        for (int i = 0; i < ix.Length; i++)
        {
            items.Add(this.GetEntryAt(ix[i]));
        }

        return items;
    }

    /// <summary>
    /// Updates the visible playing queue.
    /// 
    /// Call this to update the view to the queue, typically called by parent after changing the queue content. 
    /// </summary>
    public void RefreshVirtualSize()
    {
        this.VirtualListSize = this.entries.Count;
    }

    private void CreateColumns()
    {
        this.Columns.Clear();
        this.Columns.Add(ResourceStrings.Get(668187182), 200);
        this.Columns.Add(ResourceStrings.Get(668187223), 200);
        this.Columns.Add(ResourceStrings.Get(668187024), 60, HorizontalAlignment.Right);
        this.Columns.Add(ResourceStrings.Get(668187103), 60, HorizontalAlignment.Left);
        this.Columns.Add(ResourceStrings.Get(668186905), 60, HorizontalAlignment.Left);
        this.Columns.Add(ResourceStrings.Get(668186945), 40, HorizontalAlignment.Left);
        this.Columns.Add(ResourceStrings.Get(668186761), 24, HorizontalAlignment.Right);
        this.Columns.Add(ResourceStrings.Get(668186812), 60, HorizontalAlignment.Left);
        this.Columns.Add(ResourceStrings.Get(668186855), 60, HorizontalAlignment.Left);
    }

    /// <summary>
    /// Initializes an exception item that will be shown when a dynamic item
    /// retrieving fails.
    /// </summary>
    private void CreateErrorItem()
    {
        // initialize a singleton default item to be shown when something wrong
        this.errorItem = new ListViewItem(string.Empty);
        // Starts at 1 because the item's own text fills column 0.
        for (int i = 1; i < this.Columns.Count; i++)
        {
            this.errorItem.SubItems.Add(string.Empty);
        }
    }

    private void AddSubItem(ListViewItem item, string value)
    {
        // A null value becomes an empty cell, so the cell count still matches the columns.
        if (value == null)
        {
            item.SubItems.Add(string.Empty);
            return;
        }
        item.SubItems.Add(value);
    }

    #endregion
}
