/*
 * Lists the border styles, each paired with Description text.
 */
using System.ComponentModel;

namespace MELSALIO.MediaPlayer.Classes.Appearance
{
    public enum PenStyles
    {
        /// <summary>
        /// Here None is zero. The rectangle styles sit at 1 and 2, and the rounded ones at 10, 11
        /// and 14.
        /// </summary>
        [Description("No Border")]
        None = 0,

        [Description("Thin Rectangle")]
        Rect1 = 1,

        [Description("Wide Rectangle")]
        Rect2 = 2,

        [Description("Thin Round-Rect")]
        Round1 = 10,

        [Description("Wide Round-Rect")]
        Round2 = 11,

        [Description("Extra Round-Rect")]
        Round5 = 14
    }
}
