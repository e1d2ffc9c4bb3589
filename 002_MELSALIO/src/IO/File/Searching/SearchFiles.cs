/*
 * Builds lists of media files for playback. FileList is a list of the program's FileInfo entries,
 * created with a parameterless constructor and FromFile, so not System.IO.FileInfo. It carries a
 * selected index that MovePrev and MoveNext step through with wrap-around, and it loads PLS and
 * M3U playlists, dropping entries whose files are missing, and writes path lists as M3U.
 * FileExtensionSearcher fills FileLists from a folder filtered by extension, or, given a file,
 * lists that file's folder and selects the file. Errors are caught throughout and give false, an
 * empty list or a partial result instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MELSALIO.IO.File.Searching
{
    public class FileList : List<FileInfo>
    {
        /// <summary>
        /// -1 means nothing is selected. The setter accepts any value without a range check, and
        /// the Move methods bring the index back into range.
        /// </summary>
        private int m_nSelectedIndex = -1;

        public int SelectedIndex
        {
            get { return m_nSelectedIndex; }
            set { m_nSelectedIndex = value; }
        }

        /// <summary>
        /// Compares the lower-cased full strings, so "C:\A.mp3" matches "c:\a.MP3". Returns the
        /// first match, or -1 when there is none.
        /// </summary>
        public int FindByFilePath(string strFilePath)
        {
            string strSearch = strFilePath.ToLower();
            for (int np = 0; np < this.Count; np++)
            {
                if (this[np].FilePath.ToLower() == strSearch) return np;
            }
            return -1;
        }

        /// <summary>
        /// Steps back with wrap-around. With Count 3, index 0 goes to 2, and -1 goes to -2 and then
        /// to 2. An index past the end is pulled back to the last item.
        /// </summary>
        public bool MovePrev()
        {
            if (this.Count < 1) return false;
            m_nSelectedIndex--;
            if (m_nSelectedIndex > this.Count - 1) m_nSelectedIndex = this.Count - 1;
            if (m_nSelectedIndex < 0) m_nSelectedIndex = this.Count - 1;
            return true;
        }

        /// <summary>
        /// Steps forward with wrap-around. With Count 3, index 2 becomes 3 and then 0, and -1
        /// (nothing selected) becomes 0. An empty list returns false and leaves the index alone.
        /// </summary>
        public bool MoveNext()
        {
            if (this.Count < 1) return false;
            m_nSelectedIndex++;
            if (m_nSelectedIndex < 0) m_nSelectedIndex = 0;
            if (m_nSelectedIndex > this.Count - 1) m_nSelectedIndex = 0;
            return true;
        }

        /// <summary>
        /// Replaces the list contents only once the playlist has opened. If opening throws, the
        /// list stays as it was and false is returned. Entries are kept in file order.
        /// </summary>
        public bool FromFilePLS(string strFilePath)
        {
            StreamReader oStreamReader = null;
            try
            {
                string strMainFolder = Path.GetDirectoryName(strFilePath);
                oStreamReader = new StreamReader(strFilePath, System.Text.Encoding.Default);
                if (null == oStreamReader) return false;
                this.Clear();
                while (oStreamReader.Peek() >= 0)
                {
                    string strLine = oStreamReader.ReadLine();
                    int nIndexOfEqualSign = strLine.IndexOf('=');
                    if (nIndexOfEqualSign < 0) continue;
                    // Keeps only lines whose key starts with "file" in any case, such as "File1=".
                    // Lines like "Title1=" or "NumberOfEntries=" are skipped.
                    if (!strLine.ToLower().StartsWith("file")) continue;
                    // Everything after the first '=' is the path, with backslashes turned into the
                    // platform separator. For example, "File1=sub\a.mp3" yields "sub\a.mp3".
                    string strFile = strLine.Substring(nIndexOfEqualSign + 1, strLine.Length - nIndexOfEqualSign - 1).Replace('\\', Path.DirectorySeparatorChar);
                    // A path with no root is taken as relative to the playlist's folder.
                    // "sub\a.mp3" next to "D:\pl.pls" becomes "D:\sub\a.mp3", and GetFullPath then
                    // resolves any ".." in it.
                    if (!Path.IsPathRooted(strFile)) strFile = Path.Combine(strMainFolder, strFile);
                    strFile = EvaluateAbsolutePath(strFile);
                    // Missing files, and files that FromFile rejects, are skipped silently.
                    if (!System.IO.File.Exists(strFile)) continue;
                    FileInfo oFileInfo = new FileInfo();
                    if (!oFileInfo.FromFile(strFile)) continue;
                    this.Add(oFileInfo);
                }
                oStreamReader.Close();
                return true;
            }
            catch
            {
            }
            finally
            {
                // The reader is closed on the error path too.
                if (null != oStreamReader) oStreamReader.Close();
            }
            return false;
        }

        /// <summary>
        /// Every line not starting with '#' is taken as a path and resolved like a PLS entry. A
        /// blank line becomes the playlist folder itself, which File.Exists rejects, so it is
        /// dropped.
        /// </summary>
        public bool FromFileM3U(string strFilePath)
        {
            StreamReader oStreamReader = null;
            try
            {
                string strMainFolder = System.IO.Path.GetDirectoryName(strFilePath);
                oStreamReader = new StreamReader(strFilePath, System.Text.Encoding.Default);
                if (null == oStreamReader) return false;
                this.Clear();
                while (oStreamReader.Peek() >= 0)
                {
                    string strLine = oStreamReader.ReadLine();
                    if (strLine.StartsWith("#")) continue;
                    string strFile = strLine.Replace('\\', Path.DirectorySeparatorChar);
                    if (!Path.IsPathRooted(strFile)) strFile = Path.Combine(strMainFolder, strFile);
                    strFile = EvaluateAbsolutePath(strFile);
                    if (!System.IO.File.Exists(strFile)) continue;
                    FileInfo oFileInfo = new FileInfo();
                    if (!oFileInfo.FromFile(strFile)) continue;
                    this.Add(oFileInfo);
                }
                oStreamReader.Close();
                return true;
            }
            catch
            {
            }
            finally
            {
                if (null != oStreamReader) oStreamReader.Close();
            }
            return false;
        }

        /// <summary>
        /// Writes the paths one per line, unchanged, exactly as an M3U with absolute paths.
        /// </summary>
        public static bool ToFileText(List<string> arrFilePaths, string strPathText)
        {
            return ToFileM3U(arrFilePaths, strPathText, true);
        }

        /// <summary>
        /// Overwrites the target and writes the paths in list order with no header line. With
        /// bAbsolutePaths false, each path is first made relative to the playlist folder. An empty
        /// list yields an empty file and returns true.
        /// </summary>
        public static bool ToFileM3U(List<string> arrFilePaths, string strPathM3U, bool bAbsolutePaths)
        {
            StreamWriter oStreamWriter = null;
            try
            {
                oStreamWriter = new StreamWriter(strPathM3U, false, System.Text.Encoding.Default);
                string strMainFolder = System.IO.Path.GetDirectoryName(strPathM3U);

                for (int np = 0; np < arrFilePaths.Count; np++)
                {
                    string strFilePath = arrFilePaths[np];
                    if (!bAbsolutePaths) strFilePath = EvaluateRelativePath(strMainFolder, strFilePath);
                    oStreamWriter.WriteLine(strFilePath);
                }
                return true;
            }
            catch
            {
            }
            finally
            {
                if (null != oStreamWriter) oStreamWriter.Close();
            }
            return false;
        }

        /// <summary>
        /// Splits both paths at the separator, after trimming separators from the ends, and counts
        /// the leading parts that match case-insensitively. For folder "C:\Music\Pl" and file
        /// "C:\Music\Rock\a.mp3", two parts match, one ".." climbs out of "Pl", and the result is
        /// "..\Rock\a.mp3". A file directly in the folder, such as "C:\Music\Pl\a.mp3", gives
        /// ".\a.mp3".
        /// </summary>
        internal static string EvaluateRelativePath(string mainDirPath, string absoluteFilePath)
        {
            string[] firstPathParts = mainDirPath.Trim(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar);
            string[] secondPathParts = absoluteFilePath.Trim(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar);

            int sameCounter = 0;
            for (int i = 0; i < Math.Min(firstPathParts.Length, secondPathParts.Length); i++)
            {
                if (!firstPathParts[i].ToLower().Equals(secondPathParts[i].ToLower()))
                {
                    break;
                }
                sameCounter++;
            }

            // With no shared first part, as with paths on different drives, the path is left
            // absolute.
            if (sameCounter == 0) return absoluteFilePath;

            string newPath = String.Empty;
            for (int i = sameCounter; i < firstPathParts.Length; i++)
            {
                if (i > sameCounter) newPath += Path.DirectorySeparatorChar;
                newPath += "..";
            }
            if (newPath.Length == 0) newPath = ".";
            for (int i = sameCounter; i < secondPathParts.Length; i++)
            {
                newPath += Path.DirectorySeparatorChar;
                newPath += secondPathParts[i];
            }
            return newPath;
        }

        /// <summary>
        /// GetFullPath folds "." and ".." segments. When it throws, as for a path with invalid
        /// characters, the input comes back unchanged and the caller's File.Exists check decides.
        /// </summary>
        private static string EvaluateAbsolutePath(string strPathOrAbsoluteRelative)
        {
            try
            {
                return Path.GetFullPath(strPathOrAbsoluteRelative);
            }
            catch
            {
            }
            return strPathOrAbsoluteRelative;
        }
    }

    public class FileExtensionSearcher
    {
        /// <summary>
        /// An existing folder is listed as is. Anything else is treated as a file path, and that
        /// file's folder is listed.
        /// </summary>
        public static FileList Search(string strPath, string strFilter)
        {
            if (Directory.Exists(strPath)) return SearchInFolder(strPath, strFilter);
            else return SearchFilesNear(strPath, strFilter);
        }

        public static FileList SearchFilesNear(string strFilePath, string strFilter)
        {
            try
            {
                System.IO.FileInfo oFileInfo = new System.IO.FileInfo(strFilePath);
                System.IO.DirectoryInfo oDirectoryInfo = oFileInfo.Directory;
                // A path with no parent folder, such as a drive root, gives an empty list.
                if (null == oDirectoryInfo) return new FileList();
                FileList oFileList = SearchInFolder(oDirectoryInfo.FullName, strFilter);
                // SelectedIndex stays -1 when the file is not in the list, for example because its
                // extension is not in the filter.
                oFileList.SelectedIndex = oFileList.FindByFilePath(strFilePath);
                return oFileList;
            }
            catch
            {
            }
            return new FileList();
        }

        public static FileList SearchInFolder(string strFolderPath, string strFilter)
        {
            try
            {
                return SearchInFolder(new System.IO.DirectoryInfo(strFolderPath), strFilter);
            }
            catch
            {
            }
            return new FileList();
        }

        /// <summary>
        /// Filters are lower-case extensions with their dot, separated by '|', and matched against
        /// each file's lower-cased Extension. For example, ".mp3|.wav" accepts "Song.MP3", while
        /// "mp3" without the dot matches nothing. A null or empty filter accepts every file.
        /// </summary>
        public static FileList SearchInFolder(System.IO.DirectoryInfo oDirectoryInfo, string strFilter)
        {
            try
            {
                if (oDirectoryInfo == null || !oDirectoryInfo.Exists) return new FileList();

                string[] arrFilters = null;
                if (null != strFilter && strFilter.Length > 0) arrFilters = strFilter.ToLower().Split('|');

                System.IO.FileInfo[] arrFiles = oDirectoryInfo.GetFiles();
                if (null == arrFiles || arrFiles.Length < 1) return new FileList();
                FileList oFileList = new FileList();
                for (int i = 0; i < arrFiles.Length; i++)
                {
                    string ext = arrFiles[i].Extension.ToLower();
                    bool bAccepted = false;
                    if (null == arrFilters || arrFilters.Length < 1) bAccepted = true;
                    else for (int n = 0; n < arrFilters.Length; n++)
                        {
                            if (arrFilters[n] == ext)
                            {
                                bAccepted = true;
                                break;
                            }
                        }
                    if (bAccepted)
                    {
                        FileInfo oFileInfo = new FileInfo();
                        // Files that FromFile rejects are left out.
                        if (oFileInfo.FromFile(arrFiles[i].FullName)) oFileList.Add(oFileInfo);
                    }
                }
                return oFileList;
            }
            catch
            {
            }
            return new FileList();
        }

        /// <summary>
        /// Lists the folder's own files first, then each subfolder's files in turn, depth first. A
        /// subfolder that throws, such as one without read access, returns an empty list from its
        /// own call, so only that branch is lost.
        /// </summary>
        public static FileList SearchInFolderRecursive(System.IO.DirectoryInfo oDirectoryInfo, string strFilter)
        {
            try
            {
                if (oDirectoryInfo == null || !oDirectoryInfo.Exists) return new FileList();

                FileList oFileList = SearchInFolder(oDirectoryInfo, strFilter);
                System.IO.DirectoryInfo[] arrDirectories = oDirectoryInfo.GetDirectories();
                if (arrDirectories == null || arrDirectories.Length < 1) return oFileList;
                for (int i = 0; i < arrDirectories.Length; i++)
                {
                    FileList oFileList2 = SearchInFolderRecursive(arrDirectories[i], strFilter);
                    if (null != oFileList2 && oFileList2.Count > 0) oFileList.AddRange(oFileList2);
                }
                return oFileList;
            }
            catch
            {
            }
            return new FileList();
        }

        /// <summary>
        /// Unlike the methods above, the filter here is ';'-separated wildcard patterns such as
        /// "*.mp3;*.wav". Full paths are appended to arrResult without clearing it or removing
        /// duplicates, so a file matching two patterns is added twice. An exception stops the loop
        /// but keeps what was already added.
        /// </summary>
        public static void SearchInFolders(string strFolderRoot, string strFilter, ref List<string> arrResult, bool bRecursive)
        {
            try
            {
                string[] arrFilters = strFilter.Split(';');
                for (int n = 0; n < arrFilters.Length; n++)
                {
                    string[] arrFiles = System.IO.Directory.GetFiles(strFolderRoot, arrFilters[n], bRecursive ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly);
                    arrResult.AddRange(arrFiles);
                }
            }
            catch
            {
            }
        }
    }
}
