using System;
using System.Collections.Generic;
using MELSALIO.Classes.Xml;

namespace MELSALIO.Classes.Localization
{
    /// <summary>
    /// A leaf holds Values (one per language, in language order); a branch holds child Nodes.
    /// </summary>
    public class LangNode
    {
        /// <summary>
        /// Node name
        /// </summary>
        public String Name = "";
        /// <summary>
        /// Node full name
        /// </summary>
        public String FullName = "";
        /// <summary>
        /// Array of values (one per language)
        /// </summary>
        public List<String> Values = new List<String>();
        /// <summary>
        /// List of the children nodes
        /// </summary>
        public LangNodes Nodes = new LangNodes();
        //-------------------------------------------------------------------------------------------------------
        public LangNode(String sFullName, String sName)
        {
            FullName = sFullName;
            Name = sName;
        }
        /// <summary>
        /// Clears all the values and children
        /// </summary>
        public void Clear()
        {
            FullName = "";
            Name = "";
            Values.Clear();
            Nodes.Clear();
        }
        /// <summary>
        /// Recursively returns values as text in the Xml-format
        /// </summary>
        public String ToXmlString(int nIndex, String sPrefix)
        {
            // Values wins over Nodes; nIndex must be less than Values.Count or the indexer throws.
            if (Values.Count > 0)
            {
                // обычная строка
                return sPrefix + Xml.Xml.SetString(Name, Xml.Xml.StringToXml(Values[nIndex])) + "\r\n";
            }
            else if (Nodes.Count > 0)
            {
                // получить текст дочерних нодов
                String sText = "";
                // Each nesting level adds one space of indentation.
                for (int x = 0; x < Nodes.Count; x++) sText += Nodes[x].ToXmlString(nIndex, sPrefix + " ");
                // добавить текст нода
                return sPrefix + "<" + Name + ">\r\n" + sText + sPrefix + "</" + Name + ">\r\n";
            }
            // пустой узел
            return sPrefix + Xml.Xml.SetString(Name, "") + "\r\n";
        }
    }
}
