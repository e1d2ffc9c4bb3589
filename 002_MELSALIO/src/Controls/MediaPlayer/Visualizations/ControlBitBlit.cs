using System.Drawing;
using System.Windows.Forms;

namespace MELSALIO.Controls.MediaPlayer.Visualizations {
    /// <summary>
    /// A control drawn off screen and copied to the screen in one go: every paint goes to Render,
    /// which draws the whole client area, background included.
    /// </summary>
    public class ControlBitBlit : Control {
        public ControlBitBlit() {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs e) {
            Render(e.Graphics);
            base.OnPaint(e);
        }

        /// <summary>
        /// Draws the control; false when nothing was drawn.
        /// </summary>
        public virtual bool Render(Graphics oGraphics) {
            return false;
        }
    }
}
