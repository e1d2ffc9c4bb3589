using System.Windows.Forms;

namespace MELSALIO.Controls.Strips.Renderers {
	/// <summary>
	/// The Gradient style: the professional renderer over the color table Common chose.
	/// </summary>
	public class GradientRenderer : ToolStripProfessionalRenderer {
		public GradientRenderer(ProfessionalColorTable oColorTable) : base(oColorTable) {
		}
	}
}
