using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace MELSALIO.Classes.Localization
{
    /// <summary>
    /// Editing model for all language files at once: a tree of phrase nodes in which each leaf
    /// holds one value per language, in the same order as the language list.
    /// </summary>
    public class Localization
    {
        /// <summary>
        /// All the languages
        /// </summary>
        private List<Language> m_arLanguages = new List<Language>();
        /// <summary>
        /// Phrases
        /// </summary>
        private LangNodes m_oNodes = new LangNodes();
        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Count of the languages
        /// </summary>
        public int LanguagesCount { get { return m_arLanguages.Count; } }
        /// <summary>
        /// Gets the language by it's index
        /// </summary>
        public String this[int index] { get { return m_arLanguages[index].Name; } }
        /// <summary>
        /// All the phrases
        /// </summary>
        public LangNodes Nodes { get { return m_oNodes; } }
        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Clears the cache
        /// </summary>
        public void Clear()
        {
            m_arLanguages.Clear();
            m_oNodes.Clear();
        }
        /// <summary>
        /// Fills the list of languages from the specified files
        /// </summary>
        public void FromFiles(List<String> arPaths)
        {
            // очистить
            Clear();

            // добавить все языковые файлы
            AddFiles(arPaths);

            // получить общий список всех названий
            List<String> arNames = GetNames();

            // построить дерево узлов
            LoadNodes(arNames);
        }
        /// <summary>
        /// Saves all languages to the specified folder
        /// </summary>
        public bool ToFiles(String sFolder)
        {
            try
            {
                // нет языковых файлов?
                if (m_arLanguages.Count < 1) return true;
                // With no languages loaded, this returns true before the folder is even checked.
                if (sFolder == null || sFolder.Length < 1 || Directory.Exists(sFolder) == false) return false;

                // записать все языковые файлы
                for (int x = 0; x < m_arLanguages.Count; x++)
                {
                    if (m_arLanguages[x].Name.Length < 1) return false;

                    String sText = "";
                    // Argument x is the language index; it selects the matching entry in each
                    // leaf's Values list.
                    for (int y = 0; y < m_oNodes.Count; y++) sText += m_oNodes[y].ToXmlString(x, " ");

                    // The name is escaped for the attribute, so '&', '<' and quotes read back as written.
                    sText = "<language name=\"" + System.Security.SecurityElement.Escape(m_arLanguages[x].Name) + "\">\r\n" + sText + "</language>";

                    // записать языковой файл
                    File.WriteAllText(sFolder + "\\" + m_arLanguages[x].File, sText, System.Text.Encoding.UTF8);
                }
                return true;
            }
            catch { }
            return false;
        }
        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Create new phrase
        /// 0 = Success, 1 = Invalid name, 2 = Exists, 3 = Failed
        /// </summary>
        public int CreateNewValue(String sFullName, bool bValue, out LangNode oLang)
        {
            oLang = null;
            try
            {
                // создать узел
                oLang = CreateNode(sFullName);
                // A null node means the name could not be split or added; this returns 1.
                if (oLang == null) return 1;

                // узел уже содержит значения?
                if (oLang.Nodes.Count > 0 || oLang.Values.Count > 0) return 2;

                // добавить значение
                if (bValue)
                {
                    for (int x = 0; x < m_arLanguages.Count; x++)
                    {
                        // Adds one empty value per language so Values stays index-aligned with the
                        // language list.
                        oLang.Values.Add("");
                        m_arLanguages[x].Add(sFullName, "");
                    }
                }
                return 0;
            }
            catch { }
            return 3;
        }
        /// <summary>
        /// Removes phrase
        /// </summary>
        public bool RemoveValue(String sFullName)
        {
            try
            {
                // проверить основные параметры
                if (sFullName == null || sFullName.Length < 1) return false;

                // удалить из всех языков
                for (int x = 0; x < m_arLanguages.Count; x++) m_arLanguages[x].RemoveValues(sFullName);

                // удалить из узлов
                int nLast = sFullName.LastIndexOf('-');
                // A name without '-' is a top-level node, so it is removed from the root list.
                if (nLast < 0)
                {
                    // удалить дочерние узлы в основном списке
                    int nIndex = m_oNodes.FindByFullName(sFullName);
                    if (nIndex >= 0) m_oNodes.RemoveAt(nIndex);
                }
                else
                {
                    // удалить в родительском списке
                    String sParentName = sFullName.Substring(0, nLast);
                    // When the parent path is not found, the language entries are already removed
                    // but the tree is left as it is.
                    LangNode oNode = FindNode(sParentName);
                    if (oNode != null)
                    {
                        int nIndex = oNode.Nodes.FindByFullName(sFullName);
                        if (nIndex >= 0) oNode.Nodes.RemoveAt(nIndex);
                    }
                }
                return true;
            }
            catch { }
            return false;
        }
        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Adds a new language
        /// 0 = Success, 1 = Invalid name/file, 2 = Exists, 3 = Failed
        /// </summary>
        public int CreateNewLanguage(String sFile, String sName)
        {
            try
            {
                // проверить основные данные
                if (sFile.Length < 1 || sName.Length < 1) return 1;

                // проверить совпадения
                for (int x = 0; x < m_arLanguages.Count; x++)
                {
                    // Duplicates are detected by file name, compared case-insensitively; two
                    // languages may share a display name.
                    if (String.Compare(m_arLanguages[x].File, sFile, true) == 0) return 2;
                }

                // создать новый язык
                Language oLang = new Language();
                oLang.Name = sName;
                oLang.File = sFile;
                List<String> arNames = GetNames();
                if (arNames != null && arNames.Count > 0)
                {
                    // The new language gets an empty entry for every name already known.
                    for (int x = 0; x < arNames.Count; x++) oLang.Add(arNames[x], "");
                }

                // добавить в список
                m_arLanguages.Add(oLang);

                // добавить существующие узлы
                m_oNodes.AddEmptyValueToAllNodes();

                return 0;
            }
            catch { }
            return 3;
        }
        /// <summary>
        /// Removes the specified language
        /// </summary>
        public bool RemoveLanguage(String sFolder, int nLanguageIndex)
        {
            try
            {
                if (nLanguageIndex < 0 || nLanguageIndex >= m_arLanguages.Count) return false;
                // получить файл перед удалением
                String sLangFile = m_arLanguages[nLanguageIndex].File;
                m_arLanguages.RemoveAt(nLanguageIndex);
                // Done in the same step as removing the language, so leaf values stay aligned with
                // the shrunken language list.
                m_oNodes.RemoveValueFromAllNodes(nLanguageIndex);
                if (sFolder != null && sFolder.Length > 0)
                {
                    String sFile = sFolder + "\\" + sLangFile;
                    if (File.Exists(sFile))
                    {
                        // The file is set to normal attributes first, because File.Delete fails on
                        // a read-only file.
                        File.SetAttributes(sFile, FileAttributes.Normal);
                        File.Delete(sFile);
                    }
                }
                return true;
            }
            catch { }
            return false;
        }
        //-------------------------------------------------------------------------------------------------------
        private void AddFiles(List<String> arPaths)
        {
            for (int x = 0; x < arPaths.Count; x++)
            {
                Language oLang = new Language();
                if (oLang.FromXmlFile(arPaths[x]) == true) m_arLanguages.Add(oLang);
            }
        }
        /// <summary>
        /// Получить общий список всех названий
        /// </summary>
        private List<String> GetNames()
        {
            List<String> arNames = new List<String>();
            for (int x = 0; x < m_arLanguages.Count; x++) arNames.AddRange(m_arLanguages[x].GetNames());
            arNames.Sort();
            // The loop walks backwards so RemoveAt does not shift entries not yet compared; for
            // example "A","a","B" becomes "A","B" after a case-insensitive collapse.
            for (int x = arNames.Count - 2; x >= 0; x--)
            {
                if (String.Compare(arNames[x + 1], arNames[x], true) == 0) arNames.RemoveAt(x + 1);
            }
            return arNames;
        }
        /// <summary>
        /// Построить дерево узлов
        /// </summary>
        private void LoadNodes(List<String> arNames)
        {
            // each language's own names, which may spell a name in another letter case
            List<List<String>> arKeys = m_arLanguages.ConvertAll(oLang => oLang.GetNames());
            // добавить все узлы
            for (int x = 0; x < arNames.Count; x++)
            {
                // создать узел
                LangNode oNode = CreateNode(arNames[x]);
                if (oNode != null)
                {
                    // заполнить значения
                    for (int y = 0; y < m_arLanguages.Count; y++)
                    {
                        String sKey = arKeys[y].Find(s => String.Compare(s, arNames[x], true) == 0);
                        oNode.Values.Add(m_arLanguages[y].Get(sKey ?? arNames[x], ""));
                    }
                }
            }
        }
        /// <summary>
        /// Создать узел по полному имени
        /// </summary>
        private LangNode CreateNode(String sFullName)
        {
            try
            {
                // разделить имя на составные части
                String[] arParts = sFullName.Split('-');
                LangNode oLastNode = null;
                // начиная с корня
                LangNodes oCur = m_oNodes;
                String sName = "";
                // обработать все имена
                for (int x = 0; x < arParts.Length; x++)
                {
                    // Each level is created under its cumulative full name, for example "Forms",
                    // then "Forms-Main".
                    if (x > 0) sName += "-";
                    sName += arParts[x];
                    oLastNode = CreateNode(sName, arParts[x], oCur);
                    if (oLastNode == null) return null;
                    oCur = oLastNode.Nodes;
                }
                return oLastNode;
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Создать узел по имени (без рекурсии)
        /// </summary>
        private LangNode CreateNode(String sFullName, String sName, LangNodes oNodes)
        {
            try
            {
                for (int x = 0; x < oNodes.Count; x++)
                {
                    // Names are matched case-insensitively, so "main" reuses an existing "Main"
                    // node.
                    if (String.Compare(sName, oNodes[x].Name, true) == 0) return oNodes[x];
                }
                // добавить новый
                LangNode oNode = new LangNode(sFullName, sName);
                oNodes.Add(oNode);
                return oNode;
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Найти узел по полному имени
        /// </summary>
        private LangNode FindNode(String sFullName)
        {
            try
            {
                // разделить имя на составные части
                String[] arParts = sFullName.Split('-');
                // начиная с корня
                LangNodes oCur = m_oNodes;
                // обработать все имена
                for (int x = 0; x < arParts.Length; x++)
                {
                    // проверить все узлы
                    for (int y = 0; y < oCur.Count; y++)
                    {
                        if (String.Compare(arParts[x], oCur[y].Name, true) == 0)
                        {
                            // The path must match at every level; if some part has no match, the
                            // next part is searched in the same list.
                            if (x == arParts.Length - 1) return oCur[y];		// конечный узел найден?
                            oCur = oCur[y].Nodes;															// перейти к дочернему уровню
                            break;
                        }
                    }
                }
            }
            catch { }
            return null;
        }
        //-------------------------------------------------------------------------------------------------------
        public String GetLanguageFileName(String sFolder, int nLanguageIndex)
        {
            // The index is not checked, so an out-of-range index throws.
            return sFolder + "\\" + m_arLanguages[nLanguageIndex].File;
        }
    }
}
