/*
 * A tool strip item that draws a bar filled in proportion to Value within Minimum..Maximum, with
 * Text right-aligned over it, and lets the user set Value by pressing or dragging with the left
 * mouse button. The property setters clamp the value and repaint. The mouse handlers turn the
 * cursor x into a value through UpdateValue, which calls the virtual OnValueChanged hook and then
 * raises ValueChanged. Subclasses override the hook, and its flag tells them whether the button
 * was released.
 */
using System;
using System.Windows.Forms;

namespace MELSALIO.Controls.Strips.Controls
{
    public class ToolStripProgress : ToolStripItem
    {
        /// <summary>
        /// Backing delegate for ValueChanged. It is invoked only from UpdateValue, so setting Value
        /// in code raises no event.
        /// </summary>
        private EventHandler m_oValueChanged = null;

        private double m_dMinimum = 0;
        private double m_dMaximum = 100;
        private double m_dValue = 0;
        private System.Drawing.StringFormat m_oStringFormat = new System.Drawing.StringFormat();

        public event EventHandler ValueChanged { add { m_oValueChanged += value; } remove { m_oValueChanged -= value; } }
        /// <summary>
        /// Each setter ignores an equal value, keeps Minimum &lt;= Value &lt;= Maximum and
        /// repaints. For example, Minimum = 150 with Maximum 100 stores 100 and lifts Value to 100.
        /// </summary>
        public double Minimum { get { return m_dMinimum; } set { if (value == m_dMinimum) return; m_dMinimum = value; if (m_dMinimum > m_dMaximum) m_dMinimum = m_dMaximum; if (m_dValue < m_dMinimum) m_dValue = m_dMinimum; UpdateProgress(); } }
        public double Maximum { get { return m_dMaximum; } set { if (value == m_dMaximum) return; m_dMaximum = value; if (m_dMaximum < m_dMinimum) m_dMaximum = m_dMinimum; if (m_dValue > m_dMaximum) m_dValue = m_dMaximum; UpdateProgress(); } }
        public double Value { get { return m_dValue; } set { if (value == m_dValue) return; m_dValue = value; if (m_dValue < m_dMinimum) m_dValue = m_dMinimum; if (m_dValue > m_dMaximum) m_dValue = m_dMaximum; UpdateProgress(); } }

        public ToolStripProgress()
        {
            m_oStringFormat.Alignment = System.Drawing.StringAlignment.Far;
            m_oStringFormat.LineAlignment = System.Drawing.StringAlignment.Center;
            m_oStringFormat.Trimming = System.Drawing.StringTrimming.None;
            m_oStringFormat.FormatFlags |= System.Drawing.StringFormatFlags.NoWrap;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            System.Drawing.Rectangle r = new System.Drawing.Rectangle(0, 0, Width, Height);
            try
            {
                System.Drawing.Color cHightlightBorder = System.Windows.Forms.ProfessionalColors.ButtonSelectedHighlightBorder;
                System.Drawing.Color cHightlight = System.Windows.Forms.ProfessionalColors.ButtonSelectedHighlight;
                // Colours come from the owner's professional colour table when it has one, and
                // otherwise from the system professional defaults.
                if ((null != Owner) && (null != Owner.Renderer) && (Owner.Renderer is System.Windows.Forms.ToolStripProfessionalRenderer))
                {
                    System.Windows.Forms.ToolStripProfessionalRenderer r2 = (System.Windows.Forms.ToolStripProfessionalRenderer)Owner.Renderer; cHightlightBorder = r2.ColorTable.ButtonSelectedHighlightBorder; cHightlight = r2.ColorTable.ButtonSelectedHighlight;
                }
                System.Drawing.Pen oPenHighlightBorder = new System.Drawing.Pen(cHightlightBorder);
                System.Drawing.SolidBrush oBrushHightlight = new System.Drawing.SolidBrush(cHightlight);
                // Shrinks the area by 2 px on each side and 3 px at top and bottom, so a 100x22
                // item gives (2,3,96,16). DrawRectangle covers width+1 pixels, hence the -1.
                r.Inflate(-2, -3);
                e.Graphics.DrawRectangle(oPenHighlightBorder, r.Left, r.Top, r.Width - 1, r.Height - 1);
                // Filled width over the inner width r.Width-2: with r.Width 96 and Value 50 of
                // 0..100, 94*50/100 = 47. Max(1, ...) avoids dividing by zero when Minimum equals
                // Maximum.
                int nPos = (int)((((r.Width - 2) * (Value - Minimum)) / System.Math.Max(1, Maximum - Minimum)));
                if ((nPos > 0) && ((r.Height - 2) > 0)) e.Graphics.FillRectangle(oBrushHightlight, new System.Drawing.Rectangle(r.Left + 1, r.Top + 1, nPos, r.Height - 2));
                // The vertical marker at the fill edge is drawn even when nPos is 0.
                e.Graphics.DrawLine(oPenHighlightBorder, r.Left + 1 + nPos, r.Top + 1, r.Left + 1 + nPos, r.Top + (r.Height) - 1);
                r.Width -= 2;
                // Text is laid out in the area narrowed by 2 px on the right, so it ends inside
                // the border.
                e.Graphics.DrawString(this.Text, this.Font, System.Drawing.SystemBrushes.ControlText, r, m_oStringFormat);
                oPenHighlightBorder.Dispose();
                oBrushHightlight.Dispose();
            }
            catch { }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The x comes from the cursor position mapped into the parent's client area minus the
            // item's left edge, which makes it relative to the item.
            if (e.Button == MouseButtons.Left) UpdateValue(Parent.PointToClient(Cursor.Position).X - Bounds.Left, false);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A release always passes bMouseUp true, so UpdateValue notifies even when the value
            // has not changed.
            if (e.Button == MouseButtons.Left) UpdateValue(Parent.PointToClient(Cursor.Position).X - Bounds.Left, true);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left) UpdateValue(Parent.PointToClient(Cursor.Position).X - Bounds.Left, false);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // If the cursor leaves while the left button is still down, this is treated as a
            // release at the current cursor position, which commits the value.
            if (MELSALIO.Classes.Hooks.UserActivityHook.IsPressedMouseLeft())
            {
                System.Drawing.Point posClient = Parent.PointToClient(System.Windows.Forms.Cursor.Position);
                UpdateValue(posClient.X - Bounds.Left, true);
            }
        }

        private void UpdateProgress()
        {
            Invalidate();
        }

        private void UpdateValue(int nX, bool bMouseUp)
        {
            System.Drawing.Rectangle r = new System.Drawing.Rectangle(0, 0, Width, Height);
            r.Inflate(-2, -3);
            // Maps x linearly onto the range over the inflated width. Width 100 gives r.Left 2 and
            // r.Width 96, so x 50 in 0..100 yields 100*48/96 = 50, and the result is then clamped.
            double dValue = Minimum + (((Maximum - Minimum) * (nX - r.Left)) / System.Math.Max(1, r.Width));
            dValue = System.Math.Min(System.Math.Max(Minimum, dValue), Maximum);
            // Drag steps that land on the current value are skipped, but a release always passes
            // so subclasses can commit the final value.
            if ((dValue == m_dValue) && (!bMouseUp)) return;

            Value = dValue;
            // The virtual hook runs before the public event is raised.
            OnValueChanged(bMouseUp);
            if (m_oValueChanged != null) m_oValueChanged(this, new EventArgs());
        }

        protected virtual void OnValueChanged(bool bMouseUp) { }

    }
}
