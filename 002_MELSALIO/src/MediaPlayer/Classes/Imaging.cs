using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace MELSALIO.MediaPlayer.Classes {
	/// <summary>
	/// Colour and bitmap helpers for the views' backgrounds and the compact skins.
	/// </summary>
	public class Imaging {
		/// <summary>
		/// The colour a fraction dPart of the way from oFrom to oTo: 0.2 toward black darkens by 20%.
		/// </summary>
		public static Color InterpolateColor(Color oFrom, Color oTo, double dPart) {
			return Color.FromArgb(
				(int) Math.Round(oFrom.A + (oTo.A - oFrom.A) * dPart),
				(int) Math.Round(oFrom.R + (oTo.R - oFrom.R) * dPart),
				(int) Math.Round(oFrom.G + (oTo.G - oFrom.G) * dPart),
				(int) Math.Round(oFrom.B + (oTo.B - oFrom.B) * dPart));
		}

		/// <summary>
		/// Copies a part of the bitmap into a new one; with bRemoveMagenta the magenta (FF00FF)
		/// pixels become transparent. Null when the part lies outside the bitmap.
		/// </summary>
		public static Bitmap GetSubImage(Bitmap oSource, int nX, int nY, int nWidth, int nHeight, bool bRemoveMagenta) {
			try {
				Bitmap	oImage	= oSource.Clone(new Rectangle(nX, nY, nWidth, nHeight), PixelFormat.Format32bppArgb);
				if (bRemoveMagenta) oImage.MakeTransparent(Color.FromArgb(255, 0, 255));
				return oImage;
			} catch {
			}
			return null;
		}

		public static void DestroyImage(Image oImage) {
			if (null != oImage) oImage.Dispose();
		}
	}
}
