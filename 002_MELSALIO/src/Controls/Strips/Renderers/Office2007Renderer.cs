using System.Windows.Forms;

namespace MELSALIO.Controls.Strips.Renderers {
	/// <summary>
	/// The Office2007 style: the professional renderer over the color table Common chose.
	/// </summary>
	public class Office2007Renderer : ToolStripProfessionalRenderer {
		public Office2007Renderer(ProfessionalColorTable oColorTable) : base(oColorTable) {
		}
	}
}
