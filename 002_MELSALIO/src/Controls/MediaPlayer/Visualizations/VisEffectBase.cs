using System.Drawing;

namespace MELSALIO.Controls.MediaPlayer.Visualizations {
    /// <summary>
    /// A visual effect that VisRenderer steps on each refresh and draws under the media info.
    /// </summary>
    public abstract class VisEffectBase {
        public abstract void Update();
        public abstract void Render(Graphics oGraphics, Rectangle rcClient);
    }
}
