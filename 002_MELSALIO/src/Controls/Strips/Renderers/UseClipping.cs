/*
 * Narrows a Graphics clip to the intersection of its current clip and a path or region for a using
 * block, then Dispose puts back the clip saved at construction.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MELSALIO.Controls.Strips.Renderers
{
    public class UseClipping : IDisposable
    {
        Graphics _g;
        Region _old;

        public UseClipping(Graphics g, GraphicsPath path)
        {
            _g = g;
            _old = g.Clip;

            // The clip is cloned before intersecting so the saved _old region stays unchanged for
            // Dispose.
            Region reg = _old.Clone();
            reg.Intersect(path);
            _g.Clip = reg;
        }

        public UseClipping(Graphics g, Region region)
        {
            _g = g;
            _old = g.Clip;

            Region reg = _old.Clone();
            reg.Intersect(region);
            _g.Clip = reg;
        }

        #region IDisposable Members

        public void Dispose()
        {
            _g.Clip = _old;
        }

        #endregion
    }
}
