/*
 * Reads and writes settings stored as XML. The Find methods walk a path of child names, matched
 * case-insensitively, to a node, its text, a list of nodes or an attribute. The Get methods look a
 * name up by XPath or as an attribute and parse the text with the invariant culture. The Set
 * methods build element text in the formats the matching Get methods read back. The readers return
 * the default passed in, or null or an empty list for the node finders, when a node is missing,
 * text does not parse or an exception is caught.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;

namespace MELSALIO.Classes
{
    public class Xml
    {

        /// <summary>
        /// Compares attribute names case-insensitively and returns the first match, with a null
        /// value turned into an empty string; no match, or any exception such as from a null node,
        /// gives the default.
        /// </summary>
        public static string FindAttribute( XmlNode oNode, string sAttributeName, string sDefValue )
        {
            try
            {
                for ( int a = 0; a < oNode.Attributes.Count; a++ )
                {
                    if ( String.Compare( oNode.Attributes[a].Name, sAttributeName, true ) == 0 )
                    {
                        String s = oNode.Attributes[a].Value;
                        if ( null == s ) return String.Empty;
                        return s;
                    }
                }
            }
            catch
            {
            }

            return sDefValue;
        }

        /// <summary>
        /// Resolves the path with FindNode and returns the node's InnerText, which joins the text
        /// of all its descendants.
        /// </summary>
        public static string FindValue( XmlNode oNode, string sXmlPath, string sDefValue )
        {
            try
            {
                XmlNode xn = FindNode( oNode, sXmlPath );
                if ( null != xn )
                {
                    String s = xn.InnerText;
                    if ( null == s ) return String.Empty;
                    return s;
                }
            }
            catch
            {
            }
            return sDefValue;
        }

        public static XmlNode FindNode( XmlNode oNode, string sXmlPath )
        {
            try
            {
                // '/' is the separator whenever the path holds one, else '\\'. For example,
                // "Settings/Window" takes the first child named Settings, in any case, and then
                // that node's first child named Window.
                char ch = '\\';
                if ( sXmlPath.IndexOf( '/' ) >= 0 )
                    ch = '/';
                string[] sAr = sXmlPath.Split( ch );
                XmlNode oTmp = oNode;
                for ( int a = 0; a < sAr.Length; a++ )
                {
                    XmlNode oParent = oTmp;
                    // Only the first child with a matching name is followed, so later siblings
                    // with the same name are never reached.
                    for ( int b = 0; b < oTmp.ChildNodes.Count; b++ )
                    {
                        if ( String.Compare( oTmp.ChildNodes[b].Name, sAr[a], true ) == 0 )
                        {
                            oTmp = oTmp.ChildNodes[b];
                            break;
                        }
                    }
                    // A name that no child has means the path does not exist.
                    if ( oParent == oTmp ) return null;
                }
                return oTmp;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Follows the first matching child for each segment but the last, then collects every
        /// direct child that matches the last segment. For example, "List/Item" returns all Item
        /// children of the first List child, and gives an empty list if there is no List child.
        /// </summary>
        public static List<XmlNode> FindNodes( XmlNode oNode, string sXmlPath )
        {
            List<XmlNode> oList = new List<XmlNode>();
            try
            {
                char ch = '\\';
                if ( sXmlPath.IndexOf( '/' ) >= 0 )
                    ch = '/';
                string[] sAr = sXmlPath.Split( ch );
                XmlNode oTmp = oNode;
                // Descend through all but the last, collect matches of the last
                for ( int a = 0; a < sAr.Length; a++ )
                {
                    XmlNode oParent = oTmp;
                    for ( int b = 0; b < oTmp.ChildNodes.Count; b++ )
                    {
                        if ( String.Compare( oTmp.ChildNodes[b].Name, sAr[a], true ) == 0 )
                        {
                            // Without a break on the last segment, every matching sibling is
                            // added.
                            if ( a != sAr.Length - 1 )
                            {
                                oTmp = oTmp.ChildNodes[b];
                                break;
                            }
                            oList.Add( oTmp.ChildNodes[b] );
                        }
                    }
                    // An intermediate name that no child has means the path does not exist.
                    if ( a != sAr.Length - 1 && oParent == oTmp ) return oList;
                }

            }
            catch
            {
            }
            return oList;
        }

        public static string StringToXml( string sText )
        {
            if ( sText == null || sText.Length < 1 ) return sText;
            String sAns = sText;
            // '&' must be escaped first, or the '&' of an inserted "&lt;" would become "&amp;lt;".
            // Example: "a<b&c" becomes "a&lt;b&amp;c".
            sAns = sAns.Replace( "&", "&amp;" );
            sAns = sAns.Replace( "<", "&lt;" );
            sAns = sAns.Replace( ">", "&gt;" );
            return sAns;
        }

        public static string StringFromXml( string sXml )
        {
            if ( sXml == null || sXml.Length < 1 ) return sXml;
            String sAns = sXml;
            sAns = sAns.Replace( "&lt;", "<" );
            sAns = sAns.Replace( "&gt;", ">" );
            // "&amp;" is decoded last, so "&amp;lt;" comes back as the literal text "&lt;" rather
            // than "<".
            sAns = sAns.Replace( "&amp;", "&" );
            return sAns;
        }

        /// <summary>
        /// sName is an XPath expression relative to the node, and an invalid one throws and gives
        /// the default. A child element is tried before an attribute of the same name. An element
        /// yields its InnerXml, so escaped characters stay escaped, while an attribute yields its
        /// unescaped Value.
        /// </summary>
        public static string GetString( XmlNode oNode, string sName, string sDefValue )
        {
            try
            {
                // Getting a node
                XmlNode oNd = oNode.SelectSingleNode( sName );
                // Found on children nodes ?
                if ( null != oNd ) return oNd.InnerXml;
                // Getting a attribute ?
                XmlAttribute oAt = oNode.Attributes[sName];
                if ( null != oAt ) return oAt.Value;
            }
            catch
            {
            }
            return sDefValue;
        }

        public static int GetInt( XmlNode oNode, string sName, int nDefValue )
        {
            // An absent value and an empty element both give "" here, and so the default.
            string sTmp = GetString( oNode, sName, "" );
            if ( sTmp.Length < 1 ) return nDefValue;

            int n = nDefValue;
            // NumberStyles.Number accepts surrounding spaces, a sign and the ',' group separator,
            // so " -1,024 " reads as -1024; text outside the Int32 range gives the default.
            if ( !Int32.TryParse( sTmp, NumberStyles.Number, NumberFormatInfo.InvariantInfo, out n ) ) return nDefValue;
            return n;
        }

        public static double GetDouble( XmlNode oNode, string sName, double dDefValue )
        {
            string sTmp = GetString( oNode, sName, "" );
            if ( sTmp.Length < 1 ) return dDefValue;

            double d = dDefValue;
            // Invariant culture makes '.' the decimal separator on every locale. Exponent forms
            // such as "1E-05", which SetDouble writes for very small or large values, read too.
            if ( !Double.TryParse( sTmp, NumberStyles.Number | NumberStyles.AllowExponent, NumberFormatInfo.InvariantInfo, out d ) ) return dDefValue;
            return d;
        }

        public static bool GetBool( XmlNode oNode, string sName, bool bDefValue )
        {
            // 2 marks "not found". "1" gives true and any other integer but 2 gives false. A
            // missing value, a non-integer such as "true", or a stored 2 gives the default.
            int n = GetInt( oNode, sName, 2 );
            if ( n == 2 ) return bDefValue;
            return 1 == n;
        }

        public static Size GetSize( XmlNode oNode, string sName, Size oDefValue )
        {

            // Getting text
            string sTmp = GetString( oNode, sName, "" );
            if ( sTmp.Length < 1 ) return oDefValue;

            // Splitting 
            string[] sAr = sTmp.Split( '|' );

            // Confirm format
            if ( sAr.Length != 2 ) return oDefValue;

            // Width
            int nW = 0;
            // The text must be "width|height", as SetSize writes it, so "640|480" gives Size(640,
            // 480). "640|480|1" fails the part count above, and "640|x" fails here.
            if ( !Int32.TryParse( sAr[0], NumberStyles.Number, NumberFormatInfo.InvariantInfo, out nW ) ) return oDefValue;

            // Height
            int nH = 0;
            if ( !Int32.TryParse( sAr[1], NumberStyles.Number, NumberFormatInfo.InvariantInfo, out nH ) ) return oDefValue;

            return new Size( nW, nH );
        }

        public static Color GetColor( XmlNode oNode, string sName, Color oDefValue )
        {
            // The default travels as its ARGB integer, so a missing value gives the default's
            // colour. The found or default colour then goes through Paint.Main.FindColor.
            int nColor = GetInt( oNode, sName, oDefValue.ToArgb() );
            return Paint.Main.FindColor( Color.FromArgb( nColor ) );
        }

        public static Font GetFont( XmlNode oNode, string sName, Font oDefValue )
        {
            try
            {
                XmlNode oFont = oNode.SelectSingleNode( sName );
                if ( null == oFont ) return oDefValue;

                // A missing attribute makes the indexer return null, so .Value throws and the
                // catch returns the default; all four attributes written by SetFont are required.
                string sName2 = oFont.Attributes["name"].Value;
                string sSize2 = oFont.Attributes["size"].Value;
                string sStyle2 = oFont.Attributes["style"].Value;
                string sUnit2 = oFont.Attributes["unit"].Value;

                double dSize = 0;
                if ( !Double.TryParse( sSize2, NumberStyles.Number, NumberFormatInfo.InvariantInfo, out dSize ) ) return oDefValue;

                int nStyle = 0;
                if ( !Int32.TryParse( sStyle2, NumberStyles.Number, NumberFormatInfo.InvariantInfo, out nStyle ) ) return oDefValue;

                int nUnit = 0;
                if ( !Int32.TryParse( sUnit2, NumberStyles.Number, NumberFormatInfo.InvariantInfo, out nUnit ) ) return oDefValue;

                // Style and unit are stored as integer enum values. If the Font constructor
                // rejects them, that also ends in the default.
                return new Font( sName2, (float)dSize, (FontStyle)nStyle, (GraphicsUnit)nUnit );
            }
            catch
            {
            }
            return oDefValue;
        }

        public static string SetString( string sName, string sValue )
        {
            // The value is not escaped, so text holding '<' or '&' needs StringToXml first for the
            // result to parse.
            return "<" + sName + ">" + sValue + "</" + sName + ">";
        }

        public static string SetInt( string sName, int nValue )
        {
            return SetString( sName, nValue.ToString( NumberFormatInfo.InvariantInfo ) );
        }

        public static string SetDouble( string sName, double dValue )
        {
            return SetString( sName, dValue.ToString( NumberFormatInfo.InvariantInfo ) );
        }

        public static string SetBool( string sName, bool bValue )
        {
            return SetInt( sName, bValue ? 1 : 0 );
        }

        public static string SetSize( string sName, Size oSize )
        {
            return SetString(
                sName,
                oSize.Width.ToString( NumberFormatInfo.InvariantInfo ) + "|" +
                oSize.Height.ToString( NumberFormatInfo.InvariantInfo ) );
        }

        public static string SetColor( string sName, Color oColor )
        {
            // Stored as the signed ARGB integer, which GetColor reads through GetInt; opaque red,
            // for example, is -65536.
            return SetInt( sName, oColor.ToArgb() );
        }

        public static string SetFont( string sName, Font oFont )
        {
            // Builds a self-closing element with the attributes GetFont requires, for example <F
            // name="Tahoma" size="8.25" style="1" unit="3" /> for bold Tahoma measured in points.
            string sTmp = "";
            sTmp += "<" + sName;
            sTmp += " name=\"" + oFont.Name + "\"";
            sTmp += " size=\"" + oFont.Size.ToString( NumberFormatInfo.InvariantInfo ) + "\"";
            sTmp += " style=\"" + ( (int)oFont.Style ).ToString( NumberFormatInfo.InvariantInfo ) + "\"";
            sTmp += " unit=\"" + ( (int)oFont.Unit ).ToString( NumberFormatInfo.InvariantInfo ) + "\"";
            sTmp += " />";
            return sTmp;
        }

    }
}
