/*
 * Draws a custom list control whose items divide the client area into equal horizontal bands,
 * stacked top to bottom. Each band shows an optional image centered above an optional line of
 * text. Every paint recomputes each item's Bounds in ComputeLayout before DrawItems renders them,
 * and mouse hit testing uses those stored bounds, so it depends on an earlier paint. Selection is
 * a single index, set through the SelectedIndex setter by mouse clicks and by the arrow, page,
 * Home and End keys that ProcessDialogKey routes in. The setter raises SelectedIndexChanged and
 * repaints, and the selected band is filled and outlined by a FormatRect built from the system
 * highlight color.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;

namespace MELSALIO.MediaPlayer.Controls
{
    //****************************************************************************
    //
    //****************************************************************************
    public class ListBoxOptions : Control
    {
        //****************************************************************************
        //
        //****************************************************************************
        public event EventHandler SelectedIndexChanged;
        protected void OnSelectedIndexChanged()
        {
            // SelectedIndexChanged is raised with null event arguments; a null event means there
            // are no subscribers.
            if (null == SelectedIndexChanged)
                return;

            SelectedIndexChanged(this, null);
        }

        //****************************************************************************
        //
        //****************************************************************************
        public int SelectedIndex
        {
            get { return m_nSelectedIndex; }

            set
            {
                // Assigning the current index again raises nothing and skips the repaint; other
                // values are stored without a range check.
                if (m_nSelectedIndex == value)
                    return;

                m_nSelectedIndex = value;
                OnSelectedIndexChanged();
                Invalidate();
            }
        }

        //****************************************************************************
        //
        //****************************************************************************
        public ListItem SelectedItem
        {
            get
            {
                // Any index outside the list, including the -1 used for no selection, gives null.
                if (m_nSelectedIndex >= 0 && m_nSelectedIndex < m_oItems.Count)
                    return m_oItems[m_nSelectedIndex];

                return null;
            }
        }

        //****************************************************************************
        //
        //****************************************************************************
        public ListItems Items
        {
            get { return m_oItems; }
        }

        //****************************************************************************
        //
        //****************************************************************************
        public class ListItem
        {
            public string Text
            {
                get { return m_strText; }
                set { m_strText = value; }
            }
            string m_strText = "";

            public Image Image
            {
                get { return m_oImage; }
                set { m_oImage = value; }
            }
            Image m_oImage = null;

            public object Tag
            {
                get { return m_oTag; }
                set { m_oTag = value; }
            }
            /// <summary>
            /// Tag defaults to an empty string, not null.
            /// </summary>
            object m_oTag = "";

            public Rectangle Bounds
            {
                get { return m_oBounds; }
                set { m_oBounds = value; }
            }
            /// <summary>
            /// ComputeLayout writes this during paint. Until the first paint after an item is
            /// added, it is an empty rectangle that contains no point, so the item cannot be
            /// clicked yet.
            /// </summary>
            Rectangle m_oBounds = new Rectangle();
        }

        //****************************************************************************
        //
        //****************************************************************************
        public class ListItems : List<ListItem>
        {
            public ListItems(): base()
            {
            }
        }

        //**************Underlying fields *******************************************
        ListItems m_oItems = new ListItems();
        /// <summary>
        /// -1 means no selection.
        /// </summary>
        int m_nSelectedIndex = -1;

        //**************Appearance storage *******************************************
        int m_nThumbnailBorder = 2;
        /// <summary>
        /// Highlight style for the selected band; the constructor sets its colors and styles.
        /// </summary>
        MELSALIO.MediaPlayer.Classes.Appearance.FormatRect m_oSelectedItemFormat = new MELSALIO.MediaPlayer.Classes.Appearance.FormatRect();
        /// <summary>
        /// Inner drawing area, recomputed at the start of each paint and shrunk by 2 pixels on
        /// every side inside the border.
        /// </summary>
        Rectangle m_oClientBounds = new Rectangle();

        //****************************************************************************
        //
        //****************************************************************************
        public ListBoxOptions() : base()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);	// Do not let base class erase background
            SetStyle(ControlStyles.ResizeRedraw, true);	// Redraw on resize

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);	// Enable buffering

            // The highlight fill runs from MenuHighlight at alpha 64 to the opaque MenuHighlight,
            // with a MenuHighlight outline.
            m_oSelectedItemFormat.BrushColor1 = Color.FromArgb(64, SystemColors.MenuHighlight);
            m_oSelectedItemFormat.BrushColor2 = SystemColors.MenuHighlight;
            m_oSelectedItemFormat.BrushStyle = MELSALIO.MediaPlayer.Classes.Appearance.BrushStyles.CenterWide;
            m_oSelectedItemFormat.PenColor1 = SystemColors.MenuHighlight;
            m_oSelectedItemFormat.PenStyle = MELSALIO.MediaPlayer.Classes.Appearance.PenStyles.Rect1;
        }

        //****************************************************************************
        //
        //****************************************************************************
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

           // The hit point is the current cursor position converted to client coordinates, not the
           // position in the event arguments. The first item whose bounds contain it becomes
           // selected, and a click outside every item leaves the selection unchanged.
           Point oPoint = this.PointToClient(Cursor.Position);

            for (int i = 0; i < m_oItems.Count; i++)
            {
                if (!m_oItems[i].Bounds.Contains(oPoint))
                    continue;

                this.SelectedIndex = i;
                break;
            }
        }

        //****************************************************************************
        //
        //****************************************************************************
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Navigation keys that OnKeyDown handles are consumed here, so they do not go on to
            // dialog focus navigation.
            if (this.OnKeyDown(keyData))
                return true;

            return base.ProcessDialogKey(keyData);
        }

        //****************************************************************************
        //
        //****************************************************************************
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // With items present, the background is not erased here because OnPaint clears it
            // itself. With an empty list, the base paints it and OnPaint draws nothing else.
            if (m_oItems.Count < 1)
                base.OnPaintBackground(pevent);
        }

        //****************************************************************************
        //
        //****************************************************************************
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            m_oClientBounds = this.ClientRectangle;

            if (m_oItems.Count < 1)
                return;

            e.Graphics.Clear(this.BackColor);

            // Example: a 200 by 100 client area gets a border at (0,0) sized 199 by 99, so its
            // right and bottom lines fall on the last pixel column and row, and the inner bounds
            // become (2, 2, 196, 96).
            e.Graphics.DrawRectangle(SystemPens.ButtonShadow, m_oClientBounds.Left, m_oClientBounds.Top, m_oClientBounds.Width - 1, m_oClientBounds.Height - 1);
            m_oClientBounds.Inflate(-2, -2);

            // Layout is redone on every paint, so the bands follow resizes and changes in the item
            // count.
            ComputeLayout();
            DrawItems(e.Graphics);
        }

        //****************************************************************************
        //
        //****************************************************************************
        public void AddItem(string strText, Image oImage, object oTag)
        {
            // The item is added without a repaint; it gets its Bounds and appears on the next
            // paint.
            ListItem item = new ListItem();
            item.Text = strText;
            item.Image = oImage;
            item.Tag = oTag;

            Items.Add(item);
        }

        //****************************************************************************
        //
        //****************************************************************************
        public void ClearItems()
        {
            for (int n = 0; n < Items.Count; n++)
            {
                // Items whose runtime type is a subclass of ListItem are skipped, so only the
                // images of plain ListItem objects are disposed.
                if (Items[n].GetType() != typeof(ListItem))
                    continue;

                // Help clean up
                ListItem oItem = Items[n];
                if (null == oItem.Image)
                    continue;

                // The list owns the images passed to AddItem and disposes them here, so a caller
                // must not keep using such an image after ClearItems.
                oItem.Image.Dispose();
                System.GC.SuppressFinalize(oItem.Image);
                oItem.Image = null;
            }

            Items.Clear();
            // The selection is reset directly, bypassing the setter, so SelectedIndexChanged is
            // not raised and no repaint is requested.
            m_nSelectedIndex = -1;
        }

	    //****************************************************************************
        //
        //****************************************************************************
	    public void SetItemText(int nIndex, string sText) 
        { 
		    // Out-of-range indexes are ignored. The new text shows on the next paint, because no
		    // repaint is requested.
		    if (nIndex >= 0 && nIndex < Items.Count)
			    Items[nIndex].Text = sText; 
	    }

        //****************************************************************************
        //
        //****************************************************************************
        public bool OnKeyDown(Keys eKey)
        {
            // With an empty list no key is handled, so every key goes on to normal dialog
            // processing.
            if (m_oItems.Count < 1)
                return false;

            switch (eKey)
            {
                case Keys.Up:
                case Keys.PageUp:
                    // Page keys move one item, like the arrows. From no selection (-1), both Up
                    // and Down select item 0.
                    SelectedIndex = Math.Max(0, m_nSelectedIndex - 1);
                    return true;

                case Keys.Down:
                case Keys.PageDown:
                    SelectedIndex = Math.Min(m_oItems.Count - 1, m_nSelectedIndex + 1);
                    return true;

                case Keys.Home:
                    SelectedIndex = 0;
                    return true;

                case Keys.End:
                    SelectedIndex = m_oItems.Count - 1;
                    return true;
            }

            return false;
        }

        //****************************************************************************
        //
        //****************************************************************************
        protected void ComputeLayout()
        {
            // Band bottoms are spaced (inner height + 2) / count apart, counted from 0. Example:
            // inner top 2 and height 96 with four items gives 24.5, and the bands are 2–24, 25–49,
            // 50–73 and 74–98. Each band starts one pixel below the previous bottom, and the last
            // ends at the inner bottom. OnPaint calls this only after its empty-list check, so the
            // count is never zero.
            double dItemHeight = (double)(m_oClientBounds.Height + 2) / m_oItems.Count;

            int nLeft = m_oClientBounds.Left;
            int nWidth = m_oClientBounds.Width;
            int nTop = m_oClientBounds.Top;

            for (int i = 0; i < m_oItems.Count; i++)
            {
                double dBottom = dItemHeight * (1 + i);
                // The cast truncates, so each band ends at or just above its fractional bottom.
                int nHeight = (int)(dBottom - nTop);

                m_oItems[i].Bounds = new Rectangle(nLeft, nTop, nWidth, nHeight);
                nTop = m_oItems[i].Bounds.Bottom + 1;
            }
        }

        //****************************************************************************
        //
        //****************************************************************************
        protected void DrawItems(System.Drawing.Graphics oGraphics)
        {
            for (int i = 0; i < m_oItems.Count; i++)
                DrawItem(oGraphics, i);
        }

        //****************************************************************************
        //
        //****************************************************************************
        protected void DrawItem(System.Drawing.Graphics oGraphics, int nIndex)
        {
            ListItem item = m_oItems[nIndex];
            Rectangle rect = item.Bounds;

            // The selection highlight is drawn first, so the image and text appear on top of it.
            if (nIndex == m_nSelectedIndex)
                m_oSelectedItemFormat.Draw(oGraphics, rect);

	        // Calc length of text
	        int nHeight = 0;
            // The content block height is the rounded-up font line height if there is text, plus
            // the image height if there is an image, plus the 2-pixel border. An item with neither
            // is left blank apart from any highlight.
            if (item.Text.Length > 0)
                nHeight += (int)Math.Ceiling(Font.GetHeight(oGraphics));
            if (null != item.Image)
                nHeight += item.Image.Height;

            if (nHeight > 0)
                nHeight += m_nThumbnailBorder;
            else
                return;

            // Example: a band at top 0 and height 60, with a 14-pixel line and a 32-pixel image,
            // gives a 48-pixel block centered at y 30. The block spans 6 to 54, the image is drawn
            // from y 6, and the text sits at the bottom of the block.
            int nX = rect.Left + rect.Width / 2;
            int nY = rect.Top + rect.Height / 2;

            Rectangle textRect = new Rectangle(rect.Left, nY - nHeight / 2, rect.Width, nHeight);

            // Center image
            bool bDrewImage = false;
            if (null != item.Image)
            {
                // The image is drawn only when the band is taller than it; otherwise it is skipped
                // and the text falls back to left alignment.
                if (rect.Height > item.Image.Height)
                {
                    oGraphics.DrawImage(item.Image, nX - item.Image.Width / 2, nY - nHeight / 2, item.Image.Width, item.Image.Height);
                    bDrewImage = true;
                }
            }

            // Draw text
            if (item.Text.Length > 0)
            {
                StringFormat fmt = new StringFormat();
                fmt.FormatFlags = StringFormatFlags.NoWrap;
                fmt.Trimming = StringTrimming.EllipsisCharacter;
                // Text is centered under a drawn image and left-aligned otherwise. LineAlignment
                // Far puts it at the bottom of the block, and NoWrap with ellipsis trimming keeps
                // it to one shortened line.
                fmt.Alignment = bDrewImage ? StringAlignment.Center : StringAlignment.Near;
                fmt.LineAlignment = StringAlignment.Far;

                // The SolidBrush and StringFormat are created for each item on every paint and
                // disposed after drawing.
                SolidBrush oBrush = new SolidBrush(this.ForeColor);
                oGraphics.DrawString(item.Text, base.Font, oBrush, textRect, fmt);
                oBrush.Dispose();
                fmt.Dispose();
            }
        }
    }
}
