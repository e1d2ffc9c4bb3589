/*
 * Draws one of several one-pixel bevel or flat borders around a WinForms user control during
 * background painting, chosen by BorderType, with PushIn1 as the default; the native border is
 * switched off and resize redraw is turned on so the border follows the size.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MELSALIO.Controls
{
    public class UserControl : System.Windows.Forms.UserControl
    {
        public enum BorderTypes
        {
            None = 0,
            SingleHilight = 1,
            SingleShadow = 2,
            PushIn1 = 10,
            PushOut1 = 20
        }

        /// <summary>
        /// Default border; the setter only stores the value, so a change shows on the next repaint.
        /// </summary>
        private BorderTypes m_eBorderStyle = BorderTypes.PushIn1;
        public BorderTypes BorderType
        {
            get { return m_eBorderStyle; }
            set { m_eBorderStyle = value; }
        }
        public UserControl()
        {
            this.BorderStyle = BorderStyle.None;
            // The border lines depend on Width and Height, so the whole control is repainted on
            // every resize.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            
            if( m_eBorderStyle == BorderTypes.None)
                return;

            // PushIn1 sits one pixel inside the edge with light top and left lines and dark right
            // and bottom lines; PushOut1 uses the outer edge with the colors swapped.
            if (m_eBorderStyle == BorderTypes.PushIn1)
            {
                e.Graphics.DrawLine(SystemPens.ButtonHighlight, 1, 1, this.Width - 2, 1);
                e.Graphics.DrawLine(SystemPens.ButtonShadow, this.Width - 2, 1, this.Width - 2, this.Height - 2);
                e.Graphics.DrawLine(SystemPens.ButtonShadow, this.Width - 2, this.Height - 2, 1, this.Height - 2);
                e.Graphics.DrawLine(SystemPens.ButtonHighlight, 1, this.Height - 2, 1, 1);
            }
            else if (m_eBorderStyle == BorderTypes.PushOut1)
            {
                e.Graphics.DrawLine(SystemPens.ButtonShadow, 0, 0, this.Width - 1, 0);
                e.Graphics.DrawLine(SystemPens.ButtonHighlight, this.Width - 1, 0, this.Width - 1, this.Height - 1);
                e.Graphics.DrawLine(SystemPens.ButtonHighlight, this.Width - 1, this.Height - 1, 0, this.Height - 1);
                e.Graphics.DrawLine(SystemPens.ButtonShadow, 0, this.Height - 1, 0, 0);
            }
            else if (m_eBorderStyle == BorderTypes.SingleHilight)
            {
                // The size is Width - 1 by Height - 1 because DrawRectangle covers one pixel more
                // than its size; this keeps the right and bottom lines inside the control.
                e.Graphics.DrawRectangle(SystemPens.ButtonHighlight, 0, 0, this.Width - 1, this.Height - 1);
            }
            else if (m_eBorderStyle == BorderTypes.SingleShadow)
            {
                e.Graphics.DrawRectangle(SystemPens.ButtonShadow, 0, 0, this.Width - 1, this.Height - 1);
            }
        }
    }
}
