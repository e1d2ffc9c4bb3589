using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.Controls.Strips.ColorTables.Extended;

namespace MELSALIO.Controls.Strips.ColorTables {
	/// <summary>
	/// A color table whose subclass fills a map once, in the constructor; each color is taken from
	/// the map, and a color the map leaves out is the professional table's.
	/// </summary>
	public abstract class LunaColorTable : ProfessionalColorTable {
		private Dictionary<KnownToolStripColor, Color>	m_oColorMap	= new Dictionary<KnownToolStripColor, Color>();

		protected LunaColorTable() {
			InitializeMap(m_oColorMap);
		}

		protected abstract void InitializeMap(Dictionary<KnownToolStripColor, Color> colorMap);

		private Color FromMap(KnownToolStripColor eColor, Color oDefault) {
			Color	oColor;
			return m_oColorMap.TryGetValue(eColor, out oColor) ? oColor : oDefault;
		}

		public override Color ButtonCheckedGradientBegin { get { return FromMap(KnownToolStripColor.ButtonCheckedGradientBegin, base.ButtonCheckedGradientBegin); } }
		public override Color ButtonCheckedGradientMiddle { get { return FromMap(KnownToolStripColor.ButtonCheckedGradientMiddle, base.ButtonCheckedGradientMiddle); } }
		public override Color ButtonCheckedGradientEnd { get { return FromMap(KnownToolStripColor.ButtonCheckedGradientEnd, base.ButtonCheckedGradientEnd); } }
		public override Color ButtonCheckedHighlight { get { return FromMap(KnownToolStripColor.ButtonCheckedHighlight, base.ButtonCheckedHighlight); } }
		public override Color ButtonPressedBorder { get { return FromMap(KnownToolStripColor.ButtonPressedBorder, base.ButtonPressedBorder); } }
		public override Color ButtonPressedGradientBegin { get { return FromMap(KnownToolStripColor.ButtonPressedGradientBegin, base.ButtonPressedGradientBegin); } }
		public override Color ButtonPressedGradientMiddle { get { return FromMap(KnownToolStripColor.ButtonPressedGradientMiddle, base.ButtonPressedGradientMiddle); } }
		public override Color ButtonPressedGradientEnd { get { return FromMap(KnownToolStripColor.ButtonPressedGradientEnd, base.ButtonPressedGradientEnd); } }
		public override Color ButtonPressedHighlight { get { return FromMap(KnownToolStripColor.ButtonPressedHighlight, base.ButtonPressedHighlight); } }
		public override Color ButtonSelectedGradientBegin { get { return FromMap(KnownToolStripColor.ButtonSelectedGradientBegin, base.ButtonSelectedGradientBegin); } }
		public override Color ButtonSelectedGradientMiddle { get { return FromMap(KnownToolStripColor.ButtonSelectedGradientMiddle, base.ButtonSelectedGradientMiddle); } }
		public override Color ButtonSelectedGradientEnd { get { return FromMap(KnownToolStripColor.ButtonSelectedGradientEnd, base.ButtonSelectedGradientEnd); } }
		public override Color CheckBackground { get { return FromMap(KnownToolStripColor.CheckBackground, base.CheckBackground); } }
		public override Color CheckPressedBackground { get { return FromMap(KnownToolStripColor.CheckPressedBackground, base.CheckPressedBackground); } }
		public override Color GripDark { get { return FromMap(KnownToolStripColor.GripDark, base.GripDark); } }
		public override Color GripLight { get { return FromMap(KnownToolStripColor.GripLight, base.GripLight); } }
		public override Color ImageMarginRevealedGradientBegin { get { return FromMap(KnownToolStripColor.ImageMarginRevealedGradientBegin, base.ImageMarginRevealedGradientBegin); } }
		public override Color ImageMarginRevealedGradientMiddle { get { return FromMap(KnownToolStripColor.ImageMarginRevealedGradientMiddle, base.ImageMarginRevealedGradientMiddle); } }
		public override Color ImageMarginRevealedGradientEnd { get { return FromMap(KnownToolStripColor.ImageMarginRevealedGradientEnd, base.ImageMarginRevealedGradientEnd); } }
		public override Color MenuBorder { get { return FromMap(KnownToolStripColor.MenuBorder, base.MenuBorder); } }
		public override Color MenuItemBorder { get { return FromMap(KnownToolStripColor.MenuItemBorder, base.MenuItemBorder); } }
		public override Color MenuItemPressedGradientBegin { get { return FromMap(KnownToolStripColor.MenuItemPressedGradientBegin, base.MenuItemPressedGradientBegin); } }
		public override Color MenuItemPressedGradientEnd { get { return FromMap(KnownToolStripColor.MenuItemPressedGradientEnd, base.MenuItemPressedGradientEnd); } }
		public override Color MenuItemSelected { get { return FromMap(KnownToolStripColor.MenuItemSelected, base.MenuItemSelected); } }
		public override Color MenuStripGradientBegin { get { return FromMap(KnownToolStripColor.MenuStripGradientBegin, base.MenuStripGradientBegin); } }
		public override Color MenuStripGradientEnd { get { return FromMap(KnownToolStripColor.MenuStripGradientEnd, base.MenuStripGradientEnd); } }
		public override Color OverflowButtonGradientBegin { get { return FromMap(KnownToolStripColor.OverflowButtonGradientBegin, base.OverflowButtonGradientBegin); } }
		public override Color OverflowButtonGradientMiddle { get { return FromMap(KnownToolStripColor.OverflowButtonGradientMiddle, base.OverflowButtonGradientMiddle); } }
		public override Color OverflowButtonGradientEnd { get { return FromMap(KnownToolStripColor.OverflowButtonGradientEnd, base.OverflowButtonGradientEnd); } }
		public override Color SeparatorDark { get { return FromMap(KnownToolStripColor.SeparatorDark, base.SeparatorDark); } }
		public override Color SeparatorLight { get { return FromMap(KnownToolStripColor.SeparatorLight, base.SeparatorLight); } }
		public override Color ToolStripBorder { get { return FromMap(KnownToolStripColor.ToolStripBorder, base.ToolStripBorder); } }
		public override Color ToolStripDropDownBackground { get { return FromMap(KnownToolStripColor.ToolStripDropDownBackground, base.ToolStripDropDownBackground); } }
		public override Color ToolStripGradientBegin { get { return FromMap(KnownToolStripColor.ToolStripGradientBegin, base.ToolStripGradientBegin); } }
		public override Color ToolStripGradientMiddle { get { return FromMap(KnownToolStripColor.ToolStripGradientMiddle, base.ToolStripGradientMiddle); } }
		public override Color ToolStripGradientEnd { get { return FromMap(KnownToolStripColor.ToolStripGradientEnd, base.ToolStripGradientEnd); } }
	}
}
