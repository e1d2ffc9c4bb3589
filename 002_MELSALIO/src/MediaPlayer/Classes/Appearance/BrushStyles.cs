/*
 * Lists the fill styles for drawn areas, each paired with a Description attribute that carries its
 * display text.
 */
using System.ComponentModel;

namespace MELSALIO.MediaPlayer.Classes.Appearance
{
    public enum BrushStyles
    {
        /// <summary>
        /// The numbers fall into groups with gaps between them: Solid at 1, gradients from 10 to
        /// 16, and centered fills from 21 to 24. An integer outside these exact values names no
        /// style.
        /// </summary>
        [Description("Solid")]
        Solid = 1,

        [Description("Gradient: Horizontal")]
        GradientHorizontal = 10,

        [Description("Gradient: Vertical")]
        GradientVertical = 11,

        [Description("Gradient: Diagonal")]
        GradientDiagonal1 = 14,

        [Description("Gradient: Diagonal 2")]
        GradientDiagonal2 = 16,

        [Description("Center: Wide")]
        CenterWide = 21,

        [Description("Center: Spot")]
        CenterSpot = 22,

        [Description("Center: Cross")]
        CenterCross = 23,

        [Description("Center: Bottom Spot")]
        CenterSpotBottom = 24
    }
}
