/*
 * Stores settings as key/value pairs in one XML element. A value is read from a child element or
 * an attribute whose name matches without regard to case, and it is written back as a child
 * element. An instance is bound to a document and a current node by FromXmlString, FromXmlFile or
 * FromXmlNode. When loading fails, CreateNew puts in an empty Options root so the object can still
 * be used. Nested sections are further Options instances that share the same XmlDocument, so their
 * changes show up in the parent and are saved when ToXmlFile writes the parent's node.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Globalization;

#endregion

namespace MELSALIO.Classes
{
	public class Options
	{
		#region Properties

		public bool IsValid
		{
			// Most operations return early when this is false, so an unbound instance quietly does
			// nothing and returns defaults or null.
			get { return (m_oDocument != null && m_oNode != null); }
		}

		public XmlDocument XmlDocument
		{
			get { return m_oDocument; }
		}

		public XmlNode XmlNode
		{
			get { return m_oNode; }
		}

		public bool AllowSave
		{
			get { return m_bAllowSave; }
			set { m_bAllowSave = value; }
		}

		#endregion


		#region Protected Attributes

		protected XmlDocument m_oDocument;
		protected XmlNode m_oNode;
		/// <summary>
		/// When false, ToXmlFile reports success without touching the file.
		/// </summary>
		protected bool m_bAllowSave = true;

		#endregion


		#region Public Functions

		public bool FromXmlString(string strXml)
		{
			try
			{
				m_oDocument = new XmlDocument();
				// With no resolver, external DTDs and entities named in the XML are not fetched
				// while loading.
				m_oDocument.XmlResolver = null;
				m_oDocument.LoadXml(strXml);

				// The root element, past any XML declaration or comment before it.
				XmlNode oNode = m_oDocument.DocumentElement;

				if (FromXmlNode(m_oDocument, oNode))
					return true;

			}
			catch
			{
			}

			// Reached on a parse error or a missing root. The caller gets false, but the instance
			// is rebuilt around an empty root and stays valid.
			CreateNew();
			return false;
		}

		public bool FromXmlFile(string strFilePath)
		{
			try
			{
				m_oDocument = new XmlDocument();
				m_oDocument.XmlResolver = null;
				m_oDocument.Load(strFilePath);

				XmlNode oNode = m_oDocument.DocumentElement;

				if (FromXmlNode(m_oDocument, oNode))
					return true;

			}
			catch
			{
			}

			CreateNew();
			return false;
		}

		/// <summary>
		/// The node is kept by reference, not copied. It must belong to oDocument, because later
		/// CreateElement/AppendChild calls use that document and XmlNode.AppendChild rejects nodes
		/// from another document.
		/// </summary>
		public bool FromXmlNode(XmlDocument oDocument, XmlNode oNode)
		{
			m_oDocument = oDocument;
			m_oNode = oNode;

			if (IsValid == false)
				return false;

			OnAfterLoad();

			return true;
		}

		public bool ToXmlFile(string strFilePath)
		{
			if (IsValid == false)
				return false;

			if (AllowSave == false)
				return true;

			try
			{
				// The writer is closed when a hook or the write throws as well.
				using (XmlTextWriter oWriter = new XmlTextWriter(strFilePath, Encoding.UTF8))
				{
					oWriter.Formatting = Formatting.Indented;

					// The writer has already created or truncated the file at this point. If the
					// hook throws, the catch returns false and the file may be left empty.
					OnBeforeSave();

					// Only the current element's subtree is written, not the whole document. For a
					// section from GetOptions this writes just that section.
					m_oNode.WriteTo(oWriter);
					oWriter.Close();
				}

				return true;
			}
			catch
			{
			}

			return false;
		}

		#endregion


		#region Lookup Functions

		/// <summary>
		/// Linear scan comparing lowercased names, and the first match wins. For example, key
		/// "Width" finds &lt;width&gt; or &lt;WIDTH&gt;. Text and comment nodes are compared too,
		/// under names such as "#text". A null key throws.
		/// </summary>
		public XmlNode GetNode(string strKey)
		{
			if (IsValid == false)
				return null;

			string strSearchKey = strKey.ToLower();

			for (int i = 0; i < m_oNode.ChildNodes.Count; i++)
			{
				if (m_oNode.ChildNodes[i].Name.ToLower() == strSearchKey)
					return m_oNode.ChildNodes[i];
			}

			return null;
		}

		public XmlAttribute GetAttribute(string strKey)
		{
			if (IsValid == false)
				return null;

			string strSearchKey = strKey.ToLower();

			for (int i = 0; i < m_oNode.Attributes.Count; i++)
			{
				if (m_oNode.Attributes[i].Name.ToLower() == strSearchKey)
					return m_oNode.Attributes[i];
			}

			return null;
		}

		#endregion


		#region Construction/Destruction

		protected virtual void CreateNew()
		{
			try
			{
				m_oDocument = new XmlDocument();
				m_oDocument.LoadXml("<Options></Options>");

				// The literal has no declaration, so FirstChild is the <Options> root element.
				m_oNode = m_oDocument.FirstChild;
			}
			catch
			{
			}
		}			

		#endregion


		#region XMLText Caveat

		protected string StringToXml(string strText)
		{
			// In der XML steht der '<' Char für das Node-Ende,
			//  daher Strings Konvertieren ...

			if (strText == null || strText.Length < 1)
				return strText;

			string strXml = strText;

			// Only '<' and '>' are replaced; InnerText and attribute Value escape again when
			// written, so a stored "<" ends up as "&amp;lt;" in the saved file.
			strXml = strXml.Replace("<", "&lt;");
			strXml = strXml.Replace(">", "&gt;");

			return strXml;
		}

		protected string XmlToString(string strXml)
		{
			if (strXml == null || strXml.Length < 1)
				return strXml;

			string strText = strXml;

			// "&amp;" is decoded first, so "&amp;lt;" becomes "&lt;" and then "<", undoing both
			// escape layers that StringToXml and InnerText add.
			strText = strText.Replace("&amp;", "&");
			strText = strText.Replace("&lt;", "<");
			strText = strText.Replace("&gt;", ">");

			return strText;
		}

		#endregion

		/// <summary>
		/// Called by FromXmlNode after a successful bind, so it also runs for each section created
		/// by GetOptions and AddOptions.
		/// </summary>
		protected virtual void OnAfterLoad()
		{
		}

		protected virtual void OnBeforeSave()
		{
		}

		/// <summary>
		/// The index counts every child node, including text and comment nodes. An out-of-range
		/// index is ignored.
		/// </summary>
		public void RemoveValue(int nIndex)
		{
			if (IsValid == false)
				return;

			if (nIndex < 0 || nIndex >= m_oNode.ChildNodes.Count)
				return;

			XmlNode oNode = m_oNode.ChildNodes[nIndex];

			m_oNode.RemoveChild(oNode);
		}

		/// <summary>
		/// An element is preferred over an attribute of the same name. Only the first match is
		/// removed.
		/// </summary>
		public void RemoveValue(string strKey)
		{
			if (IsValid == false)
				return;

			string strSearchKey = strKey.ToLower();

			for (int i = 0; i < m_oNode.ChildNodes.Count; i++)
			{
				if (m_oNode.ChildNodes[i].Name.ToLower() == strSearchKey)
				{
					XmlNode oNode = m_oNode.ChildNodes[i];

					m_oNode.RemoveChild(oNode);
					return;
				}
			}

			for (int i = 0; i < m_oNode.Attributes.Count; i++)
			{
				if (m_oNode.Attributes[i].Name.ToLower() == strSearchKey)
				{
					m_oNode.Attributes.RemoveAt(i);
					return;
				}
			}
		}

		public void RemoveAllValues()
		{
			if (IsValid == false)
				return;

			// On an element this clears attributes as well as children.
			m_oNode.RemoveAll();
		}

		/// <summary>
		/// An element wins over an attribute with the same name. InnerXml is used, so for a stored
		/// "a&lt;b" the text "a&amp;amp;lt;b" is unescaped back to "a&lt;b".
		/// </summary>
		public string GetValue(string strKey, string strDefaultValue)
		{
			XmlNode oNode = GetNode(strKey);
			if (oNode != null)
				return XmlToString(oNode.InnerXml);

			XmlAttribute oAttr = GetAttribute(strKey);
			if (oAttr != null)
				return XmlToString(oAttr.Value);

			return strDefaultValue;
		}

		/// <summary>
		/// Appends even if an element with this name already exists. The duplicates are then hidden
		/// from GetValue and SetValue, which only see the first.
		/// </summary>
		public void AddValue(string strKey, string strValue)
		{
			if (IsValid == false)
				return;

			XmlNode oNode = m_oDocument.CreateElement(strKey);
			if (oNode == null) return;

			oNode.InnerText = StringToXml(strValue);

			m_oNode.AppendChild(oNode);
		}

		/// <summary>
		/// Updates the first matching element, otherwise a matching attribute, and otherwise
		/// appends a new element. A missing key never becomes an attribute.
		/// </summary>
		public void SetValue(string strKey, string strValue)
		{
			if (IsValid == false)
				return;

			XmlNode oNode = GetNode(strKey);
			if (oNode != null)
			{
				oNode.InnerText = StringToXml(strValue);
				return;
			}

			XmlAttribute oAttr = GetAttribute(strKey);
			if (oAttr != null)
			{
				oAttr.Value = StringToXml(strValue);
				return;
			}

			XmlNode oAddNode = m_oDocument.CreateElement(strKey);
			if (oAddNode == null) return;

			oAddNode.InnerText = StringToXml(strValue);

			m_oNode.AppendChild(oAddNode);
		}

		public void SetValues(Options oOptions)
		{
			if (IsValid == false || oOptions.IsValid == false)
				return;

			// Removing the same-named child or attribute first means the appended subtree replaces
			// it instead of sitting beside it.
			RemoveValue(oOptions.m_oNode.Name);

			m_oNode.AppendChild(oOptions.m_oNode);
		}

		/// <summary>
		/// A missing section is created and appended. The returned instance wraps a live node of
		/// this document, so edits through it are saved with the parent.
		/// </summary>
		public Options GetOptions(string strKey)
		{
			if (IsValid == false)
				return null;

			XmlNode oFoundNode = GetNode(strKey);

			if (oFoundNode == null)
			{
				XmlNode oCreateNode = m_oDocument.CreateElement(strKey);
				if (oCreateNode == null) return null;

				m_oNode.AppendChild(oCreateNode);
				oFoundNode = oCreateNode;
			}

			if (oFoundNode == null)
				return null;

			Options oOptions = new Options();
			if (oOptions == null) return null;

			oOptions.FromXmlNode(m_oDocument, oFoundNode);

			return oOptions;
		}

		/// <summary>
		/// Always appends a new section, even if one with this name exists. This allows repeated
		/// sections.
		/// </summary>
		public Options AddOptions(string strKey)
		{
			if (IsValid == false)
				return null;

			XmlNode oAddNode = m_oDocument.CreateElement(strKey);

			if (oAddNode == null)
				return null;

			m_oNode.AppendChild(oAddNode);

			Options oOptions = new Options();
			if (oOptions == null) return null;

			oOptions.FromXmlNode(m_oDocument, oAddNode);

			return oOptions;
		}

		public bool GetValueBool(string strKey, bool bDefaultValue)
		{
			string strDefault = bDefaultValue ? "1" : "0";
			string strValue = GetValue(strKey, strDefault);

			// Only the exact text "1" is true, so "true" or "yes" read as false. With a missing
			// key and bDefaultValue true, the default "1" comes back and gives true.
			return (strValue == "1");
		}

		public void SetValueBool(string strKey, bool bValue)
		{
			string strValue = bValue ? "1" : "0";
			SetValue(strKey, strValue);
		}

		public int GetValueInt(string strKey, int nDefaultValue)
		{
			string strDefault = nDefaultValue.ToString(NumberFormatInfo.InvariantInfo);
			string strValue = GetValue(strKey, strDefault);

			int nValue;
			// NumberStyles.Number accepts sign, thousands separators and a decimal point. "1,234"
			// parses as 1234, while text that does not parse falls back to nDefaultValue.
			if (!Int32.TryParse(strValue, NumberStyles.Number, NumberFormatInfo.InvariantInfo, out nValue))
				nValue = nDefaultValue;

			return nValue;
		}

		public void SetValueInt(string strKey, int nValue)
		{
			string strValue = nValue.ToString(NumberFormatInfo.InvariantInfo);
			SetValue(strKey, strValue);
		}

		public long GetValueLong(string strKey, long nDefaultValue)
		{
			string strDefault = nDefaultValue.ToString(NumberFormatInfo.InvariantInfo);
			string strValue = GetValue(strKey, strDefault);

			long nValue;
			// Same parsing rules as GetValueInt, over the Int64 range.
			if (!Int64.TryParse(strValue, NumberStyles.Number, NumberFormatInfo.InvariantInfo, out nValue))
				nValue = nDefaultValue;

			return nValue;
		}

		public void SetValueLong(string strKey, long nValue)
		{
			string strValue = nValue.ToString(NumberFormatInfo.InvariantInfo);
			SetValue(strKey, strValue);
		}

		public double GetValueDouble(string strKey, double dDefaultValue)
		{
			string strDefault = dDefaultValue.ToString(NumberFormatInfo.InvariantInfo);
			string strValue = GetValue(strKey, strDefault);

			double dValue;
			// The exponent is allowed as well, since SetValueDouble writes very small or large values
			// such as "1E+20" with one.
			if (!Double.TryParse(strValue, NumberStyles.Number | NumberStyles.AllowExponent, NumberFormatInfo.InvariantInfo, out dValue))
				dValue = dDefaultValue;

			return dValue;
		}

		public void SetValueDouble(string strKey, double dValue)
		{
			string strValue = dValue.ToString(NumberFormatInfo.InvariantInfo);
			SetValue(strKey, strValue);
		}


		/// <summary>
		/// Every child node adds its InnerText, whatever its name, in document order. If the
		/// instance is unbound, XmlNode is null, the exception is swallowed and an empty list
		/// results.
		/// </summary>
		public List<string> GetValueStrings()
		{
			List<string> arrResult = new List<string>();

			try
			{
				for (int i = 0; i < XmlNode.ChildNodes.Count; i++)
				{
					string strDataset = XmlNode.ChildNodes[i].InnerText;

					if (strDataset != null)
						arrResult.Add(strDataset);
				}
			}
			catch
			{
			}

			return arrResult;
		}

		public void SetValueStrings(string strKey, List<string> arrValues)
		{
			try
			{
				// This also removes attributes. If arrValues is null, the exception comes after
				// the clearing, so the node is left empty.
				RemoveAllValues();

				for (int i = 0; i < arrValues.Count; i++)
					AddValue(strKey, arrValues[i]);
			}
			catch
			{
			}
		}


		/// <summary>
		/// Unlike GetAttribute, the indexer matches the name exactly, with case. It returns the
		/// default for a null node, a node without attributes, or a missing attribute.
		/// </summary>
		public static string XmlGetAttribute(XmlNode oNode, string strName, string strDefautValue)
		{
			try
			{
				if (oNode == null || oNode.Attributes == null || oNode.Attributes.Count < 1)
					return strDefautValue;

				XmlAttribute oAttribute = oNode.Attributes[strName];

				if (oAttribute == null || oAttribute.Value == null)
					return strDefautValue;

				return oAttribute.Value;
			}
			catch
			{
			}

			return strDefautValue;
		}
	}
}
