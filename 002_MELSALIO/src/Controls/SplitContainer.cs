/*
 * Extends the standard split container with percentage-based splitter handling: a double left
 * click centres the splitter, a right click opens a menu of preset splits from 20/80 to 80/20, and
 * any other press starts a drag this class carries out itself. During that drag the built-in
 * splitter is frozen through IsSplitterFixed, OnMouseMove moves SplitterDistance and shows the
 * current percentage in a tool tip, and OnMouseUp ends it. GetSplitter and SetSplitter convert
 * between pixels and percent, and OnPaint can draw edge lines on the splitter.
 */
using System;
using System.Runtime;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;

namespace MELSALIO.Controls {
	public class SplitContainer : System.Windows.Forms.SplitContainer {
		public SplitContainer() : base() {
			// Painting goes through an off-screen buffer, which the Refresh on every drag step
			// relies on to avoid flicker.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

			m_oTip						= new ToolTip();
			m_oTip.InitialDelay			= 10;
			m_oTip.ReshowDelay			= 10000;
			m_oTip.AutoPopDelay			= 10000;

			m_oContextMenu				= new Strips.ContextMenuStripCustom();
		
			// Each Tag holds the first panel's share in percent; contextMenu_ItemClicked passes it
			// to SetSplitter, and untagged items are ignored.
			m_oContextMenu.Items.Add	(new ToolStripMenuItem("20 / 80"));
			m_oContextMenu.Items[0].Tag	= 20;
			m_oContextMenu.Items.Add(new ToolStripMenuItem("30 / 70"));
			m_oContextMenu.Items[1].Tag	= 30;
			m_oContextMenu.Items.Add(new ToolStripMenuItem("40 / 60"));
			m_oContextMenu.Items[2].Tag	= 40;
			m_oContextMenu.Items.Add(new ToolStripMenuItem("50 / 50"));
			m_oContextMenu.Items[3].Tag	= 50;
			m_oContextMenu.Items.Add(new ToolStripMenuItem("60 / 40"));
			m_oContextMenu.Items[4].Tag	= 60;
			m_oContextMenu.Items.Add(new ToolStripMenuItem("70 / 30"));
			m_oContextMenu.Items[5].Tag	= 70;
			m_oContextMenu.Items.Add(new ToolStripMenuItem("80 / 20"));
			m_oContextMenu.Items[6].Tag	= 80;
			
			m_oContextMenu.ItemClicked	+= new ToolStripItemClickedEventHandler(contextMenu_ItemClicked);
		}

		protected override void Dispose(bool disposing) {
			if (disposing) { m_oTip.Dispose(); m_oContextMenu.Dispose(); }
			base.Dispose(disposing);
		}

		private bool								m_bSplitterDrag		= false;
		private ToolTip								m_oTip				= null;
		private Strips.ContextMenuStripCustom		m_oContextMenu		= null;
		private bool								m_bSplitterLine		= false;
		/// <summary>
		/// Starts as four default colors, which count as empty, so OnPaint draws nothing until
		/// SetSplitterColors supplies real ones.
		/// </summary>
		private System.Drawing.Color[]				m_arSplitterColors	= new System.Drawing.Color[4];

		/// <summary>
		/// With the line on, the splitter's two long edges are drawn in the first two colors;
		/// Color.Empty leaves that edge as it is. The last two colors are not read.
		/// </summary>
		public void SetSplitterLine(bool bLine) {
			m_bSplitterLine	= bLine;
			Invalidate();
		}

		public void SetSplitterColors(System.Drawing.Color oLine1, System.Drawing.Color oLine2, System.Drawing.Color oBack1, System.Drawing.Color oBack2) {
			m_arSplitterColors	= new System.Drawing.Color[] { oLine1, oLine2, oBack1, oBack2 };
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			System.Drawing.Rectangle	r	= SplitterRectangle;
			if (r.Width < 1 || r.Height < 1) return;
			if (!m_bSplitterLine) return;
			// Pass 0 draws the left or top edge, pass 1 the right or bottom edge, one pixel inside
			// the rectangle.
			for (int i = 0; i < 2; i++) {
				if (m_arSplitterColors[i].IsEmpty) continue;
				using (System.Drawing.Pen oPen = new System.Drawing.Pen(m_arSplitterColors[i])) {
					if (Orientation == Orientation.Vertical)	e.Graphics.DrawLine(oPen, (i == 0) ? r.Left : r.Right - 1, r.Top, (i == 0) ? r.Left : r.Right - 1, r.Bottom - 1);
					else										e.Graphics.DrawLine(oPen, r.Left, (i == 0) ? r.Top : r.Bottom - 1, r.Right - 1, (i == 0) ? r.Top : r.Bottom - 1);
				}
			}
		}

