using System.Collections.Generic;
using System.Windows.Forms;

namespace MELSALIO.MediaPlayer.Controls {
	/// <summary>
	/// The library's search box: a tool strip text box that offers the earlier searches as it is
	/// typed in.
	/// </summary>
	public class SearchComboBox : ToolStripTextBox {
		/// <summary>
		/// The box keeps the size it is given, since the main window stretches it over the strip;
		/// Mono's tool strip would otherwise lay a text box out at no width.
		/// </summary>
		public override System.Drawing.Size GetPreferredSize(System.Drawing.Size oConstrainingSize) {
			return Size;
		}

		public void SetItems(List<string> arItems) {
			AutoCompleteCustomSource.Clear();
			if (null != arItems) AutoCompleteCustomSource.AddRange(arItems.ToArray());
			AutoCompleteSource	= AutoCompleteSource.CustomSource;
			AutoCompleteMode	= AutoCompleteMode.SuggestAppend;
		}
	}
}
