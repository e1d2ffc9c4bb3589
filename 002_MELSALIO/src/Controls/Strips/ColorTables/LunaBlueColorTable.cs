/*
 * Supplies a fixed set of RGB colors for a blue tool strip theme by filling a color map keyed by
 * KnownToolStripColor. It derives from LunaColorTable and only overrides InitializeMap, adding one
 * entry per known color. A shared instance is exposed through Default so callers can reuse one
 * table instead of building their own.
 */
using System.Windows.Forms;
using System.Drawing;
using MELSALIO.Controls.Strips.ColorTables.Extended;
using System.Collections.Generic;

namespace MELSALIO.Controls.Strips.ColorTables {
	public class LunaBlueColorTable : LunaColorTable {

        #region Static

	    /// <summary>
	    /// One shared instance, typed as the base ProfessionalColorTable so it can be handed
	    /// directly to tool strip renderers.
	    /// </summary>
	    public static readonly ProfessionalColorTable Default = new LunaBlueColorTable();

        #endregion

        #region Properties


        /// <summary>
        /// Each key is added exactly once here, which matters because Dictionary.Add throws
        /// ArgumentException on a duplicate key. A new color needs its own single Add line, and a
        /// changed color must edit the existing line rather than add a second one.
        /// </summary>
        protected override void InitializeMap(Dictionary<KnownToolStripColor, Color> colorMap) {
            // The three checked-button stops darken step by step in green and blue, from 223,154
            // through 195,116 to 166,76, while red stays at 255, so the gradient runs from light
            // to deep.
            colorMap.Add(KnownToolStripColor.ButtonCheckedGradientBegin, Color.FromArgb(255,223,154)); 
            colorMap.Add(KnownToolStripColor.ButtonCheckedGradientMiddle, Color.FromArgb(255,195,116)); 
            colorMap.Add(KnownToolStripColor.ButtonCheckedGradientEnd, Color.FromArgb(255,166,76)); 
            colorMap.Add(KnownToolStripColor.ButtonPressedBorder, Color.FromArgb(0,0,128));
            // Pressed stops reverse the checked direction: they start dark at 254,128,62 and end
            // at 255,223,154, which is the light value that ButtonCheckedGradientBegin starts
            // from.
            colorMap.Add(KnownToolStripColor.ButtonPressedGradientBegin, Color.FromArgb(254,128,62));
            colorMap.Add(KnownToolStripColor.ButtonPressedGradientMiddle, Color.FromArgb(255,177,109)); 
            colorMap.Add(KnownToolStripColor.ButtonPressedGradientEnd, Color.FromArgb(255,223,154)); 
            colorMap.Add(KnownToolStripColor.ButtonSelectedGradientBegin, Color.FromArgb(255,255,222)); 
            colorMap.Add(KnownToolStripColor.ButtonSelectedGradientMiddle, Color.FromArgb(255,225,172)); 
            colorMap.Add(KnownToolStripColor.ButtonSelectedGradientEnd, Color.FromArgb(255,203,136)); 
            colorMap.Add(KnownToolStripColor.CheckBackground, Color.FromArgb(255,192,111)); 
            colorMap.Add(KnownToolStripColor.CheckPressedBackground, Color.FromArgb(254,128,62)); 
            // The dark and light grip colors form a pair, a deep blue against White, so the grip
            // dots get contrast on the strip gradient.
            colorMap.Add(KnownToolStripColor.GripDark, Color.FromArgb(39,65,118));
            colorMap.Add(KnownToolStripColor.GripLight, Color.White);
            colorMap.Add(KnownToolStripColor.ImageMarginRevealedGradientBegin, Color.FromArgb(203,221,246)); 
            colorMap.Add(KnownToolStripColor.ImageMarginRevealedGradientMiddle, Color.FromArgb(161,197,249)); 
            colorMap.Add(KnownToolStripColor.ImageMarginRevealedGradientEnd, Color.FromArgb(114,155,215)); 
            colorMap.Add(KnownToolStripColor.MenuBorder, Color.FromArgb(0,45,150)); 
            colorMap.Add(KnownToolStripColor.MenuItemBorder, Color.FromArgb(0,0,128));
            colorMap.Add(KnownToolStripColor.MenuItemPressedGradientBegin, Color.FromArgb(227,239,255)); 
            colorMap.Add(KnownToolStripColor.MenuItemPressedGradientEnd, Color.FromArgb(123,164,224)); 
            colorMap.Add(KnownToolStripColor.MenuItemSelected, Color.FromArgb(255,238,194)); 
            colorMap.Add(KnownToolStripColor.MenuStripGradientBegin, Color.FromArgb(158,190,245)); 
            colorMap.Add(KnownToolStripColor.MenuStripGradientEnd, Color.FromArgb(196,218,250)); 
            colorMap.Add(KnownToolStripColor.OverflowButtonGradientBegin, Color.FromArgb(127,177,250)); 
            colorMap.Add(KnownToolStripColor.OverflowButtonGradientMiddle, Color.FromArgb(82,127,208)); 
            colorMap.Add(KnownToolStripColor.OverflowButtonGradientEnd, Color.FromArgb(0,53,145)); 
            colorMap.Add(KnownToolStripColor.SeparatorDark, Color.FromArgb(106,140,203)); 
            colorMap.Add(KnownToolStripColor.SeparatorLight, Color.FromArgb(241,249,255)); 
            colorMap.Add(KnownToolStripColor.ToolStripBorder, Color.FromArgb(59,97,156)); 
            colorMap.Add(KnownToolStripColor.ToolStripDropDownBackground, Color.FromArgb(246,246,246)); 
            // ToolStripGradientBegin and End reuse the values of MenuItemPressedGradientBegin and
            // End, 227,239,255 and 123,164,224, so the two gradients match.
            colorMap.Add(KnownToolStripColor.ToolStripGradientBegin, Color.FromArgb(227,239,255)); 
            colorMap.Add(KnownToolStripColor.ToolStripGradientMiddle, Color.FromArgb(203,225,252)); 
            colorMap.Add(KnownToolStripColor.ToolStripGradientEnd, Color.FromArgb(123,164,224)); 

            // These two highlight keys are kept apart from the sorted list above; they are mapped
            // like every other entry.
            colorMap.Add(KnownToolStripColor.ButtonPressedHighlight, Color.FromArgb(49,106,197)); 
            colorMap.Add(KnownToolStripColor.ButtonCheckedHighlight, Color.FromArgb(241,239,226));
        }


        #endregion


    }
}
