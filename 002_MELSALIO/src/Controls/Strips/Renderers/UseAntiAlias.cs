/*
 * Switches a Graphics to anti-aliased smoothing for the span of a using block; Dispose restores
 * the smoothing mode saved in the constructor.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MELSALIO.Controls.Strips.Renderers
{
    public class UseAntiAlias : IDisposable
    {
        Graphics _g;
        SmoothingMode _old;

        public UseAntiAlias(Graphics g)
        {
            _g = g;
            _old = _g.SmoothingMode;
            _g.SmoothingMode = SmoothingMode.AntiAlias;
        }

        #region IDisposable Members

        public void Dispose()
        {
            _g.SmoothingMode = _old;
        }

        #endregion
    }
}
