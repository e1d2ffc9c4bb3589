/*
 * Describes how to fill and outline a rectangle: a brush style with two colors and a pen style
 * with one color, which Draw paints and the XML members save and load. Draw builds a square or
 * rounded path from the pen style, fills it with a brush from CreateBrush and outlines it with a
 * pen from CreatePen; either may be null and is then skipped. ToXmlString and FromXmlNode use the
 * same five attribute keys, so a saved format can be read back.
 */
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;

using MELSALIO.Classes;

namespace MELSALIO.MediaPlayer.Classes.Appearance
{
    public class FormatRect
    {
        /// <summary>
        /// Public backing field of BrushStyle; both give the same value.
        /// </summary>
        public BrushStyles m_eBrushStyle = BrushStyles.Solid; 
        public BrushStyles BrushStyle
        { get { return m_eBrushStyle; } set { m_eBrushStyle = value; } }
        
        public Color BrushColor1 = Color.Transparent;
        /// <summary>
        /// Used only by the gradient styles: the end color of the linear gradients and the center
        /// color of the centered ones.
        /// </summary>
        public Color BrushColor2 = Color.White;

        public PenStyles PenStyle = PenStyles.Rect1;
        public Color PenColor1 = Color.Transparent;


        public FormatRect()
        {
        }

        /// <summary>
        /// Solid fill with no outline.
        /// </summary>
        public FormatRect(Color oBrushColor)
        {
            this.BrushStyle = BrushStyles.Solid;
            this.BrushColor1 = oBrushColor;
            this.PenStyle = PenStyles.None;
        }

        /// <summary>
        /// Solid fill with a one-pixel Rect1 outline.
        /// </summary>
        public FormatRect(Color oBrushColor, Color oPenColor)
        {
            this.BrushStyle = BrushStyles.Solid;
            this.BrushColor1 = oBrushColor;
            this.PenStyle = PenStyles.Rect1;
            this.PenColor1 = oPenColor;
        }

        public void Draw( Graphics oGraphics, Rectangle oRectangle)
        {
            GraphicsPath oPath = new GraphicsPath();
            // Width and height shrink by 1 so the right and bottom outline stays inside the given
            // rectangle; a 100x50 input gives a 99x49 path.
            Rectangle oRect = new Rectangle( oRectangle.Left, oRectangle.Top, oRectangle.Width-1, oRectangle.Height - 1);

            // None and the Rect styles use a square path; every other pen style uses a rounded
            // path built with 4.
            if( PenStyle == PenStyles.None || PenStyle == PenStyles.Rect1 || PenStyle == PenStyles.Rect2)
                oPath.AddPath(Paint.CreateRectanglePath(oRect), true);
            else
                oPath.AddPath(Paint.CreateRoundedRectanglePath(oRect, 4), true);

            // Antialiasing stays set on the caller's Graphics after this call.
            oGraphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Brushes, pens and the path are created on each call and disposed after drawing.
            Brush oBrush = CreateBrush(oRectangle);
            if (null != oBrush)
                oGraphics.FillPath(oBrush, oPath);

            Pen oPen = CreatePen(oRectangle);
            if( null != oPen )
                oGraphics.DrawPath(oPen, oPath);

            if (null != oBrush) oBrush.Dispose();
            if (null != oPen) oPen.Dispose();
            oPath.Dispose();
        }

       

