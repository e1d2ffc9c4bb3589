/*
 * Builds an index of the files found under a folder tree, holding each file's name, full path and
 * byte size. Codec entries are matched against it by name and size. FromFolder walks the tree and
 * adds each file through Add(string), which leaves out files whose size cannot be read; FindByInfo
 * then answers the lookups.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MELSALIO.Classes.MediaCodecs
{
    public class FileDesc
    {
        public string Name = "";
        public string Path = "";
        public long Size;

        //  根据指定的路径初始化。
        public bool FromFile(string sPath)
        {
            try
            {
                // Path and Name are assigned before the size is read. FileDescs.Add drops the
                // object whenever this returns false, so those values are never used on failure.
                Path = sPath;
                Name = System.IO.Path.GetFileName(sPath);
                Size = (new FileInfo(sPath)).Length;
                return true;
            }
            catch
            {
            }
            return false;
        }

        //  输出调试信息。
        public override string ToString()
        {
            return "{" + Name + ", " + Size.ToString() + ", " + Path + "}";
        }
    }

    public class FileDescs : List<FileDesc>
    {
        public void Add(string sPath)
        {
            FileDesc oFile = new FileDesc();
            if (true == oFile.FromFile(sPath))
            {
                base.Add(oFile);
            }
        }

        /// <summary>
        /// Breadth-first walk: oPaths acts as a queue that grows while it is being iterated, so
        /// subfolders found at one level are visited after the folders already queued. A folder
        /// whose files or subfolders cannot be listed is skipped quietly.
        /// </summary>
        public void FromFolder(string sPath)
        {
            Clear();
            List<string> oPaths = new List<string>();
            oPaths.Add(sPath);
            for (int i = 0; i < oPaths.Count; i++)
            {
                string strPath = oPaths[i];

                try
                {
                    string[] strFiles = Directory.GetFiles(strPath);
                    if (null != strFiles && 0 < strFiles.Length)
                        for (int j = 0; j < strFiles.Length; j++)
                        {
                            Add(strFiles[j]);
                        }
                }
                catch
                {
                }

                try
                {
                    string[] strFolders = Directory.GetDirectories(strPath);
                    if (null != strFolders && 0 < strFolders.Length)
                        oPaths.AddRange(strFolders);
                }
                catch
                {
                }
            }
        }

        //  根据文件的名称和大小查找一个文件的索引。
        public int FindByInfo(string sName, long nSize)
        {
            // Returns the first entry with an equal size and a name that matches ignoring case, or
            // -1 if none does. The path plays no part, so two copies with the same name and size
            // resolve to the one found first.
            for (int i = 0; i < Count; i++)
            {
                if (nSize == this[i].Size && 0 == String.Compare(this[i].Name, sName, true))
                    return i;
            }
            return -1;
        }
    }
}
