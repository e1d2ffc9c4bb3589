/*
 * Models the codec configuration read from XML. A CodecInfos list holds CodecInfo entries, each
 * with a name, group, version and a CodecFiles list of files identified by name and byte size.
 * CodecFile.CreateFromXmlNode turns each file node into a plain CodecFile or, for type "ax", a
 * CodecFileAx that also carries a COM CLSID. Paths are not read from XML; CodecInfo.FindAllFiles
 * fills Path by matching name and size against a FileDescs scan, and IsValid, GetStatus, Install
 * and Uninstall depend on that path. A configuration's GetStatus folds the registry state of each
 * COM file through StatusAppend, while Install and Uninstall call each file in turn, which for COM
 * files goes through RegSvr32.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

using MELSALIO.Classes.COM;
using System.IO;

namespace MELSALIO.Classes.MediaCodecs
{
    /*  CodecFile
     *  解码器文件单元。
     */
    public class CodecFile
    {
        public string Name = "";        //  名称。
        public string Path = "";        //  路径。
        /// <summary>
        /// Unknown for plain files and FilterAx for CodecFileAx. CodecInfo.GetStatus looks only at
        /// FilterAx entries and casts them to CodecFileAx.
        /// </summary>
        public FileTypes Type;          //  类型。
        /// <summary>
        /// Compared exactly with the length of files on disk when FindAllFiles locates the file, so
        /// it must be the byte count.
        /// </summary>
        public long Size;               //  文件大小。

        //  输出调试信息。
        public override string ToString()
        {
            return "{" + Name + ", " + Size.ToString() + ", " + Path + "}";
        }

        //  从一个Xml节点解析。
        public virtual bool FromXmlNode(XmlNode oNode)
        {
            // The name and size can come from a child element or an attribute, as Xml.GetString
            // allows. The node is accepted only with a non-empty name and a size above zero, so a
            // size of 0 or a missing size rejects it. Path is reset to empty because it is filled
            // later by matching.
            try
            {
                if (null == oNode)
                {
                    return false;
                }
                Type = FileTypes.Unknown;
                Name = Xml.Xml.GetString(oNode, "name", "");
                Path = "";
                Size = Xml.Xml.GetLong(oNode, "size", 0);
                return (0 < Name.Length && 0 < Size);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Before FindAllFiles has assigned a path, Path is empty and this returns false;
        /// afterwards the file must still exist at that path.
        /// </summary>
        public virtual bool IsValid()
        {
            try
            {
                if (1 > Path.Length)
                {
                    return false;
                }
                return (System.IO.File.Exists(Path));
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Plain files carry no registration, so the base class reports Unknown, and
        /// CodecInfo.GetStatus skips such files by their Type anyway.
        /// </summary>
        public virtual CodecStatus GetStatus()
        {
            return CodecStatus.Unknown;
        }

        /// <summary>
        /// A plain file needs no registration step, so installing it succeeds without checking the
        /// file.
        /// </summary>
        public virtual bool Install()
        {
            return true;
        }

        public virtual bool Uninstall()
        {
            return true;
        }

        //  从一个Xml节点创建一个子实例。
        public static CodecFile CreateFromXmlNode(XmlNode oNode)
        {
            try
            {
                if (null == oNode)
                {
                    return null;
                }
                // The type test ignores case, so "ax" and "AX" both select CodecFileAx, and any
                // other value, or no type at all, gives a plain CodecFile. A node that fails to
                // parse gives null, which CodecFiles.FromXmlNode skips.
                string strType = Xml.Xml.GetString(oNode, "type", "");
                if (0 == string.Compare(strType, "ax", true))
                {
                    //  解析COM组件。
                    CodecFileAx oCodecFileAx = new CodecFileAx();
                    if (oCodecFileAx.FromXmlNode(oNode))
                    {
                        return oCodecFileAx;
                    }
                }
                else
                {
                    //  解析通用文件。
                    CodecFile oCodecFile = new CodecFile();
                    if (oCodecFile.FromXmlNode(oNode))
                    {
                        return oCodecFile;
                    }
                }
            }
            catch
            {
            }
            return null;
        }
    }

    /// <summary>
    /// A COM filter file whose installed state is read from, and changed through, the
    /// InprocServer32 entry of its CLSID.
    /// </summary>
    public class CodecFileAx : CodecFile
    {
        public string CLSID = "";       //  对应组件的CLSID。

        /// <summary>
        /// The CLSID text is inserted exactly as read, with no braces added. For example, "{X}"
        /// gives CLSID\{X}\InprocServer32.
        /// </summary>
        public string KeyInprocServer
        {
            get
            {
                return (@"CLSID\" + CLSID + @"\InprocServer32");
            }
        }

        //  输出调试信息。
        public override string ToString()
        {
            return "{" + Name + ", " + Size.ToString() + ", " + CLSID + ", " + Path + "}";
        }

        //  从一个Xml节点解析。
        public override bool FromXmlNode(XmlNode oNode)
        {
            // Builds on the base parse, so a name and a positive size are still required, and it
            // also rejects a node without a CLSID.
            try
            {
                if (false == base.FromXmlNode(oNode))
                {
                    return false;
                }

                Type = FileTypes.FilterAx;
                CLSID = Xml.Xml.GetString(oNode, "clsid", "");

                return (0 < CLSID.Length);
            }
            catch
            {
            }
            return false;
        }

        public override bool IsValid()
        {
            try
            {
                if (false == base.IsValid())
                {
                    return false;
                }

                // 检测CLSID。
                return (0 < CLSID.Length);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Reads the default value of the InprocServer32 key and sorts it as follows. A missing or
        /// empty value is Uninstalled; a path equal to ours, ignoring case, is InstalledUs; a path
        /// to a file that no longer exists is Invalid; any other existing file is InstalledSomeone.
        /// A file of ours that is not valid (no path, missing file or no CLSID) gives Unknown
        /// before the registry is read.
        /// </summary>
        public override CodecStatus GetStatus()
        {
            if (false == IsValid())
            {
                return CodecStatus.Unknown;
            }

            //  检测注册信息。
            string strKey = KeyInprocServer;
            // Getting this marker text back is treated like an absent or empty value, which means
            // Uninstalled.
            string strDef = "#WRONG_VALUE@";
            string strValue = MELSALIO.Classes.Registry.Registry.GetValueString(strKey, "", strDef);
            if (strDef == strValue || null == strValue || 1 > strValue.Length)
            {
                return CodecStatus.Uninstalled;
            }
            if (0 == string.Compare(strValue, Path, true))
            {
                return CodecStatus.InstalledUs;
            }
            if (false == File.Exists(strValue))
            {
                return CodecStatus.Invalid;
            }
            return CodecStatus.InstalledSomeone;
        }

        /// <summary>
        /// Runs only for a file located on disk that has a CLSID. RegSvr32.Register is called
        /// without a type library GUID, so the DLL is loaded and its registration export called on
        /// every install.
        /// </summary>
        public override bool Install()
        {
            if (false == IsValid())
            {
                return false;
            }

            //  执行安装过程。
            return RegSvr32.Register(Path);
        }

        public override bool Uninstall()
        {
            if (false == IsValid())
            {
                return false;
            }

            //  执行撤销过程。
            return RegSvr32.Unregister(Path);
        }
    }

    /// <summary>
    /// Every child of the node is tried as a file entry after the list is cleared. Children that do
    /// not parse are dropped, and the result is true only if at least one file was read. A null
    /// node throws inside the try and yields false.
    /// </summary>
    public class CodecFiles : List<CodecFile>
    {
        //  从一个Xml节点解析。
        public bool FromXmlNode(XmlNode oNode)
        {
            try
            {
                Clear();
                for (int i = 0; i < oNode.ChildNodes.Count; i++)
                {
                    CodecFile oCodecFile = CodecFile.CreateFromXmlNode(oNode.ChildNodes[i]);
                    if (null != oCodecFile)
                    {
                        Add(oCodecFile);
                    }
                }
                return (0 < Count);
            }
            catch
            {
            }
            return false;
        }
    }

    public class CodecInfo
    {
        //  Xml配置中的固有成员。
        public string Name = "";        //  名称。
        public string Group = "";       //  组名称。
        /// <summary>
        /// Stays 0 when the version is absent or is not a whole number.
        /// </summary>
        public long Version;            //  配置编号。

        public CodecFiles Files = new CodecFiles();   //  对应的文件。

        //  从一个Xml节点解析。
        public bool FromXmlNode(XmlNode oNode)
        {
            // The name is required, while the group and version are optional. Files are read from
            // the children of this same node, so a configuration without at least one parsable
            // file entry is rejected.
            try
            {
                if (null == oNode)
                {
                    return false;
                }
                Name = Xml.Xml.GetString(oNode, "name", "");
                Group = Xml.Xml.GetString(oNode, "group", "");
                Version = Xml.Xml.GetLong(oNode, "version", 0);

                if (1 > Name.Length)
                {
                    return false;
                }
                
                return Files.FromXmlNode(oNode);
            }
            catch
            {
            }
            return false;
        }

        //  从文件列表中分析文件路径。
        public bool FindAllFiles(FileDescs oFiles)
        {
            // Each file is looked up by case-insensitive name and exact size. A miss clears the
            // flag, but the loop goes on so the remaining files still get their paths. A file that
            // is not found keeps its previous Path, which is empty right after parsing. For
            // example, with two files of which only one is on disk, one Path is set and the result
            // is false.
            bool bFullFind = true;

            for (int i = 0; i < Files.Count; i++)
            {
                int j = oFiles.FindByInfo(Files[i].Name, Files[i].Size);
                if (j < 0)
                {
                    bFullFind = false;
                    continue;
                }
                Files[i].Path = oFiles[j].Path;
            }

            return bFullFind;
        }

        //  检查当前的配置信息是否有效。
        public virtual bool IsValid()
        {
            // Unlike CodecFile.IsValid, this checks only that each path is set and exists, and
            // every file must pass. An empty file list is invalid.
            try
            {
                if (0 == Files.Count)
                {
                    return false;
                }

                for (int i = 0; i < Files.Count; i++)
                {
                    if (1 > Files[i].Path.Length)
                    {
                        return false;
                    }
                    if (false == System.IO.File.Exists(Files[i].Path))
                    {
                        return false;
                    }
                }

                return true;
            }
            catch
            {
            }
            return false;
        }

        //  检查当前配置信息中的所有组件是否都是已注册状态。
        public virtual CodecStatus GetStatus()
        {
            try
            {
                // Unknown means no COM file has been counted yet; StatusAppend returns the added
                // status when the base is Unknown.
                CodecStatus eStatus = CodecStatus.Unknown;

                for (int i = 0; i < Files.Count; i++)
                {
                    // Only COM filter files have a registration state, so plain files do not
                    // affect the combined status.
                    if (FileTypes.Unknown == Files[i].Type)
                    {
                        continue;
                    }

                    if (FileTypes.FilterAx != Files[i].Type)
                    {
                        continue;
                    }

                    //  COM 组件。
                    CodecFileAx oCodecFile = (CodecFileAx)Files[i];
                    CodecStatus eStatusItem = oCodecFile.GetStatus();
                    // A file of unknown status, such as one missing on disk, makes the set Invalid
                    // even as its first file, where Unknown still means that none was counted.
                    if (CodecStatus.Unknown == eStatusItem)
                    {
                        eStatusItem = CodecStatus.Invalid;
                    }
                    eStatus = StatusAppend(eStatus, eStatusItem);
                }

                // A configuration with no COM file at all reports Uninstalled.
                if (CodecStatus.Unknown == eStatus)
                {
                    return CodecStatus.Uninstalled;
                }
                return eStatus;
            }
            catch
            {
            }
            return CodecStatus.Unknown;
        }

        //  安装当前的配置。
        public virtual bool Install()
        {
            // Files are installed in list order, and the loop stops at the first failure, leaving
            // the files before it installed. An exception also gives false.
            try
            {
                for (int i = 0; i < Files.Count; i++)
                {
                    if (false == Files[i].Install())
                    {
                        return false;
                    }
                }

                return true;
            }
            catch
            {
            }
            return false;
        }

        //  撤销当前的配置。
        public virtual bool Uninstall()
        {
            // Same order and early stop as Install: a failing file leaves the later files
            // registered.
            try
            {
                for (int i = 0; i < Files.Count; i++)
                {
                    if (false == Files[i].Uninstall())
                    {
                        return false;
                    }
                }

                return true;
            }
            catch
            {
            }
            return false;
        }

        //  将一个状态附加到另外一个状态之后。
        public CodecStatus StatusAppend(CodecStatus eStatusBase, CodecStatus eStatusAdd)
        {
            //  如果基本状态项为空，则返回附加状态项。
            if (CodecStatus.Unknown == eStatusBase)
            {
                return eStatusAdd;
            }
            //  如果附加状态项为空，则返回无效状态。
            if (CodecStatus.Unknown == eStatusAdd)
            {
                return CodecStatus.Invalid;
            }
            //  如果附加状态项或基本状态项为无效状态，则返回无效状态。
            if (CodecStatus.Invalid == eStatusBase || CodecStatus.Invalid == eStatusAdd)
            {
                return CodecStatus.Invalid;
            }
            //  如果附加状态项和基本状态项相同，则返回附加状态项。
            if (eStatusBase == eStatusAdd)
            {
                return eStatusAdd;
            }
            //  如果附加状态项和基本状态项不一致，则判断附加状态项受基本状态的影响。
            if (CodecStatus.Uninstalled == eStatusBase)
            {
                //  基本状态为“未安装”。
                return CodecStatus.Invalid;
            }
            // Worked example: files reporting InstalledUs, InstalledSomeone, InstalledUs fold to
            // InstalledSomeone, first as InstalledUs plus InstalledSomeone and then
            // InstalledSomeone plus InstalledUs. A set of InstalledUs then Uninstalled becomes
            // Invalid.
            if (CodecStatus.InstalledUs == eStatusBase)
            {
                //  基本状态为“已安装我们的编解码器”。
                if (CodecStatus.InstalledSomeone == eStatusAdd)
                {
                    return CodecStatus.InstalledSomeone;
                }
                if (CodecStatus.Uninstalled == eStatusAdd)
                {
                    return CodecStatus.Invalid;
                }
            }
            if (CodecStatus.InstalledSomeone == eStatusBase)
            {
                //  基本状态为“已安装其它编解码器”。
                if (CodecStatus.InstalledUs == eStatusAdd)
                {
                    return CodecStatus.InstalledSomeone;
                }
                if (CodecStatus.Uninstalled == eStatusAdd)
                {
                    return CodecStatus.Invalid;
                }
            }
            // CodecInfo.GetStatus maps Unknown to Invalid, so every pair it can pass is handled
            // above. This line is therefore reached only with other CodecStatus values.
            return CodecStatus.Unknown;
        }
    }

    /// <summary>
    /// Each child node becomes one CodecInfo after the list is cleared. Children that fail to
    /// parse, such as entries without a name or without any file, are dropped. The result is true
    /// only when at least one configuration was read.
    /// </summary>
    public class CodecInfos : List<CodecInfo>
    {
        //  从一个Xml节点解析。
        public bool FromXmlNode(XmlNode oNode)
        {
            try
            {
                if (null == oNode)
                {
                    return false;
                }

                Clear();
                for (int i = 0; i < oNode.ChildNodes.Count; i++)
                {
                    CodecInfo oCodecInfo = new CodecInfo();
                    if (oCodecInfo.FromXmlNode(oNode.ChildNodes[i]))
                    {
                        Add(oCodecInfo);
                    }
                }
                return (0 < Count);
            }
            catch
            {
            }
            return false;
        }
    }
}
