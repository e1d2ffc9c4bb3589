using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using MELSALIO.Classes.Xml;

namespace MELSALIO.Classes.Localization
{
    /// <summary>
    /// A language, which may be saved in a external file
    /// </summary>
    public class Language : Hashtable
    {
        /// <summary>
        /// Language name
        /// </summary>
        public String Name = "";
        /// <summary>
        /// Path to the language file
        /// </summary>
        public String File = "";
        /// <summary>
        /// Gets text by the full phrase name, may be default value on failure
        /// </summary>
        public String Get(String sName, String sDefValue)
        {
            try
            {
                // A Hashtable indexer returns null for a missing key instead of throwing.
                object oValue = this[sName];
                if (oValue == null) return sDefValue;
                // A non-string value makes the cast throw, and the default is then returned
                // through the catch.
                return (String)oValue;
            }
            catch { }
            return sDefValue;
        }
        /// <summary>
        /// Adds new phrase
        /// </summary>
        public void Add(String sName, String sValue)
        {
            try
            {
                if (sValue == null) sValue = "";
                // Hashtable.Add throws on a duplicate key; the empty catch means the first value
                // read for a name wins.
                base.Add(sName, Xml.Xml.StringFromXml(sValue));
            }
            catch { }
        }
        //-------------------------------------------------------------------------------------------------------
        private void AddNode(XmlNode oNode, String sPrefix)
        {
            // A leaf is an element with no children or with a single text child; its path of
            // element names joined by '-' becomes the key, for example <Forms><Main><Close> gives
            // "Forms-Main-Close". A CDATA section counts as text, and a comment is no phrase.
            if (oNode.NodeType == XmlNodeType.Comment) return;
            if (oNode.ChildNodes.Count < 1 || (oNode.ChildNodes.Count == 1 && (oNode.ChildNodes[0].NodeType == XmlNodeType.Text || oNode.ChildNodes[0].NodeType == XmlNodeType.CDATA)))
            {
                // добавить значение
                Add(sPrefix + oNode.Name, oNode.InnerText);
            }
            else
            {
                // обработать дочерние узлы
                for (int x = 0; x < oNode.ChildNodes.Count; x++) AddNode(oNode.ChildNodes[x], sPrefix + oNode.Name + "-");
            }
        }
        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Removes specified values
        /// </summary>
        public void RemoveValues(String sName)
        {
            try
            {
                // получить все значения
                List<String> arNames = GetNames();
                for (int x = 0; x < arNames.Count; x++)
                {
                    // This is a prefix match, so removing "Forms-Main" also removes
                    // "Forms-Main-Close" and even "Forms-MainX".
                    if (arNames[x].StartsWith(sName, StringComparison.InvariantCultureIgnoreCase)) Remove(arNames[x]);
                }
            }
            catch { }
        }
        /// <summary>
        /// Reads from xml node
        /// </summary>
        public bool FromXmlNode(XmlNode oRootNode)
        {
            try
            {
                for (int x = 0; x < oRootNode.ChildNodes.Count; x++) AddNode(oRootNode.ChildNodes[x], "");
                return true;
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Reads from xml file
        /// </summary>
        public bool FromXmlFile(String sPath)
        {
            try
            {
                XmlDocument oXmlDoc = new XmlDocument();
                oXmlDoc.XmlResolver = null;
                oXmlDoc.Load(sPath);

                XmlNode oNode = oXmlDoc.DocumentElement;
                XmlAttribute oAttr = oNode.Attributes["name"];
                // A file is rejected unless its root element has a non-empty name attribute.
                if (oAttr == null || oAttr.Value == null || oAttr.Value.Length < 1) return false;
                Name = oAttr.Value;    // имя

                // Only the file name is kept, so saving rewrites the file into whatever folder
                // ToFiles is given.
                File = System.IO.Path.GetFileName(sPath);   // файл

                return FromXmlNode(oNode);
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Gets names of all values
        /// </summary>
        public List<String> GetNames()
        {
            List<String> arNames = new List<String>();
            try
            {
                String[] arKeys = new String[this.Count];
                // The keys are copied into an array first, so callers can remove entries while
                // walking the returned list.
                this.Keys.CopyTo(arKeys, 0);
                arNames.AddRange(arKeys);
            }
            catch { }
            return arNames;
        }
    }
}
