using System.Drawing;
using System.Windows.Forms;

namespace MELSALIO.Controls.Strips.Renderers {
	/// <summary>
	/// Square-edged professional renderer that fills bars with one flat color and draws only a top
	/// and a bottom line around them; drop-downs keep the professional look.
	/// </summary>
	public class FlatRenderer : ToolStripProfessionalRenderer {
		public bool ShowTopBorder {
			get {
				return m_bShowTopBorder;
			}
			set {
				m_bShowTopBorder	= value;
			}
		}

		public bool ShowBottomBorder {
			get {
				return m_bShowBottomBorder;
			}
			set {
				m_bShowBottomBorder	= value;
			}
		}

		public FlatRenderer() : base() {
			RoundedEdges	= false;
		}

		private bool	m_bShowTopBorder	= true;
		private bool	m_bShowBottomBorder	= true;

		protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e) {
			if (e.ToolStrip is ToolStripDropDown) {
				base.OnRenderToolStripBackground(e);
				return;
			}
			using (SolidBrush oBrush = new SolidBrush(e.BackColor)) e.Graphics.FillRectangle(oBrush, e.AffectedBounds);
		}

		protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e) {
			if (e.ToolStrip is ToolStripDropDown) {
				base.OnRenderToolStripBorder(e);
				return;
			}
			Rectangle	r	= e.ToolStrip.ClientRectangle;
			if (m_bShowTopBorder)		e.Graphics.DrawLine(SystemPens.ControlLightLight, r.Left, r.Top, r.Right - 1, r.Top);
			if (m_bShowBottomBorder)	e.Graphics.DrawLine(SystemPens.ControlDark, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
		}
	}
}
