/*
 * Provides GDI+ helpers: a lookup that maps an ARGB value back to a named System.Drawing known
 * color, and static builders for rectangle, rounded-rectangle and polygon-ellipse paths, plus an
 * anti-aliased rounded-rectangle outline. The constructor fills the color table once, and both
 * FindColor overloads read it. The shared instance in Main is created with the class, so the table
 * exists before first use. The path builders return new GraphicsPath objects that the caller owns
 * and must dispose, as DrawRoundedRectangle does with a using block.
 */
using System;
using System.Collections;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace MELSALIO.Classes
{
    public class Paint
    {
        //****************************************************************************
        //
        //****************************************************************************
        public Paint()
        {
            // Any exception while filling the table is swallowed, which leaves only the entries
            // added so far; FindColor then falls back to unnamed colors for the rest.
            try
            {
                // This loop build a directory of System.Drawing.Colors.  Colors are returned based on ARGB values
                // so that during FindColor the user can search by any arb value they wish.
                for (int i = (int)KnownColor.ActiveBorder; i <= (int)KnownColor.MenuHighlight; i++)
                {
                    Color oColor = Color.FromKnownColor((KnownColor)i);
                    int nArgb = oColor.ToArgb();

                    // Several known colors can share one ARGB value; only the first one met in
                    // enum order is stored, so FindColor returns that name for the value.
                    if (!m_oKnownColors.ContainsKey(nArgb))
                        m_oKnownColors.Add(nArgb, oColor);
                }
            }
            catch
            {
            }
        }

        //****************************************************************************
        //
        //****************************************************************************
        public Color FindColor(int nArgb)
        {
            try
            {
                // The Hashtable indexer yields null for a missing key rather than throwing, so an
                // ARGB with no known color drops to the fallback below.
                object oKnown = m_oKnownColors[nArgb];
                if (null != oKnown)
                    return (Color)oKnown;
            }
            catch
            {
            }

            // Fallback: an unnamed Color with the same ARGB, so callers get a usable color even
            // when no known name matches.
            return Color.FromArgb(nArgb);
        }

        //****************************************************************************
        // 
        //****************************************************************************
        public Color FindColor(Color oColor)
        {
            // Matching is on the ARGB value only, so a named input may come back as another known
            // color with the same value, and the name is lost when none matches.
            return FindColor(oColor.ToArgb());
        }

        //****************************************************************************
        //
        //****************************************************************************
        public static GraphicsPath CreateRectanglePath(Rectangle oRectangle)
        {
            // Three explicit edges run along the top, right and bottom; CloseFigure adds the left
            // edge back to the start point.
            GraphicsPath oPath = new GraphicsPath();
            oPath.AddLine(oRectangle.X, oRectangle.Y, oRectangle.Right, oRectangle.Y);
            oPath.AddLine(oRectangle.Right, oRectangle.Y, oRectangle.Right, oRectangle.Y + oRectangle.Height);
            oPath.AddLine(oRectangle.Right, oRectangle.Y + oRectangle.Height, oRectangle.Left, oRectangle.Y + oRectangle.Height);
            oPath.CloseFigure();
            return oPath;
        }

        //****************************************************************************
        //
        //****************************************************************************
        public static GraphicsPath CreateRoundedRectanglePath(Rectangle oRectangle, int nCornerRadius)
        {
            GraphicsPath oPath = new GraphicsPath();
            // Each corner is a quarter arc in a square box 2 × radius wide (radius 5 gives 10 by
            // 10). GDI+ angles run clockwise, so 180 to 270 goes from the left to the top. GDI+
            // joins consecutive segments of an open figure with straight lines, so the outline
            // stays connected between each line and the next arc.
            oPath.AddArc(oRectangle.X, oRectangle.Y, nCornerRadius * 2, nCornerRadius * 2, 180, 90);
            oPath.AddLine(oRectangle.X + nCornerRadius, oRectangle.Y, (oRectangle.Right - (nCornerRadius * 2)), oRectangle.Y);
            oPath.AddArc(oRectangle.X + oRectangle.Width - (nCornerRadius * 2), oRectangle.Y, nCornerRadius * 2, nCornerRadius * 2, 270, 90);
            oPath.AddLine(oRectangle.Right, oRectangle.Y + (nCornerRadius * 2), oRectangle.Right, oRectangle.Y + oRectangle.Height - (nCornerRadius * 2));
            // The corners go clockwise around the shape: top-left starts at 180°, top-right at
            // 270°, bottom-right at 0° and bottom-left at 90°.
            oPath.AddArc(oRectangle.X + oRectangle.Width - (nCornerRadius * 2), oRectangle.Y + oRectangle.Height - (nCornerRadius * 2), nCornerRadius * 2, nCornerRadius * 2, 0, 90);
            oPath.AddLine((oRectangle.Right - (nCornerRadius * 2)), oRectangle.Bottom, oRectangle.X + (nCornerRadius * 2), oRectangle.Bottom);
            oPath.AddArc(oRectangle.X, oRectangle.Bottom - (nCornerRadius * 2), nCornerRadius * 2, nCornerRadius * 2, 90, 90);
            oPath.AddLine(oRectangle.X, oRectangle.Bottom - (nCornerRadius * 2), oRectangle.X, oRectangle.Y + (nCornerRadius * 2));
            // CloseFigure joins the last point back to the start of the first arc.
            oPath.CloseFigure();

            return oPath;
        }

        //****************************************************************************
        // Create a path consisting of an Ellipse
        //****************************************************************************
        public static GraphicsPath CreateEllipsePath(Rectangle oRectangle, int nPoints)
        {
            return CreateEllipsePath(oRectangle.X, oRectangle.Y, oRectangle.Width, oRectangle.Height, nPoints);
        }

        //****************************************************************************
        // Create a path consisting of an Ellipse
        //****************************************************************************
        public static GraphicsPath CreateEllipsePath(int nLeft, int nTop, int nWidth, int nHeight, int nPoints)
        {
            GraphicsPath oPath = new GraphicsPath();

            // Set up the ellipse
            float a = 0.5f * nWidth;
            float b = 0.5f * nHeight;
            float x = nLeft + a;
            float y = nTop + b;

            // At least four points are used. With nWidth 100, nHeight 50, nLeft and nTop 0 and
            // four points, the path is the diamond (100,25), (50,50), (0,25), (50,0).
            PointF[] points = new PointF[Math.Max(4, nPoints)];
            for (int i = 0; i < points.Length; i++)
            {
                // Point i sits at angle 2πi/n on the ellipse with semi-axes a and b around the
                // centre (x, y); because screen Y grows downward, the points run clockwise on
                // screen.
                points[i].X = x + a * (float)Math.Cos(2 * Math.PI * i / points.Length);
                points[i].Y = y + b * (float)Math.Sin(2 * Math.PI * i / points.Length);
            }

            // AddLines connects the points in order, and CloseAllFigures adds the last edge, so
            // the ellipse becomes an n-sided polygon.
            oPath.AddLines(points);
            oPath.CloseAllFigures();
            return oPath;
        }

        //****************************************************************************
        //
        //****************************************************************************
        public static void DrawRoundedRectangle(Graphics oGraphics, Pen oPen, Rectangle rect, int cornerRadius)
        {
            // The using block disposes the temporary path after drawing.
            using (GraphicsPath path = MELSALIO.Classes.Paint.CreateRoundedRectanglePath(rect, cornerRadius))
            {
                // The caller's smoothing mode is saved and restored, so the anti-aliasing does not
                // leak out.
                SmoothingMode oMode = oGraphics.SmoothingMode;
                oGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                oGraphics.DrawPath(oPen, path);
                oGraphics.SmoothingMode = oMode;
            }
        }

        //****************************************************************************
        //
        //****************************************************************************
        public static void DrawRoundedRectangle(Graphics oGraphics, Pen oPen, int nLeft, int nTop, int nWidth, int nHeight, int cornerRadius)
        {
            MELSALIO.Classes.Paint.DrawRoundedRectangle(oGraphics, oPen, new Rectangle(nLeft, nTop, nWidth, nHeight), cornerRadius);
        }

        //**************Underlying fields *******************************************
        Hashtable m_oKnownColors = new Hashtable();

        //**************Public static members ***************************************
        public static Paint Main = new Paint();
    }
}
