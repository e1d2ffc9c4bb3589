namespace MELSALIO.Controls.Strips.ColorTables.Extended {
	/// <summary>
	/// Names the ProfessionalColorTable colors that a LunaColorTable map may set; each name is the
	/// property it stands for.
	/// </summary>
	public enum KnownToolStripColor {
		ButtonCheckedGradientBegin,
		ButtonCheckedGradientMiddle,
		ButtonCheckedGradientEnd,
		ButtonCheckedHighlight,
		ButtonPressedBorder,
		ButtonPressedGradientBegin,
		ButtonPressedGradientMiddle,
		ButtonPressedGradientEnd,
		ButtonPressedHighlight,
		ButtonSelectedGradientBegin,
		ButtonSelectedGradientMiddle,
		ButtonSelectedGradientEnd,
		CheckBackground,
		CheckPressedBackground,
		GripDark,
		GripLight,
		ImageMarginRevealedGradientBegin,
		ImageMarginRevealedGradientMiddle,
		ImageMarginRevealedGradientEnd,
		MenuBorder,
		MenuItemBorder,
		MenuItemPressedGradientBegin,
		MenuItemPressedGradientEnd,
		MenuItemSelected,
		MenuStripGradientBegin,
		MenuStripGradientEnd,
		OverflowButtonGradientBegin,
		OverflowButtonGradientMiddle,
		OverflowButtonGradientEnd,
		SeparatorDark,
		SeparatorLight,
		ToolStripBorder,
		ToolStripDropDownBackground,
		ToolStripGradientBegin,
		ToolStripGradientMiddle,
		ToolStripGradientEnd
	}
}
