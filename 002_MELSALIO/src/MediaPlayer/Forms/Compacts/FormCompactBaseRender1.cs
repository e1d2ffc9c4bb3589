using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.MediaPlayer.Classes;

namespace MELSALIO.MediaPlayer.Forms.Compacts
{
    /// <summary>
    /// Base form for a borderless window skinned from one picture. Register every entry in Buttons
    /// before calling Create, because the mask pass can only match pixels against buttons that
    /// already exist. Pure magenta is the transparency key, so those pixels are see-through and let
    /// clicks pass to what lies beneath.
    /// </summary>
    public class FormCompactBaseRender1 : Form
    {
        #region //---------------------------------------->> super classes <<----

        /// <summary>
        /// This class represent a bitmaped Button which contains informations
        /// for bitmaps, mask colors, ...
        /// </summary>
        public class Button
        {
            public string Tip = "";
            public Int32 Type = 0;
            public Int32 MaskColor = 0;
            public Rectangle Bounds = new Rectangle(-1, -1, 0, 0);
            public Bitmap BitmapHover = null;
            public Bitmap BitmapPress = null;

            public Button(Int32 nType, string sTip, Int32 nMaskR, Int32 nMaskG, Int32 nMaskB)
            {
                Type = nType;
                Tip = sTip;
                // Stored as a full ARGB value with alpha 255, so only opaque mask pixels of
                // exactly this color can match.
                MaskColor = Color.FromArgb(nMaskR, nMaskG, nMaskB).ToArgb();
            }

            public void ExtendBounds(Int32 nX, Int32 nY)
            {
                // Negative X or Y marks empty bounds, so the first matching pixel starts a 1x1
                // box.
                if (Bounds.X < 0 || Bounds.Y < 0)
                {
                    Bounds = new Rectangle(nX, nY, 1, 1);
                }
                else
                {
                    // extend left
                    if (nX < Bounds.Left)
                    {
                        // With X 10 and Width 4, pixel x 8 adds 2, so Width becomes 6 and X
                        // becomes 8; the right edge stays at 13.
                        Bounds.Width += Bounds.Left - nX;
                        Bounds.X = nX;
                    }
                    // extend right
                    if (nX >= Bounds.Right)
                    {
                        // Right is exclusive. With X 10 and Width 1, pixel x 13 adds 13 - 11 + 1 =
                        // 3, so Width becomes 4 and covers 10..13.
                        Bounds.Width += nX - Bounds.Right + 1;
                    }
                    // extend top
                    if (nY < Bounds.Top)
                    {
                        Bounds.Height += Bounds.Top - nY;
                        Bounds.Y = nY;
                    }
                    // extend bottom
                    if (nY >= Bounds.Bottom)
                    {
                        Bounds.Height += nY - Bounds.Bottom + 1;
                    }
                }
            }
        }

        public class ButtonList : List<FormCompactBaseRender1.Button>
        {
            public void Add(Int32 nType, string sTip, Int32 nMaskR, Int32 nMaskG, Int32 nMaskB)
            {
                base.Add(new Button(nType, sTip, nMaskR, nMaskG, nMaskB));
            }

            /// <summary>
            /// Returns the first match. A button that repeats an earlier mask color is never
            /// matched, so it gets no bounds and no images.
            /// </summary>
            public Int32 FindByMaskColor(Int32 nMaskColor)
            {
                for (Int32 n = 0; n < Count; n++)
                {
                    if (base[n].MaskColor == nMaskColor)
                        return n;
                }
                return (-1);
            }

            /// <summary>
            /// Returns the first match, or -1 when no button has this type.
            /// </summary>
            public Int32 FindByType(Int32 nType)
            {
                for (Int32 n = 0; n < Count; n++)
                {
                    if (base[n].Type == nType)
                        return n;
                }
                return (-1);
            }
        }

        public class MouseInfo
        {
            public Int32 SelectedIndex = -1;
            public MouseButtons Buttons = MouseButtons.None;

            public void Clear()
            {
                SelectedIndex = -1;
                Buttons = MouseButtons.None;
            }

            public bool Update(Int32 nSelectedIndex)
            {
                // Reads the live button state rather than any event arguments. The return value is
                // true when either the pressed buttons or the index differ from the last call.
                MouseButtons eButtons = Control.MouseButtons;
                bool bChanged = ((eButtons != Buttons) || (SelectedIndex != nSelectedIndex));
                Buttons = eButtons;
                SelectedIndex = nSelectedIndex;
                return bChanged;
            }

