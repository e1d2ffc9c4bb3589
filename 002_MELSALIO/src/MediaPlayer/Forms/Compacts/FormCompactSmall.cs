using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MELSALIO.Classes.Localization;
using MELSALIO.MediaPlayer.Classes;
using MELSALIO.MediaPlayer.Properties;

namespace MELSALIO.MediaPlayer.Forms.Compacts
{
    /// <summary>
    /// The compact window: a small skinned remote for the player while the main window is hidden.
    /// The skin is Skins\[Options.CompactSkin] beside the program, or the built-in one; each
    /// button is found by its mask color. The back-to-main button closes the window.
    /// </summary>
    public class FormCompactSmall : FormCompactBaseRender1
    {
        private enum ButtonTypes { Previous, Play, Pause, Stop, Next, OpenFiles, OpenFolder, Normal }

        public event EventHandler RequestPlaylistPrev;
        public event EventHandler RequestPlayerPlay;
        public event EventHandler RequestPlayerPause;
        public event EventHandler RequestPlayerStop;
        public event EventHandler RequestPlaylistNext;
        public event EventHandler RequestOpenFiles;
        public event EventHandler RequestOpenFolder;

        public FormCompactSmall()
            : base()
        {
            Localizer oLocalizer = Localizer.Main;
            Buttons.Add((Int32)ButtonTypes.Previous, oLocalizer.Get("Forms-Main-Views-Player-Menu-PlayPrevious", "Previous"), 255, 0, 0);
            Buttons.Add((Int32)ButtonTypes.Play, oLocalizer.Get("Forms-Main-Views-Player-Menu-PlayPlay", "Play"), 0, 255, 0);
            Buttons.Add((Int32)ButtonTypes.Pause, oLocalizer.Get("Forms-Main-Views-Player-Menu-PlayPause", "Pause"), 0, 0, 255);
            Buttons.Add((Int32)ButtonTypes.Stop, oLocalizer.Get("Forms-Main-Views-Player-Menu-PlayStop", "Stop"), 255, 255, 0);
            Buttons.Add((Int32)ButtonTypes.Next, oLocalizer.Get("Forms-Main-Views-Player-Menu-PlayNext", "Next"), 0, 255, 255);
            Buttons.Add((Int32)ButtonTypes.OpenFiles, oLocalizer.Get("Forms-Main-Views-Player-Menu-OpenFiles", "Open files..."), 255, 128, 0);
            Buttons.Add((Int32)ButtonTypes.OpenFolder, oLocalizer.Get("Forms-Main-Views-Player-Menu-OpenFolder", "Open folder..."), 128, 0, 255);
            Buttons.Add((Int32)ButtonTypes.Normal, oLocalizer.Get("Forms-Main-Views-Player-Menu-ViewNormal", "Normal mode"), 255, 255, 255);

            // An empty skin name gives the folder path, which fails to load like a missing file.
            if (!Create(Path.Combine(Path.Combine(Application.StartupPath, "Skins"), Options.Main.CompactSkin)))
                Create(Resources.CompactSmallBlack);

            // int.MinValue means the place was never saved.
            if (Options.Main.CompactLeft == int.MinValue || Options.Main.CompactTop == int.MinValue)
            {
                StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point(Options.Main.CompactLeft, Options.Main.CompactTop);
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            Options.Main.CompactLeft = Left;
            Options.Main.CompactTop = Top;
            base.OnClosing(e);
        }

        protected override void OnButtonClicked(Int32 nButtonIndex)
        {
            // A click on the background comes with index -1.
            if (nButtonIndex < 0 || nButtonIndex >= Buttons.Count) return;

            switch ((ButtonTypes)Buttons[nButtonIndex].Type)
            {
                case ButtonTypes.Previous: if (null != RequestPlaylistPrev) RequestPlaylistPrev(this, null); break;
                case ButtonTypes.Play: if (null != RequestPlayerPlay) RequestPlayerPlay(this, null); break;
                case ButtonTypes.Pause: if (null != RequestPlayerPause) RequestPlayerPause(this, null); break;
                case ButtonTypes.Stop: if (null != RequestPlayerStop) RequestPlayerStop(this, null); break;
                case ButtonTypes.Next: if (null != RequestPlaylistNext) RequestPlaylistNext(this, null); break;
                case ButtonTypes.OpenFiles: if (null != RequestOpenFiles) RequestOpenFiles(this, null); break;
                case ButtonTypes.OpenFolder: if (null != RequestOpenFolder) RequestOpenFolder(this, null); break;
                case ButtonTypes.Normal: Close(); break;
            }
        }
    }
}
