using System.Windows.Forms;

namespace MELSALIO.Controls.Strips.ColorTables {
	/// <summary>
	/// Holds no colors of its own; every color is the professional table's.
	/// </summary>
	public class RoyaleColorTable : ProfessionalColorTable {
	}
}