            public bool IsMouseLeft()
            {
                return ((Buttons & MouseButtons.Left) == MouseButtons.Left);
            }

            public bool IsMouseRight()
            {
                return ((Buttons & MouseButtons.Right) == MouseButtons.Right);
            }
        }

        #endregion

        #region //---------------------------------------->> properties <<----

        public ButtonList Buttons
        {
            get
            {
                return m_oButtons;
            }
        }

        /// <summary>
        /// Gets the selected button index or (-1) if nothing is selected.
        /// </summary>
        public Int32 SelectedIndex
        {
            get
            {
                return m_oMouse.SelectedIndex;
            }
        }

        #endregion

        #region //---------------------------------------->> member vars <<----

        /// <summary>
        /// size of the window (size of the back surface).
        /// </summary>
        private Size m_oWindowSize = new Size(-1, -1);
        private Int32[] m_arMask = null;
        /// <summary>
        /// amount of wished pixels to form a snap when setting the next position.
        /// </summary>
        private Int32 m_nDockSize = 5;
        private ButtonList m_oButtons = new ButtonList();
        private Bitmap m_oBitmapBack = null;
        private MouseInfo m_oMouse = new MouseInfo();
        private bool m_bDragStarted = false;
        private bool m_bDragDone = false;
        private Point m_oDragStart = new Point(-1000, -1000);
        private ToolTip m_oToolTip = new ToolTip();

        #endregion

        #region //---------------------------------------->> construction & destruction <<----

        /// <summary>
        /// c'tor.
        /// </summary>
        public FormCompactBaseRender1()
            : base()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // init tool-tipp object
            m_oToolTip = new ToolTip();
            m_oToolTip.InitialDelay = 10;     //Amount of time, in milliseconds, that the ToolTip waits before it displays.
            m_oToolTip.ReshowDelay = 10000;    //Amount of time, in milliseconds, that elapses before a new ToolTip appears.
            m_oToolTip.AutoPopDelay = 10000;   //Amount of time, in milliseconds, that the ToolTip remains visible if the pointer is stationary within a ToolTip region.
            m_oToolTip.UseAnimation = false;  //true if the toolTipControl should animate; otherwise, false.
            m_oToolTip.UseFading = false;     //true to fade in or fade out the ToolTip; otherwise, false.
            m_oToolTip.ShowAlways = true;     //true to always display the ToolTip, even if its parent control is not active; otherwise, false.

            TransparencyKey = Color.FromArgb(255, 255, 0, 255);
            BackColor = Color.FromArgb(255, 255, 0, 255);
        }

        #endregion 

        #region //---------------------------------------->> overrides <<----

