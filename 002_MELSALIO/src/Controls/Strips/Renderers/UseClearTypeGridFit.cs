/*
 * Switches a Graphics to ClearType grid-fitted text inside a using block; Dispose restores the
 * hint captured at construction, so nested scopes unwind correctly when disposed in reverse order.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace MELSALIO.Controls.Strips.Renderers
{
    public class UseClearTypeGridFit : IDisposable
    {
        Graphics _g;
        TextRenderingHint _old;

        public UseClearTypeGridFit(Graphics g)
        {
            _g = g;
            _old = _g.TextRenderingHint;
            _g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        }

        #region IDisposable Members

        public void Dispose()
        {
            _g.TextRenderingHint = _old;
        }

        #endregion
    }
}
