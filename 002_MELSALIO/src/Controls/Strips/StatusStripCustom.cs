/*
 * A plain StatusStrip subclass that adds no behaviour and does not poll Common's renderer.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace MELSALIO.Controls.Strips {
	public class StatusStripCustom : StatusStrip {
		public StatusStripCustom() {
		}
	}
}