        /// <summary>
        /// @override
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Create may run before the form loads, so the skin size is applied again here.
            // Without a successful Create the size stays -1 and the default size is kept.
            if (m_oWindowSize.Width > 0 && m_oWindowSize.Height > 0)
                Size = m_oWindowSize;
        }

        /// <summary>
        /// @override
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);

            if (ProcessMouseEvent())
                Render(false);
        }

        /// <summary>
        /// @override
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (ProcessMouseEvent())
                Render(false);
        }

        /// <summary>
        /// @override
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Boolean bRender = false;
            Int32 nButtonIndex = FindButton(e.X, e.Y);

            // prepare mouse info
            if (m_oMouse.Update(nButtonIndex))
            {
                OnButtonHover(nButtonIndex);
                bRender = true;
            }

            // show tool tipp
            if (e.Button == MouseButtons.None && (nButtonIndex >= 0))
            {
                // Tips are shown only while no mouse button is held.
                ShowToolTip(m_oButtons[nButtonIndex].Tip);
            }

            // move main form
            Int32 cx = Control.MousePosition.X;
            Int32 cy = Control.MousePosition.Y;
            if (m_bDragStarted && (cx - m_oDragStart.X != Location.X || cy - m_oDragStart.Y != Location.Y))
            {
                OnSetLocation(cx - m_oDragStart.X, cy - m_oDragStart.Y);
                bRender = true;
                m_bDragDone = true;
            }

            // render
            if (bRender)
                Render(false);
        }

        /// <summary>
        /// @override
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Boolean bRender = false;
            Int32 nButtonIndex = FindButton(e.X, e.Y);

            // prepare mouse info
            if (m_oMouse.Update(nButtonIndex))
            {
                bRender = true;
            }

            // move main form
            if ((nButtonIndex < 0 && m_oMouse.IsMouseLeft()) || m_oMouse.IsMouseRight())
            {
                // Dragging starts on a left press over the background or on a right press
                // anywhere.
                m_bDragStarted = true;
                // Keeps the cursor's offset inside the window, so during the drag the new location
                // is the cursor position minus this offset.
                m_oDragStart.X = Control.MousePosition.X - Location.X;
                m_oDragStart.Y = Control.MousePosition.Y - Location.Y;
                // Mouse capture keeps move and release events coming to this form when the cursor
                // leaves it during a drag.
                this.Capture = true;
                Cursor.Current = Cursors.Hand;
                bRender = true;
            }

            // render
            if (bRender)
                Render(true);
        }

        /// <summary>
        /// @override
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            this.Capture = false;
            Cursor.Current = Cursors.Default;
            // A drag that never moved the window is treated as a click and opens the context menu.
            // That happens on a left click on the background or a right click anywhere.
            if (m_bDragStarted && !m_bDragDone)
                OnShowContextMenu(e.Location);
            m_bDragDone = false;
            m_bDragStarted = false;

            // mouse click
            Int32 nButtonIndex = FindButton(e.X, e.Y);
            // The stored state is still from the last update, taken while the button was down. A
            // left release therefore counts as a click, even over the background where the index
            // is -1. The refresh below must stay after this check, or it would replace that state.
            if (m_oMouse.IsMouseLeft())
                OnButtonClicked(nButtonIndex);

            // refresh mouse info
            ProcessMouseEvent();

            // render
            Render(true);
        }

        /// <summary>
        /// @override
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);

            // Losing activation ends any drag and clears the hover state, so only the plain back
            // image is drawn.
            this.Capture = false;
            Cursor.Current = Cursors.Default;
            m_bDragStarted = false;
            m_oMouse.SelectedIndex = -1;
            m_oMouse.Buttons = MouseButtons.None;

            // render
            Render(true);
        }

        /// <summary>
        /// @override
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            
            // Filling with the transparency color first makes every area not covered by the back
            // image see-through.
            e.Graphics.FillRectangle(Brushes.Magenta, 0, 0, Width, Height);
            Render(e.Graphics, true);
        }

        #endregion

        #region //---------------------------------------->> public operations <<----

        /// <summary>
        /// Creates the buttons by using the main image.
        /// 
        /// The main Bitmap (.bmp) is structured like this:
        ///   At top is the back surface for the main form. 
        ///   The height of this surface represents the height of the whole form.
        ///   Under the back surface are 3 images:
        ///   first holds the buttons image (mouse hovered state),
        ///   second holds the buttons image (mouse pressed state) and
        ///   third holds the mask colors for the buttons.
        /// Back surface (with width W an Height H) has an offset (0/0)
        /// Hover image has offset (0/H)
        /// Press image has offset (0/2H)
        /// Mask image has offset (0/3H)
        /// 
        /// </summary>
        /// <returns></returns>
        public Boolean Create(string sImagePath)
        {
            Boolean bOk = false;
            Bitmap oBitmap = null; //avoid memory leaks !!!
            try
            {
                oBitmap = new Bitmap(sImagePath);
                bOk = Create(oBitmap);
            }
            catch
            {
                //ok
            }
            // The loaded file picture is released whether or not Create succeeded. Any load error
            // makes this return false.
            if (null != oBitmap)
                Imaging.DestroyImage(oBitmap);
            return bOk;
        }

        /// <summary>
        /// Creates the buttons, the back surface and the window by using the given main image.
        /// </summary>
        /// <param name="oBitmapMain"></param>
        /// <returns></returns>
        public Boolean Create(Bitmap oBitmapMain)
        {
            Boolean bOk = false;
            // The picture must be wider than 7 pixels and its height a multiple of 4, since it
            // stacks four equal bands. A 200x160 picture gives a 200x40 window: back at y 0..39,
            // hover 40..79, press 80..119, mask 120..159. The steps run in order and stop at the
            // first failure, so fields set by earlier steps remain set.
            try
            {
                // check some pre-conditions
                // image includes back surface and 3 images for buttons
                if (oBitmapMain != null &&
                    oBitmapMain.Width > 7 && oBitmapMain.Height % 4 == 0)
                {
                    // create mask from mask image (by reading the bottom part of the image)
                    if (CreateMask(oBitmapMain))
                    {
                        // create bitmaps for all buttons and the back surface
                        if (CreateBitmaps(oBitmapMain))
                        {
                            // adjust window by using the back surface
                            if (CreateWindow())
                            {
                                bOk = true;
                            }
                        }
                    }
                }
            }
            catch
            {
                //ok
            }
            return bOk;
        }

        #endregion 

        #region //---------------------------------------->> private operations <<----

        /// <summary>
        /// Creates the internal mask array by reading the main image,
        /// Creates the array of buttons collection and their top-left bounds.
        /// Uses the real image size to create the main form.
        /// The height of the real image is 4 times the height of the back surface.
        /// </summary>
        /// <param name="oBitmap"></param>
        /// <returns></returns>
        private bool CreateMask(Bitmap oBitmap)
        {
            try
            {
                // adjust window size (real image is 4 times of window height)
                m_oWindowSize = new Size(oBitmap.Width, oBitmap.Height / 4);
                if (m_oWindowSize.Width < 1 || m_oWindowSize.Height < 1)
                    return false;

                // alloc mask buffer
                m_arMask = new Int32[m_oWindowSize.Width * m_oWindowSize.Height];

                // read pixels from the mask image 
                Int32 nArrayIndex = 0;
                for (Int32 y = 0; y < m_oWindowSize.Height; y++)
                {
                    for (Int32 x = 0; x < m_oWindowSize.Width; x++)
                    {
                        // Each mask pixel stores the index of the button whose mask color it has,
                        // or -1. Pixels are stored row by row, so pixel (x, y) lands at x + y *
                        // width; with width 200, pixel (3, 2) is at 403. Each matched pixel also
                        // grows that button's bounds.
                        m_arMask[nArrayIndex] = m_oButtons.FindByMaskColor(oBitmap.GetPixel(x, 3 * m_oWindowSize.Height + y).ToArgb());
                        if (m_arMask[nArrayIndex] >= 0)
                        {
                            m_oButtons[m_arMask[nArrayIndex]].ExtendBounds(x, y);
                        }
                        nArrayIndex++;
                    }
                }
                return true;
            }
            catch
            {
                // ok
            }
            return false;
        }
        
        /// <summary>
        /// Creates the back surface and 2 images per button.
        /// </summary>
        /// <param name="oBitmapMain"></param>
        /// <returns></returns>
        private bool CreateBitmaps(Bitmap oBitmapMain)
        {
            try
            {
                // create bitmaps for buttons (hover and press images)
                for (Int32 n = 0; n < m_oButtons.Count; n++)
                {
                    Button oButton = m_oButtons[n];
                    // Buttons whose color never appears in the mask keep empty bounds and get no
                    // images.
                    if (oButton.Bounds.Width < 1 || oButton.Bounds.Height < 1)
                        continue; // shouldn't happen

                    // Hover and press images sit at the same x as the button, shifted down by one
                    // and two window heights. Bounds (10,5,20,10) with height 40 take hover from
                    // (10,45) and press from (10,85).
                    oButton.BitmapHover = Imaging.GetSubImage(oBitmapMain,
                        oButton.Bounds.Left,
                        oButton.Bounds.Top + m_oWindowSize.Height,
                        oButton.Bounds.Width,
                        oButton.Bounds.Height,
                        true);

                    oButton.BitmapPress = Imaging.GetSubImage(oBitmapMain,
                        oButton.Bounds.Left,
                        oButton.Bounds.Top + 2 * m_oWindowSize.Height,
                        oButton.Bounds.Width,
                        oButton.Bounds.Height,
                        true);
                }
                // create back image
                m_oBitmapBack = Imaging.GetSubImage(oBitmapMain, 0, 0, m_oWindowSize.Width, m_oWindowSize.Height, true); //true = remove magenta color

                // check if the bitmaps have been created
                return (null != m_oBitmapBack);
            }
            catch
            {
                // ok
            }
            return false;
        }
        
        /// <summary>
        /// Sets the top-left location and the correct size of the window
        /// by using the window size held in the background image.
        /// </summary>
        /// <returns></returns>
        private bool CreateWindow()
        {
            try
            {
                if (m_oWindowSize.Width > 0 && m_oWindowSize.Height > 0)
                {
                    this.SuspendLayout();

                    // set form properties
                    this.WindowState = FormWindowState.Normal;
                    this.FormBorderStyle = FormBorderStyle.None;
                    this.Size = m_oWindowSize; // window includes borders with offset 0/0 + (w/h)
                    this.ShowIcon = false;
                    // With no border, the client size equals the window size, matching the back
                    // image one to one.
                    this.ClientSize = m_oWindowSize;
                    this.MaximizeBox = false;
                    this.MinimizeBox = false;
                    this.ControlBox = false;
                    this.Padding = new Padding(0);

                    this.ResumeLayout();
                    return true;
                }
            }
            catch
            {
                // ok
            }
            return false;
        }

        /// <summary>
        /// Finds the button by using the given mouse location.
        /// The return value is (-1) if no button could be found.
        /// </summary>
        /// <param name="nX"></param>
        /// <param name="nY"></param>
        /// <returns></returns>
        private Int32 FindButton(Int32 nX, Int32 nY)
        {
            // Before Create the window size is -1, so every point returns -1 here and the empty
            // mask is never read.
            if (nX < 0 || nY < 0 || nX >= m_oWindowSize.Width || nY >= m_oWindowSize.Height)
                return -1;
            return m_arMask[nX + nY * m_oWindowSize.Width];
        }

        /// <summary>
        /// Updates the mouse info object and returns a value indicating if there was an update.
        /// </summary>
        /// <returns></returns>
        private bool ProcessMouseEvent()
        {
            Boolean bRender = false;
            // Borderless, so the screen position minus Location equals the client coordinates that
            // FindButton expects.
            Int32 nX = Control.MousePosition.X - Location.X;
            Int32 nY = Control.MousePosition.Y - Location.Y;
            Int32 nButtonIndex = FindButton(nX, nY);

            // prepare mouse info
            if (m_oMouse.Update(nButtonIndex))
            {
                OnButtonHover(nButtonIndex);
                bRender = true;
            }
            return bRender;
        }

        /// <summary>
        /// Renders window, background and selected button depending on the mouse state.
        /// </summary>
        private void Render(bool bCheckFocus)
        {
            try
            {
                using (Graphics g = this.CreateGraphics())
                    Render(g, bCheckFocus);
            }
            catch
            {
                // ok
            }
        }

        /// <summary>
        /// Renders window, background and selected button by using the given Graphics object.
        /// The Graphics object is created if the pointer is a null pointer.
        /// </summary>
        /// <param name="oGraphics"></param>
        private void Render(Graphics oGraphics, bool bCheckFocus)
        {
            try
            {
                // check if window is created
                if (null == m_oBitmapBack)
                    return;

                if (null == oGraphics)
                    oGraphics = this.CreateGraphics();

                // The back image is always drawn. When bCheckFocus is set and the form lacks
                // focus, no button overlay is drawn on top of it.
                oGraphics.DrawImage(m_oBitmapBack, 0, 0);

                // cancel rendering of window has no focus or is not visible
                if (bCheckFocus && !ContainsFocus)
                    return;

                // draw button in mouse hover or mouse pressed state (bitmap could be null so avoid errors)
                if (m_oMouse.SelectedIndex >= 0 && m_oMouse.SelectedIndex < m_oButtons.Count)
                {
                    Bitmap oButtonBitmap = null;
                    // The pressed image is used while the left button is held; otherwise the hover
                    // image is used.
                    if (m_oMouse.IsMouseLeft())
                        oButtonBitmap = m_oButtons[m_oMouse.SelectedIndex].BitmapPress;
                    else
                        oButtonBitmap = m_oButtons[m_oMouse.SelectedIndex].BitmapHover;

                    if (null != oButtonBitmap)
                    {
                        oGraphics.DrawImage(oButtonBitmap, m_oButtons[m_oMouse.SelectedIndex].Bounds);
                    }
                }
            }
            catch
            {
                // ok
            }
        }

        /// <summary>
        /// Hides the tool-tippp.
        /// </summary>
        private void HideToolTip()
        {
            try
            {
                m_oToolTip.AutomaticDelay = 0;
                m_oToolTip.InitialDelay = 0;
                m_oToolTip.ReshowDelay = 0;
                m_oToolTip.AutoPopDelay = 0;
                m_oToolTip.Hide(this);
            }
            catch
            {
                // ok
            }
        }

        /// <summary>
        /// Shows a tool-tipp text.
        /// </summary>
        /// <param name="sTipText"></param>
        private void ShowToolTip(string sTipText)
        {
            try
            {
                if (!m_oToolTip.Active)
                    m_oToolTip.Active = true;
                m_oToolTip.ShowAlways = true;
                // Setting AutomaticDelay resets the other three delays in WinForms. It must come
                // first, or it would overwrite the values set after it.
                m_oToolTip.AutomaticDelay = 500;
                m_oToolTip.InitialDelay = 10;
                m_oToolTip.ReshowDelay = 100;
                m_oToolTip.AutoPopDelay = 5000;

                m_oToolTip.SetToolTip(this, sTipText);
            }
            catch
            {
                // ok
            }
        }

        #endregion 

        #region //---------------------------------------->> overrides <<----

        /// <summary>
        /// This method snaps the given position (upper left location + size) to the working border(s) 
        /// of the window (screen bounds). The snapping amount in pixels is hold in m_nDockSize variable.
        /// </summary>
        /// <param name="nLeft">x coordinate of the upper left corner on the screen.</param>
        /// <param name="nTop">y coordinate of the upper left corner on the screen.</param>
        protected virtual void OnSetLocation(int nLeft, int nTop)
        {
            // Worked example with dock size 5: if a working area's left edge is at 0, a left of 3
            // snaps to 0, but a left of 5 does not, because the test is strict. With a right edge
            // of 1920 and a width of 200, a left of 1718 sits 2 pixels off, so it snaps to 1720.
            Int32 nWidth = Bounds.Width;
            Int32 nHeight = Bounds.Height;
            if (m_nDockSize > 0)
            {
                // Each screen is tested against the values already snapped by earlier screens, so
                // a later screen can move the window again.
                for (Int32 n = 0; n < Screen.AllScreens.Length; n++)
                {
                    Rectangle oRctWorkingArea = Screen.AllScreens[n].WorkingArea;
                    Boolean bSnapLeft = (Math.Abs(nLeft - oRctWorkingArea.Left) < m_nDockSize);
                    Boolean bSnapRight = (Math.Abs(nLeft + nWidth - oRctWorkingArea.Right) < m_nDockSize);
                    Boolean bSnapTop = (Math.Abs(nTop - oRctWorkingArea.Top) < m_nDockSize);
                    Boolean bSnapBottom = (Math.Abs(nTop + nHeight - oRctWorkingArea.Bottom) < m_nDockSize);

                    if (bSnapLeft || bSnapRight)
                    {
                        // When both edges are in range, which happens when the window is nearly as
                        // wide as the area, the left edge wins. The top edge wins the same way
                        // below.
                        if (bSnapLeft && !bSnapRight)
                            nLeft = oRctWorkingArea.Left;
                        else if (bSnapRight && !bSnapLeft)
                            nLeft = oRctWorkingArea.Right - nWidth;
                        else
                            nLeft = oRctWorkingArea.Left;
                    }

                    if (bSnapTop || bSnapBottom)
                    {
                        if (bSnapTop && !bSnapBottom)
                            nTop = oRctWorkingArea.Top;
                        else if (bSnapBottom && !bSnapTop)
                            nTop = oRctWorkingArea.Bottom - nHeight;
                        else
                            nTop = oRctWorkingArea.Top;
                    }
                }
            }

            SetBounds(nLeft, nTop, nWidth, nHeight, BoundsSpecified.Location);
        }

        /// <summary>
        /// Abstract operation which gets called if there is a mouse hover event on a button.
        /// </summary>
        /// <param name="nButtonIndex"></param>
        protected virtual void OnButtonHover(Int32 nButtonIndex)
        {
        }

        /// <summary>
        /// Abstract operation which gets called if there is a left mouse button click on a button.
        /// </summary>
        /// <param name="nButtonIndex"></param>
        protected virtual void OnButtonClicked(Int32 nButtonIndex)
        {
        }

        /// <summary>
        /// Called when the form was clicked without being dragged, to show a context menu at the given location.
        /// </summary>
        /// <param name="oLocation"></param>
        protected virtual void OnShowContextMenu(Point oLocation)
        {
        }
        #endregion
    }//class 
}//namespace 