		private void contextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (e.ClickedItem == null || null == e.ClickedItem.Tag) {
			} else {
				try {
					SetSplitter((int)e.ClickedItem.Tag);
				} catch {
				}
			}
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			// A splitter fixed by the caller, or already frozen by a drag in progress, gets only
			// the base behaviour.
			if (IsSplitterFixed) {
				base.OnMouseDown(e);
				return;
			}

			if ((e.Button == MouseButtons.Left) && (e.Clicks > 1)) {
				base.OnMouseDown(e);
				SetSplitter(50.0);
			} else if ((e.Button == MouseButtons.Right) && (e.Clicks == 1)) {
				base.OnMouseDown(e);
				m_oContextMenu.Show(Cursor.Position);
			} else {
				// Freezing the splitter stops the base class from moving it, so the drag is
				// handled entirely by OnMouseMove and OnMouseUp.
				IsSplitterFixed	= true;
				m_bSplitterDrag	= true;
				ShowToolTip();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			if (!m_bSplitterDrag) {
				base.OnMouseMove(e);
				return;
			}

			if (IsSplitterFixed) {
				if (e.Button == MouseButtons.Left) {
					if (Orientation == Orientation.Vertical) {
						// Positions on or outside the control's edges are ignored, so the splitter
						// stays where it last was.
						if (e.X > 0 && e.X < this.Width) {
							SplitterDistance = e.X;
						}
					} else {
						if (e.Y > 0 && e.Y < this.Height) {
							SplitterDistance = e.Y;
						}
					}
					this.Refresh();
					ShowToolTip();
				} else {
					// A move without the left button unfreezes the splitter, but m_bSplitterDrag
					// stays set until OnMouseUp.
					IsSplitterFixed = false;
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			if (!m_bSplitterDrag) {
				base.OnMouseUp(e);
				return;
			}

			IsSplitterFixed		= false;
			m_bSplitterDrag		= false;

			try {
				// The tip's delays are zeroed before it is hidden; ShowToolTip restores them on
				// the next drag.
				m_oTip.AutomaticDelay	= 0;
				m_oTip.InitialDelay		= 0;
				m_oTip.ReshowDelay		= 0;
				m_oTip.AutoPopDelay		= 0;
				m_oTip.Hide(this);
			} catch {
			}
		}

		/// <summary>
		/// Hides the whole control until EndUpdate shows it again, so the two calls must be paired.
		/// </summary>
		public void BeginUpdate() {
			this.Visible	= false;
		}

		public void EndUpdate() {
			this.Visible	= true;
		}

		private void ShowToolTip() {
			try {
				int	nPercent	= (int) Math.Round(GetSplitter());
				string	strText	= nPercent.ToString() + "%";

				if (!m_oTip.Active) m_oTip.Active = true;
				// AutomaticDelay is set first because setting it recalculates the other three
				// delays, which are then overridden.
				m_oTip.AutomaticDelay	= 500;
				m_oTip.InitialDelay		= 10;
				m_oTip.ReshowDelay		= 10000;
				m_oTip.AutoPopDelay		= 10000;
				m_oTip.SetToolTip(this, strText);
			} catch {
			}
		}

		/// <summary>
		/// Example: a vertical splitter at distance 300 in a 1000-pixel-wide control gives 30.0;
		/// results are clamped to 0 to 100, and 50.0 is returned if the calculation throws.
		/// </summary>
		public double GetSplitter() {
			try {
				double	dPercent	= 0.0;
			
				if (Orientation == Orientation.Vertical)		dPercent	= 100.0 * SplitterDistance / Width;
				else											dPercent	= 100.0 * SplitterDistance / Height;

				if (dPercent < 0.0)		dPercent	= 0.0;
				if (dPercent > 100.0)	dPercent	= 100.0;
				return dPercent;
			} catch {
			}
			return 50.0;
		}

		public void SetSplitter(double dPercent) {
			try {
				// Requests are clamped to 5 to 95 percent, converted to pixels and raised to at
				// least Panel1MinSize; e.g. 50 percent of an 800-pixel width gives 400, and an
				// unchanged distance is not reassigned.
				if (dPercent < 5.0)		dPercent	= 5.0;
				if (dPercent > 95.0)	dPercent	= 95.0;

				int	nDistance	= 0;

				if (Orientation == Orientation.Vertical)		nDistance	= (int) Math.Round(Width * dPercent / 100.0);
				else											nDistance	= (int) Math.Round(Height * dPercent / 100.0);

				if (nDistance < Panel1MinSize)	nDistance = Panel1MinSize;

				if (SplitterDistance == nDistance) return;
				SplitterDistance	= nDistance;

			} catch {
			}
		}
	}
}
