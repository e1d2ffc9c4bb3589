using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using MELSALIO.MediaPlayer.Properties;

namespace MELSALIO.MediaPlayer.Classes.Packages
{
    /// <summary>
    /// Distribution package (additional files and codecs)
    /// </summary>
    public class PackageFile
    {
        /// <summary>
        /// All created (temp) files on install
        /// </summary>
        private List<string> m_arTempFiles = new List<string>();


        /// <summary>
        /// Installation of the distribution package in the specified folder
        /// </summary>
        /// <param name="sFolderPath">Location for installation</param>
        /// <returns>Result of performed operations</returns>
        public bool Install(string sFolderPath)
        {
            // Any failure while checking, writing or unpacking is swallowed and reported as false,
            // so callers cannot tell which step failed.
            try
            {
                FastZip oZ = new FastZip();
                // A file counts as installed only if it exists at exactly the declared byte
                // length; a stale or truncated copy is replaced.
                if (!PackageIsInstalled(sFolderPath, "5x.dll", 92160))
                    PackageInstall(sFolderPath, Resources.MediaPlayerCore, oZ);
                if(!PackageIsInstalled(sFolderPath + "\\View\\FLV", "player.swf", 34460))
                    PackageInstall(sFolderPath + "\\View\\FLV", "player.swf", Resources.PlayerFLV);
                return true;
            }
            catch { }
            finally
            {
                // Runs on both success and failure, so the temporary archive is removed even when
                // extraction throws.
                TemporaryFilesDelete();
            }
            return false;
        }


        /// <summary>
        /// Delete all temporary files
        /// </summary>
        private void TemporaryFilesDelete()
        {
            // Walks backwards so RemoveAt does not shift entries still to be visited; a path whose
            // delete fails stays listed for a later attempt.
            int nI = m_arTempFiles.Count - 1;
            while (nI >= 0)
            {
                try
                {
                    File.Delete(m_arTempFiles[nI]);
                    m_arTempFiles.RemoveAt(nI);
                }
                catch { }
                nI--;
            }
        }


        /// <summary>
        /// True - package is installed and size of file corresponds to the declared
        /// </summary>
        /// <param name="sFolderPath">Location for installation</param>
        /// <param name="sFileName">File name check for installation</param>
        /// <param name="nFileSize">Size file to installation</param>
        private bool PackageIsInstalled(string sFolderPath, string sFileName, long nFileSize)
        {
            try
            {
                FileInfo fiFile = new FileInfo(sFolderPath + "\\" + sFileName);
                if (null == fiFile) return false;
                if (!fiFile.Exists) return false;
                if (fiFile.Length != nFileSize) return false;
                return true;
            }
            catch { }
            return false;
        }


        /// <summary>
        /// Package installation
        /// </summary>
        /// <param name="sFolderPath">Location for installation</param>
        /// <param name="sFileName">File name</param>
        /// <param name="arBytes">Bytes for write</param>
        private void PackageInstall(string sFolderPath, string sFileName, Byte[] arBytes)
        {
            Directory.CreateDirectory(sFolderPath);
            File.WriteAllBytes(sFolderPath + "\\" + sFileName, arBytes);
        }


        /// <summary>
        /// Package installation
        /// </summary>
        /// <param name="sFolderPath">Location for installation</param>
        /// <param name="arBytes">Bytes for write</param>
        /// <param name="oZip">Extract files</param>
        private void PackageInstall(string sFolderPath, Byte[] arBytes, FastZip oZip)
        {
            Directory.CreateDirectory(sFolderPath);
            // Tick count gives a temp name unlikely to clash with files already in the target
            // folder, which is also where the archive is extracted.
            string sZipPath = sFolderPath + "\\" + DateTime.Now.Ticks.ToString() + ".tmp";
            File.WriteAllBytes(sZipPath, arBytes);
            // Recorded only after the write succeeds, so cleanup never targets a file that was not
            // created.
            m_arTempFiles.Add(sZipPath);
            oZip.ExtractZip(sZipPath, sFolderPath, null);
        }
    }
}
