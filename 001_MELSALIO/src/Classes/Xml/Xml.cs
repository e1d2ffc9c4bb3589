/*
 * Static helpers to read typed settings from XML nodes and to build matching XML text. The readers
 * GetInt, GetLong, GetDouble, GetBool, GetSize and GetColor go through GetString, which looks for
 * a child element first and an attribute second. Each falls back to the caller's default when the
 * value is missing or does not parse. The Set methods write element text in the formats the Get
 * methods parse, using the invariant culture for numbers. FindNode, FindNodes and FindAttribute
 * walk the tree by case-insensitive names rather than XPath.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using System.Drawing;

namespace MELSALIO.Classes.Xml
{
    /*  Xml
     *  Xml节点单元。
     */
    public class Xml
    {
        /// <summary>
        /// 查找节点的属性值。
        /// </summary>
        public static string FindAttribute(XmlNode oNode, string sAttributeName, string sDefValue)
        {
            // Attribute names are compared ignoring case. A null node, or a node whose Attributes
            // is null, throws inside the try and gives the default.
            try
            {
                for (int i = 0; i < oNode.Attributes.Count; i++)
                {
                    if (0 == string.Compare(
                        oNode.Attributes[i].Name,
                        sAttributeName,
                        true))
                    {
                        string strValue = oNode.Attributes[i].Value;
                        if (null == strValue)
                        {
                            return "";
                        }
                        return strValue;
                    }
                }
            }
            catch
            {
            }
            return sDefValue;
        }

        /// <summary>
        /// 在一个节点下根据路径查找子节点的InnerText成员值。
        /// </summary>
        public static string FindValue(XmlNode oNode, string sXmlPath, string sDefValue)
        {
            try
            {
                XmlNode oNodeX = FindNode(oNode, sXmlPath);
                if (null != oNodeX)
                {
                    string strValue = oNodeX.InnerText;
                    if (null == strValue)
                    {
                        return "";
                    }
                    return strValue;
                }
            }
            catch
            {
            }
            return sDefValue;
        }

        /// <summary>
        /// 在一个节点下根据路径查找子节点。
        /// </summary>
        public static XmlNode FindNode(XmlNode oNode, string sXmlPath)
        {
            try
            {
                char[] chSplit = { '\\' };
                // The separator is '\' unless the path contains '/', in which case only '/'
                // splits. For example, "a/b\c" becomes the two names "a" and "b\c".
                if (0 <= sXmlPath.IndexOf('/'))
                {
                    chSplit[0] = '/';
                }
                string[] arrSplit = sXmlPath.Split(chSplit);

                XmlNode nodeX = oNode;
                // At each level, the first child whose name matches ignoring case is taken. An
                // empty segment, as in "a//b", matches no child, so the lookup returns null.
                for (int i = 0; i < arrSplit.Length; i++)
                {
                    XmlNode nodeParent = nodeX;
                    for (int j = 0; j < nodeX.ChildNodes.Count; j++)
                    {
                        if (0 == string.Compare(
                            nodeX.ChildNodes[j].Name,
                            arrSplit[i],
                            true))
                        {
                            nodeX = nodeX.ChildNodes[j];
                            break;
                        }
                    }
                    // A name that no child has means the path does not exist.
                    if (nodeParent == nodeX)
                    {
                        return null;
                    }
                }

                return nodeX;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// 在一个节点下根据路径查找子节点。
        /// </summary>
        public static List<XmlNode> FindNodes(XmlNode oNode, string sXmlPath)
        {
            // Intermediate segments follow the first matching child, as FindNode does, while at
            // the last segment every matching child is collected. A missing intermediate name
            // gives an empty list.
            List<XmlNode> oNodes = new List<XmlNode>();
            try
            {
                char[] chSplit = { '\\' };
                if (0 <= sXmlPath.IndexOf('/'))
                {
                    chSplit[0] = '/';
                }
                string[] arrSplit = sXmlPath.Split(chSplit);

                XmlNode nodeX = oNode;
                for (int i = 0; i < arrSplit.Length; i++)
                {
                    XmlNode nodeParent = nodeX;
                    for (int j = 0; j < nodeX.ChildNodes.Count; j++)
                    {
                        if (0 == string.Compare(
                            nodeX.ChildNodes[j].Name,
                            arrSplit[i],
                            true))
                        {
                            if (i != arrSplit.Length - 1)
                            {
                                nodeX = nodeX.ChildNodes[j];
                                break;
                            }
                            oNodes.Add(nodeX.ChildNodes[j]);
                        }
                    }
                    // An intermediate name that no child has means the path does not exist.
                    if (i != arrSplit.Length - 1 && nodeParent == nodeX)
                    {
                        return oNodes;
                    }
                }
            }
            catch
            {
            }
            return oNodes;
        }

        /// <summary>
        /// 从一个普通文本转换到Xml中可用的文本。
        /// </summary>
        public static string StringToXml(string sText)
        {
            if (null == sText || 1 > sText.Length)
            {
                return sText;
            }
            // Only '&', '<' and '>' are replaced; quotes are left as they are.
            string strText = sText;
            // '&' is escaped first so the ampersands introduced by the later replacements are not
            // escaped again: "a<b" becomes "a&lt;b", not "a&amp;lt;b".
            strText = strText.Replace("&", "&amp;");
            strText = strText.Replace("<", "&lt;");
            strText = strText.Replace(">", "&gt;");
            return strText;
        }

        /// <summary>
        /// 从一个Xml中可用的文本中还原出普通文本。
        /// </summary>
        public static string StringFromXml(string sXml)
        {
            if (null == sXml || 1 > sXml.Length)
            {
                return sXml;
            }
            string strText = sXml;
            // '&amp;' is decoded last so that text which was itself an entity round-trips:
            // StringToXml("&lt;") gives "&amp;lt;", and decoding that gives "&lt;" again rather
            // than "<".
            strText = strText.Replace("&lt;", "<");
            strText = strText.Replace("&gt;", ">");
            strText = strText.Replace("&amp;", "&");
            return strText;
        }

        /// <summary>
        /// 从Xml节点下查找子节点文本内容。
        /// </summary>
        public static string GetString(XmlNode oNode, string sName, string sDefValue)
        {
            try
            {
                // sName is passed to SelectSingleNode, so it is an XPath expression relative to
                // oNode, and a plain name selects a child element. The attribute fallback uses the
                // collection's indexer, which matches the name exactly, unlike FindAttribute.
                XmlNode nodeX = oNode.SelectSingleNode(sName);
                if (null != nodeX)
                {
                    // InnerXml is returned, so escaped characters in the element stay escaped,
                    // e.g. "&amp;" is not turned into "&".
                    return nodeX.InnerXml;
                }
                XmlAttribute attrX = oNode.Attributes[sName];
                if (null != attrX)
                {
                    return attrX.Value;
                }
            }
            catch
            {
            }
            return sDefValue;
        }

        /// <summary>
        /// 从Xml节点下查找子节点整数内容。
        /// </summary>
        public static int GetInt(XmlNode oNode, string sName, int nDefValue)
        {
            // NumberStyles.Number with the invariant culture accepts surrounding spaces, a sign
            // and group separators, so " 1,000 " reads as 1000. Text that does not parse gives
            // nDefValue.
            string strValue = GetString(oNode, sName, "");
            if (1 > strValue.Length)
            {
                return nDefValue;
            }
            int nValue = nDefValue;
            if (false == Int32.TryParse(
                strValue,
                NumberStyles.Number, NumberFormatInfo.InvariantInfo,
                out nValue))
            {
                return nDefValue;
            }
            return nValue;
        }

        /// <summary>
        /// 从Xml节点下查找子节点长整数内容。
        /// </summary>
        public static long GetLong(XmlNode oNode, string sName, long nDefValue)
        {
            string strValue = GetString(oNode, sName, "");
            if (1 > strValue.Length)
            {
                return nDefValue;
            }
            long nValue = nDefValue;
            if (false == Int64.TryParse(
                strValue,
                NumberStyles.Number, NumberFormatInfo.InvariantInfo,
                out nValue))
            {
                return nDefValue;
            }
            return nValue;
        }

        /// <summary>
        /// 从Xml节点下查找子节点双精度数文本内容。
        /// </summary>
        public static double GetDouble(XmlNode oNode, string sName, double dDefValue)
        {
            string strValue = GetString(oNode, sName, "");
            if (1 > strValue.Length)
            {
                return dDefValue;
            }
            double dValue = dDefValue;
            // The exponent is allowed too, which SetDouble writes for very small or large values.
            if (false == Double.TryParse(
                strValue,
                NumberStyles.Number | NumberStyles.AllowExponent, NumberFormatInfo.InvariantInfo,
                out dValue))
            {
                return dDefValue;
            }
            return dValue;
        }

        /// <summary>
        /// 从Xml节点下查找子节点的布尔值。
        /// </summary>
        public static bool GetBool(XmlNode oNode, string sName, bool bDefValue)
        {
            // 2 is the marker for missing or unparseable, so those cases, and a stored 2, give
            // bDefValue. A value of 1 is true, and any other number, such as 0 or 5, is false;
            // SetBool writes only 1 or 0.
            int nValue = GetInt(oNode, sName, 2);
            if (2 == nValue)
            {
                return bDefValue;
            }
            return (1 == nValue);
        }

        public static Size GetSize(XmlNode oNode, string sName, Size oDefValue)
        {
            string strValue = GetString(oNode, sName, "");
            if (1 > strValue.Length)
            {
                return oDefValue;
            }
            // The value must be exactly two integers separated by '|', as SetSize writes them.
            // "640|480" gives 640 by 480, while "640|480|1" or "640" gives the default.
            string[] strSplits = strValue.Split(new char[] { '|' });
            if (2 != strSplits.Length)
            {
                return oDefValue;
            }

            int nX = 0;
            if (false == Int32.TryParse(
                strSplits[0],
                NumberStyles.Number, NumberFormatInfo.InvariantInfo,
                out nX))
            {
                return oDefValue;
            }

            int nY = 0;
            if (false == Int32.TryParse(
                strSplits[1],
                NumberStyles.Number, NumberFormatInfo.InvariantInfo,
                out nY))
            {
                return oDefValue;
            }

            return new Size(nX, nY);
        }

        public static Color GetColor(XmlNode oNode, string sName, Color oDefValue)
        {
            // The colour is stored as one ARGB integer. oDefValue's ARGB is GetInt's default, so a
            // missing or bad value gives a colour with the same ARGB as oDefValue.
            int nValue = GetInt(oNode, sName, oDefValue.ToArgb());

            return Color.FromArgb(nValue);
        }

        public static Font GetFont(XmlNode oNode, string sName, Font oDefValue)
        {
            try
            {
                XmlNode nodeX = oNode.SelectSingleNode(sName);
                if (null == nodeX)
                {
                    return oDefValue;
                }

                // All four attributes are required: a missing one makes the indexer return null,
                // the Value access throws, and the catch returns the default. Style and unit are
                // the integer values of FontStyle and GraphicsUnit, as SetFont writes them.
                string strName = nodeX.Attributes["name"].Value;
                string strSize = nodeX.Attributes["size"].Value;
                string strStyle = nodeX.Attributes["style"].Value;
                string strUnit = nodeX.Attributes["unit"].Value;

                double dSize = 0;
                if (false == Double.TryParse(
                    strSize,
                    NumberStyles.Number, NumberFormatInfo.InvariantInfo,
                    out dSize))
                {
                    return oDefValue;
                }
                int nStyle = 0;
                if (false == Int32.TryParse(
                    strStyle,
                    NumberStyles.Number, NumberFormatInfo.InvariantInfo,
                    out nStyle))
                {
                    return oDefValue;
                }
                int nUnit = 0;
                if (false == Int32.TryParse(
                    strUnit,
                    NumberStyles.Number, NumberFormatInfo.InvariantInfo,
                    out nUnit))
                {
                    return oDefValue;
                }
                return new Font(strName, (float)dSize, (FontStyle)nStyle, (GraphicsUnit)nUnit);
            }
            catch
            {
            }
            return oDefValue;
        }

        /// <summary>
        /// 生成子节点文本内容的Xml。
        /// </summary>
        public static string SetString(string sName, string sValue)
        {
            // The value is inserted unchanged, so text containing '<' or '&' has to be passed
            // through StringToXml first. GetString returns InnerXml, so the escaped form is what
            // it reads back.
            return "<" + sName + ">" + sValue + "</" + sName + ">";
        }

        /// <summary>
        /// 生成子节点整数内容的Xml。
        /// </summary>
        public static string SetInt(string sName, int nValue)
        {
            return SetString(sName, nValue.ToString(NumberFormatInfo.InvariantInfo));
        }

        /// <summary>
        /// 生成子节点长整数内容的Xml。
        /// </summary>
        public static string SetLong(string sName, long nValue)
        {
            return SetString(sName, nValue.ToString(NumberFormatInfo.InvariantInfo));
        }

        /// <summary>
        /// 生成子节点双精度数文本内容的Xml。
        /// </summary>
        public static string SetDouble(string sName, double dValue)
        {
            // The invariant culture keeps the decimal separator as '.', which matches the
            // invariant parsing in GetDouble.
            return SetString(sName, dValue.ToString(NumberFormatInfo.InvariantInfo));
        }

        /// <summary>
        /// 生成子节点布尔值的Xml。
        /// </summary>
        public static string SetBool(string sName, bool bValue)
        {
            return SetInt(sName, bValue ? 1 : 0);
        }

        public static string SetSize(string sName, Size oSize)
        {
            return SetString(
                sName,
                oSize.Width.ToString(NumberFormatInfo.InvariantInfo)
                + "|"
                + oSize.Height.ToString(NumberFormatInfo.InvariantInfo));
        }

        public static string SetColor(string sName, Color oColor)
        {
            // Stored as the signed ARGB integer; opaque white, for example, is -1, which GetColor
            // turns back into the same ARGB value.
            return SetInt(sName, oColor.ToArgb());
        }

        public static string SetFont(string sName, Font oFont)
        {
            // Builds a self-closing element whose four attributes are exactly the ones GetFont
            // reads. The size is written with the invariant culture.
            string strFont = "";
            strFont += "<" + sName;
            strFont += " name=\"" + oFont.Name + "\"";
            strFont += " size=\"" + oFont.Size.ToString(NumberFormatInfo.InvariantInfo) + "\"";
            strFont += " style=\"" + ((int)oFont.Style).ToString(NumberFormatInfo.InvariantInfo) + "\"";
            strFont += " unit=\"" + ((int)oFont.Unit).ToString(NumberFormatInfo.InvariantInfo) + "\"";
            strFont += " />";
            return strFont;
        }
    }
}
