using System.Windows.Forms;

namespace MELSALIO.Controls.Strips.Renderers {
	/// <summary>
	/// The Vista style: the professional renderer over the color table Common chose.
	/// </summary>
	public class VistaRenderer : ToolStripProfessionalRenderer {
		public VistaRenderer(ProfessionalColorTable oColorTable) : base(oColorTable) {
		}
	}
}
