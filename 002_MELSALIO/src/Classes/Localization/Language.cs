using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace MELSALIO.Classes.Localization
{
    /// <summary>
    /// Localization language
    /// </summary>
    public class Language : Hashtable
    {
        /// <summary>
        /// Language name
        /// </summary>
        public string Name = "";
        /// <summary>
        /// Source file of the loaded language
        /// </summary>
        public string File = "";


        /// <summary>
        /// Getting string from language
        /// </summary>
        /// <param name="sName">Line name</param>
        /// <param name="sDefValue">Default value when string not found or exception</param>
        /// <returns>The desired value</returns>
        public string Get(string sName, string sDefValue)
        {
            try
            {
                // Hashtable indexer returns null for an absent key instead of throwing; a
                // non-string value fails the cast and also falls back to the default.
                object oV = this[sName];
                if (null == oV) return sDefValue;
                return (string)oV;
            }
            catch { }
            return sDefValue;
        }


        /// <summary>
        /// Add value with xml decoding
        /// </summary>
        /// <param name="sName">key name</param>
        /// <param name="sValue">default value</param>
        public void Add(string sName, string sValue)
        {
            try
            {
                if (null == sValue) sValue = "";
                // Hashtable.Add throws on a duplicate key and the exception is swallowed, so the
                // first value loaded for a key is kept and later ones are dropped.
                base.Add(sName, Xml.StringFromXml(sValue));
            }
            catch { }
        }


        /// <summary>
        /// Add XmlNode values to Language hash
        /// </summary>
        /// <param name="oNode">XmlNode</param>
        /// <param name="sPrefix">prefix for store value</param>
        private void AddNode(XmlNode oNode, string sPrefix)
        {
            // A comment is no phrase.
            if (oNode.NodeType == XmlNodeType.Comment) return;
            if (oNode.ChildNodes.Count < 1 || 
                (oNode.ChildNodes.Count == 1 && (oNode.ChildNodes[0].NodeType == XmlNodeType.Text || oNode.ChildNodes[0].NodeType == XmlNodeType.CDATA)))
            {
                // A leaf is an element with no children or only text, a CDATA section included; its
                // key joins ancestor names with hyphens, e.g. menu > file > open gives "menu-file-open".
                Add(sPrefix + oNode.Name, oNode.InnerText);
            }
            else
            {
                // Nested elements recurse with the parent name added to the prefix; attributes and
                // element order do not affect keys.
                for (int nI = 0; nI < oNode.ChildNodes.Count; nI++)
                    AddNode(oNode.ChildNodes[nI], sPrefix + oNode.Name + "-");
            }
        }


        /// <summary>
        /// Delete values which starting with specified string
        /// </summary>
        /// <param name="sName">Prefix name</param>
        public void RemoveValues(string sName)
        {
            try
            {
                // Iterates over a copy of the keys because removing from the table while
                // enumerating Keys would invalidate the enumerator.
                List<string> ar = GetNames();
                for (int nI = 0; nI < ar.Count; nI++)
                {
                    // Prefix match ignores case, so "Menu" also removes "menu-file-open".
                    if (ar[nI].StartsWith(sName, System.StringComparison.InvariantCultureIgnoreCase))
                        Remove(ar[nI]);
                }
            }
            catch { }
        }


        /// <summary>
        /// Add XmlNode values to Language hash
        /// </summary>
        /// <param name="oNode">XmlNode</param>
        /// <returns>Result code</returns>
        public bool FromXmlNode(XmlNode oNode)
        {
            try
            {
                for (int nI = 0; nI < oNode.ChildNodes.Count; nI++)
                    AddNode(oNode.ChildNodes[nI], "");
                return true;
            }
            catch { }
            return false;
        }


        /// <summary>
        /// Add xml file values to Language hash
        /// </summary>
        /// <param name="sPath">File path</param>
        /// <returns>Result code</returns>
        public bool FromXmlFile(string sPath)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(sPath);
                // The first child must be the root element carrying a non-empty name attribute; a
                // file starting with an XML declaration or comment has no such attribute there and
                // is rejected.
                XmlNode oNode = doc.FirstChild;
                XmlAttribute oAttr = oNode.Attributes["name"];
                if ((oAttr == null) ||
                    (oAttr.Value == null) ||
                    (oAttr.Value.Length == 0)) return false;

                Name = oAttr.Value;
                File = Path.GetFileName(sPath);

                // Name and File are already set even if loading the entries later fails.
                return FromXmlNode(doc.FirstChild);
            }
            catch { }
            return false;
        }


        /// <summary>
        /// Get all available names
        /// </summary>
        /// <returns>List with all names</returns>
        public List<string> GetNames()
        {
            List<string> ar = new List<string>();
            try
            {
                int nCount = Count;
                string[] arNames = new string[nCount];
                // Keys are copied into an array sized from Count, so the list is a snapshot
                // unaffected by later changes to the table.
                Keys.CopyTo(arNames, 0);
                ar.AddRange(arNames);
            }
            catch { }
            return ar;
        }
    }
}