        /// <summary>
        /// Gradients span the rectangle grown by 2 on every side: for (0,0,100,50) they run over
        /// (-2,-2,104,54), so the pure end colors lie just outside the filled area. A style with no
        /// branch returns null, and Draw then leaves the shape unfilled.
        /// </summary>
        private Brush CreateBrush(Rectangle oRectangle)
        {
            Rectangle oRect = oRectangle;
            oRect.Inflate(2, 2);

            if (BrushStyle == BrushStyles.Solid)
                return new SolidBrush(BrushColor1);
            else if (BrushStyle == BrushStyles.GradientHorizontal)
                return new LinearGradientBrush(oRect, BrushColor1, BrushColor2, LinearGradientMode.Horizontal);
            else if (BrushStyle == BrushStyles.GradientVertical)
                return new LinearGradientBrush(oRect, BrushColor1, BrushColor2, LinearGradientMode.Vertical);
            else if (BrushStyle == BrushStyles.GradientDiagonal1)
                return new LinearGradientBrush(oRect, BrushColor1, BrushColor2, LinearGradientMode.ForwardDiagonal);
            else if (BrushStyle == BrushStyles.GradientDiagonal2)
                return new LinearGradientBrush(oRect, BrushColor1, BrushColor2, LinearGradientMode.BackwardDiagonal);
            else if (BrushStyle == BrushStyles.CenterWide || BrushStyle == BrushStyles.CenterSpot || BrushStyle == BrushStyles.CenterCross || BrushStyle == BrushStyles.CenterSpotBottom)
            {
                // The centered styles use a path gradient that runs from BrushColor2 at oCenter to
                // BrushColor1 at the path's edge.
                GraphicsPath oEllipsePath = new GraphicsPath();
                // Uses integer division, so (-2,-2,104,54) gives a center of (50,25).
                PointF oCenter = new PointF(oRect.X + oRect.Width / 2, oRect.Y + oRect.Height / 2);

                if (BrushStyle == BrushStyles.CenterWide)
                {
                    // An ellipse 1.5 times the size around the same center: for 104x54 at (-2,-2)
                    // it is 156x81 at (-28,-15).
                    Rectangle oBiggerRect = new Rectangle(oRect.X - oRect.Width / 4, oRect.Y - oRect.Height / 4, 3 * oRect.Width / 2, 3 * oRect.Height / 2);
                    oEllipsePath.AddEllipse(oBiggerRect);
                }
                else if (BrushStyle == BrushStyles.CenterSpot)
                {
                    oEllipsePath.AddEllipse(oRect);
                }
                else if (BrushStyle == BrushStyles.CenterSpotBottom)
                {
                    // An ellipse over the lower half, with the center lowered to 2.3/4 of the
                    // height: for 104x54 at (-2,-2) the ellipse is 104x27 at (-2,25) and the
                    // center is (50, 29.05).
                    Rectangle oBiggerRect = new Rectangle(oRect.X, oRect.Y + oRect.Height / 2, oRect.Width, oRect.Height / 2);
                    oCenter = new PointF((float)(oRect.X + oRect.Width / 2), oRect.Y + 2.3f * oRect.Height / 4f);

                    oEllipsePath.AddEllipse(oBiggerRect);
                }
                else if (BrushStyle == BrushStyles.CenterCross)
                {
                    // The rectangle itself serves as the gradient boundary.
                    oEllipsePath.AddRectangle(oRect);
                }


                PathGradientBrush oAARadialGradientBrush = new PathGradientBrush(oEllipsePath);

                oAARadialGradientBrush.SurroundColors = new Color[] { BrushColor1 };
                oAARadialGradientBrush.CenterColor = BrushColor2;
                oAARadialGradientBrush.CenterPoint = oCenter;

                return oAARadialGradientBrush;
            }
            return null;
        }

        /// <summary>
        /// Rect1 and Round1 give a width of 1, Rect2 and Round2 a width of 2, and Round5 a width of
        /// 5; None and any other style give no outline.
        /// </summary>
        private Pen CreatePen(Rectangle oRectangle)
        {
            if (PenStyle == PenStyles.None)
                return null;
            else if (PenStyle == PenStyles.Rect1)
                return new Pen(PenColor1, 1);
            else if (PenStyle == PenStyles.Rect2)
                return new Pen(PenColor1, 2);
            else if (PenStyle == PenStyles.Round1)
                return new Pen(PenColor1, 1);
            else if (PenStyle == PenStyles.Round2)
                return new Pen(PenColor1, 2);
            else if (PenStyle == PenStyles.Round5)
                return new Pen(PenColor1, 5);
            return null;
        }

        #region XML members

        /// <summary>
        /// Each style is written as its integer value and each color through Xml.SetColor; the
        /// attribute strings are joined and passed with sNodeName to Xml.SetString.
        /// </summary>
        public string ToXmlString( string sNodeName )
        {
            string sAttr = "";
            sAttr += Xml.SetInt("brushstyle", (int)BrushStyle);
            sAttr += Xml.SetColor("brushcolor1", BrushColor1);
            sAttr += Xml.SetColor("brushcolor2", BrushColor2);
            sAttr += Xml.SetInt("penstyle", (int)PenStyle);
            sAttr += Xml.SetColor("pencolor1", PenColor1);
            return Xml.SetString(sNodeName, sAttr);
        }

        /// <summary>
        /// Missing attributes fall back to the integer 1 for both styles and to the same colors as
        /// the field initializers. Fields are assigned in order, so an exception partway keeps the
        /// values set before it and the method returns false.
        /// </summary>
        public bool FromXmlNode(XmlNode oNode)
        {
            try
            {
               BrushStyle = (BrushStyles)Xml.GetInt(oNode, "brushstyle", 1);
               BrushColor1 = Xml.GetColor(oNode, "brushcolor1", Color.Transparent);
               BrushColor2 = Xml.GetColor(oNode, "brushcolor2", Color.White);
               PenStyle = (PenStyles)Xml.GetInt(oNode, "penstyle", 1);
               PenColor1 = Xml.GetColor(oNode, "pencolor1", Color.Transparent);
               return true;
            }
            catch
            {
            }
            return false;
        }

        #endregion

    }
}
