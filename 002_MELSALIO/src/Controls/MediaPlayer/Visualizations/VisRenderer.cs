/*
 * Draws an animated visualization on a black background and overlays rows of label and value text
 * about the current media file. A 500 ms Windows Forms timer advances the effect on each tick and
 * requests a repaint, which clears the surface, draws the effect, and then draws the text. The
 * setter for MediaFile, the metadata callback and Render all share one list of text. In that list,
 * entries alternate between a label and its value.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using System.Windows.Forms;

namespace MELSALIO.Controls.MediaPlayer.Visualizations {
    public class VisRenderer : ControlBitBlit {
        private delegate Hashtable GetFileInfoDelegate(string sFilePath);
        GetFileInfoDelegate m_oGetInfoDelegate = null;

        private string m_sMediaFile = "";
        /// <summary>
        /// Even indexes hold labels and odd indexes hold values. Render pairs index i-1 with index
        /// i, so a trailing unpaired label is never drawn.
        /// </summary>
        List<string> m_arMediaInfo = new List<string>();
	    VisEffectBase m_oEffect = null;
	    System.Windows.Forms.Timer m_oTimer = new System.Windows.Forms.Timer();

	    public VisEffectBase Effect {
		    get { return m_oEffect; }
		    set { m_oEffect = value; }
	    }
        public string MediaFile {
            get { return m_sMediaFile; }
            set {
                m_arMediaInfo.Clear();
                m_sMediaFile = value;
                try {
                    // The four empty strings make two blank rows, so File and Path are drawn on
                    // rows three and four. For "music\song.mp3", File shows "song.mp3" and Path
                    // shows the full string. If GetFileName throws, the list is cleared so that no
                    // partial rows are drawn.
                    m_arMediaInfo.Add("");
                    m_arMediaInfo.Add("");
                    m_arMediaInfo.Add("");
                    m_arMediaInfo.Add("");
                    m_arMediaInfo.Add("File");
                    m_arMediaInfo.Add(System.IO.Path.GetFileName(value));
                    m_arMediaInfo.Add("Path");
                    m_arMediaInfo.Add(value);
                } catch {
                    m_arMediaInfo.Clear();
                }
            }
        }

        /// <summary>
        /// The interval is in milliseconds and sets both the effect update rate and the repaint
        /// rate, because one tick does both. The Windows Forms timer rejects values of zero or
        /// less.
        /// </summary>
        public int RefrateInterval {
            get { return m_oTimer.Interval; }
            set { m_oTimer.Interval = value; }
        }

        public VisRenderer() {
            BackColor = Color.Black;
            ForeColor = Color.White;

            // The default of 500 ms gives two frames per second. The timer is enabled here, so
            // ticks start as soon as the control exists.
            m_oTimer.Interval = 500;
            m_oTimer.Tick += new EventHandler(OnTimerRefresh);
            m_oTimer.Enabled = true;
        }
        protected override void Dispose(bool disposing) {
            if (disposing) m_oTimer.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Update runs before Invalidate so that the next paint shows the advanced state of the
        /// effect.
        /// </summary>
        private void OnTimerRefresh(object sender, EventArgs e) {
            if (null != m_oEffect)
                m_oEffect.Update();
            Invalidate();
        }

        /// <summary>
        /// Any drawing exception is swallowed, and the method returns true whatever happens.
        /// </summary>
        public override bool Render(Graphics oGraphics) {
            try {
                oGraphics.Clear(BackColor);

                // render visualizer
                if (null != m_oEffect) {
                    m_oEffect.Render(oGraphics, ClientRectangle);
                }

                // render media info
                if (m_arMediaInfo.Count > 0) {
                    // The label column starts at x=10 and is 40 wide, so the value column starts
                    // at 52. Each row is one font line plus 1 px. For a control 300 wide, the
                    // value width is 300-10-50-2=238, which ends at x=290.
                    RectangleF rcLabel = new RectangleF(10, 10, 40, Font.GetHeight() + 1);
                    RectangleF rcText = new RectangleF(
                        rcLabel.Right + 2,
                        rcLabel.Top,
                        Width - rcLabel.Left - rcLabel.Right - 2,
                        rcLabel.Height);

                    StringFormat fmtEllipsis = new StringFormat();
                    fmtEllipsis.Trimming = StringTrimming.EllipsisCharacter;

                    SolidBrush brFore = new SolidBrush(ForeColor);

                    // With 8 entries, i takes the values 1, 3, 5 and 7, giving four rows. After
                    // each row, both rectangles move down by one row height.
                    for (int i = 1; i < m_arMediaInfo.Count; i += 2) {
                        oGraphics.DrawString(m_arMediaInfo[i - 1], Font, brFore, rcLabel, fmtEllipsis);
                        oGraphics.DrawString(m_arMediaInfo[i], Font, brFore, rcText, fmtEllipsis);
                        rcLabel.Y = rcLabel.Bottom;
                        rcText.Y = rcLabel.Y;
                    }
                    brFore.Dispose();
                    fmtEllipsis.Dispose();
                }
            } catch {
            }

            return true;
        }

        /// <summary>
        /// Any failure in the reader yields null, and the callback treats null as having no info.
        /// </summary>
        private Hashtable GetFileInfo(string sFilePath) {
            try {
                return IO.Info.Extended.ExtenderInfoReader.GetFileInfo(sFilePath);
            } catch {
            }

            return null;
        }
        private void CallbackGetFileInfo(IAsyncResult ar) {
            if (null == m_oGetInfoDelegate)
                return;
            try {
                
                // The list is cleared before the null check, so a null table leaves no text rows.
                // The order of the calls below fixes the order of the rows.
                Hashtable oTable = m_oGetInfoDelegate.EndInvoke(ar);
                m_arMediaInfo.Clear();

                if (null == oTable) return;

                CallbackGetFileInfoProcessValue(oTable, IO.Info.Extended.ExtendedInfoTypes.FileName, "File");
                CallbackGetFileInfoProcessValue(oTable, IO.Info.Extended.ExtendedInfoTypes.FilePath, "Path");
                CallbackGetFileInfoProcessValue(oTable, IO.Info.Extended.ExtendedInfoTypes.FileSize, "Size");
                CallbackGetFileInfoProcessValue(oTable, IO.Info.Extended.ExtendedInfoTypes.FileDateCreated, "Date");
                CallbackGetFileInfoProcessValue(oTable, IO.Info.Extended.ExtendedInfoTypes.MediaArtist, "Artist");
                CallbackGetFileInfoProcessValue(oTable, IO.Info.Extended.ExtendedInfoTypes.MediaAlbum, "Album");
                CallbackGetFileInfoProcessValue(oTable, IO.Info.Extended.ExtendedInfoTypes.MediaYear, "Year");
                CallbackGetFileInfoProcessValue(oTable, IO.Info.Extended.ExtendedInfoTypes.MediaTrack, "Track");
                CallbackGetFileInfoProcessValue(oTable, IO.Info.Extended.ExtendedInfoTypes.MediaTitle, "Title");
                CallbackGetFileInfoProcessValue(oTable, IO.Info.Extended.ExtendedInfoTypes.MediaGenre, "Genre");
            } catch {
            }
        }
        /// <summary>
        /// A missing key, a null value or an empty string adds nothing. The label is added before
        /// its value, which keeps the label and value positions aligned. If the cast fails, the
        /// exception is swallowed.
        /// </summary>
        private void CallbackGetFileInfoProcessValue(Hashtable oTable, IO.Info.Extended.ExtendedInfoTypes eType, string sTitle) {
            try {
                object oValue = oTable[eType];
                if (null == oValue)
                    return;

                string sValue = ((IO.Info.Extended.ExtendedInfo)oValue).Value;
                if (sValue.Length > 0) {
                    m_arMediaInfo.Add(sTitle);
                    m_arMediaInfo.Add(sValue);
                }
            } catch {
            }
        }

    }
}
