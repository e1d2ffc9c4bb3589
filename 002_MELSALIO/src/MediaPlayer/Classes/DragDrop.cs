/*
 * Handles dragging media onto a control. OnDragEnter accepts drags that carry either dropped files
 * or a MediaItems object. OnDragDrop then returns either that MediaItems object or a list of file
 * paths, in which each dropped folder is replaced by matching files found through a modal search
 * dialog. The caller must check the type of the returned object, and any failure yields null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MELSALIO.MediaPlayer.Classes;

namespace MELSALIO.MediaPlayer.Classes
{
    public class DragDrop
    {
        #region Static functions
        public static void OnDragEnter(System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) ||
               (e.Data.GetDataPresent("MediaItems", false)))
            {
                // Other drags leave Effect as it was, so no drop is offered.
                e.Effect = DragDropEffects.Copy | DragDropEffects.Move;
            }
        }

        public static object OnDragDrop(System.Windows.Forms.DragEventArgs e, Control oControl)
        {
            try
            {
                if (null == e.Data) return null;
                // A MediaItems payload takes precedence over a file list when both are present.
                if (e.Data.GetDataPresent("MediaItems"))
                {
                    return (MediaItems)e.Data.GetData("MediaItems");
                }
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] strItems = (string[])e.Data.GetData(DataFormats.FileDrop);
                    if (strItems == null || strItems.Length < 1) return null;
                    List<string> arrFiles = new List<string>();
                    arrFiles.AddRange(strItems);
                    // Walks backwards so RemoveAt does not shift entries not yet visited, and
                    // files appended from a folder search land above i and are not re-examined.
                    // Dropping [song.mp3, Music] keeps song.mp3 and replaces Music with its found
                    // files, appended at the end.
                    for (int i = arrFiles.Count - 1; i >= 0; i--)
                    {
                        if (!File.Exists(arrFiles[i]))
                        {
                            string strDir = arrFiles[i];
                            arrFiles.RemoveAt(i);
                            // Paths that are neither files nor folders are simply dropped.
                            if (!Directory.Exists(strDir)) continue;
                            string strExts = MELSALIO.Controls.MediaPlayer.Players.MediaPlayer.c_sFilterAUDIO +
                                             MELSALIO.Controls.MediaPlayer.Players.MediaPlayer.c_sFilterVIDEO +
                                             MELSALIO.Controls.MediaPlayer.Players.MediaPlayer.c_sFilterDVD +
                                             MELSALIO.Controls.MediaPlayer.Players.MediaPlayer.c_sFilterSWF +
                                             MELSALIO.Controls.MediaPlayer.Players.MediaPlayer.c_sFilterFLV;
                            MELSALIO.IO.File.Searching.FormFileSearching oFormSearch = new MELSALIO.IO.File.Searching.FormFileSearching();
                            oFormSearch.Search(strDir, strExts);
                            oFormSearch.ShowDialog(oControl);
                            // If no media files were found, the same folder is searched again for
                            // playlists only, and the dialog is shown a second time.
                            if (null == oFormSearch.Files || oFormSearch.Files.Count < 1)
                            {
                                strExts = MELSALIO.Controls.MediaPlayer.Players.MediaPlayer.c_sFilterPLAYLIST;
                                oFormSearch.Search(strDir, strExts);
                                oFormSearch.ShowDialog(oControl);
                            }
                            if (null != oFormSearch.Files && oFormSearch.Files.Count > 0)
                            {
                                arrFiles.AddRange(oFormSearch.Files);
                            }
                            oFormSearch.Dispose();
                        }
                    }
                    // An empty result, such as only missing paths or folders where nothing was
                    // found, returns null rather than an empty list.
                    if (arrFiles.Count < 1) return null;
                    return arrFiles;
                }
            }
            catch
            {
            }
            return null;
        }
        #endregion
    }
}
