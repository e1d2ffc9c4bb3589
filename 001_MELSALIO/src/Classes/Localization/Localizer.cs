using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

namespace MELSALIO.Classes.Localization
{
    /// <summary>
    /// Allows localization
    /// </summary>
    public class Localizer
    {
        private Language m_oCurLanguage = null;
        private String m_sCurLanguage = "";
        private List<Language> m_arLanguages = new List<Language>();
        private List<ILocalizeWindow> m_arWindows = new List<ILocalizeWindow>();
        /// <summary>
        /// The shared instance used everywhere for Get calls and for window localization.
        /// </summary>
        public static Localizer Main = new Localizer();
        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Count of languages
        /// </summary>
        public int LanguagesCount { get { return m_arLanguages.Count; } }
        /// <summary>
        /// Gets names of the languages
        /// </summary>
        public String this[int index] { get { return m_arLanguages[index].Name; } }
        /// <summary>
        /// Current language
        /// </summary>
        public String CurrentLanguage
        {
            get { return m_sCurLanguage; }
            // change the language
            set
            {
                // The selection is reset first, so an unknown or empty name leaves no language
                // selected and Get returns the defaults, which the windows then show.
                m_sCurLanguage = "";
                m_oCurLanguage = null;
                if (value == null || value.Length < 1) { LocalizeWindows(); return; }
                for (int x = 0; x < m_arLanguages.Count; x++)
                {
                    if (String.Compare(value, m_arLanguages[x].Name, true) == 0)
                    {
                        m_sCurLanguage = value;
                        m_oCurLanguage = m_arLanguages[x];
                        break;
                    }
                }
                // обновить все зарегистрированные окна
                LocalizeWindows();
            }
        }
        /// <summary>
        /// List of registered windows
        /// </summary>
        public List<ILocalizeWindow> Windows { get { return m_arWindows; } }
        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Gets localized text by its name, or the default value
        /// </summary>
        public String Get(String sName, String sDefValue)
        {
            // no language selected?
            if (m_oCurLanguage == null) return sDefValue;
            // get value
            return m_oCurLanguage.Get(sName, sDefValue);
        }
        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Clears all the languages
        /// </summary>
        public void Clear()
        {
            m_arLanguages.Clear();
            m_sCurLanguage = "";
            m_oCurLanguage = null;
        }
        /// <summary>
        /// Adds new languages from the specific paths
        /// </summary>
        public void Add(List<String> arPaths)
        {
            for (int x = 0; x < arPaths.Count; x++)
            {
                Language oLang = new Language();
                // Files that fail to load are skipped silently; duplicate names are not checked,
                // and the first match wins in CurrentLanguage.
                if (oLang.FromXmlFile(arPaths[x])) m_arLanguages.Add(oLang);
            }
        }
        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Localizes a window which contains the specified child control
        /// </summary>
        public void Localize(Control oControl)
        {
            if (oControl == null) return;

            // найти самое внешнее окно, реализующее ILocalizeWindow
            Control oWindow = null;
            for (Control oCur = oControl; oCur != null; oCur = oCur.Parent)
            {
                // The loop keeps walking up through the parents, so the outermost implementing
                // ancestor wins over nearer ones.
                if (oCur is ILocalizeWindow) oWindow = oCur;
            }
            if (oWindow != null) ((ILocalizeWindow)oWindow).OnLocalize();
        }
        /// <summary>
        /// Localizes all the registered windows
        /// </summary>
        public void LocalizeWindows()
        {
            for (int x = 0; x < m_arWindows.Count; x++)
            {
                // Windows are never removed from this list automatically; null entries are
                // skipped.
                if (m_arWindows[x] != null) m_arWindows[x].OnLocalize();
            }
        }
        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Loads languages and set the language
        /// </summary>
        public static void LoadLanguages(String sSelectedLanguage)
        {
            try
            {
                // получить файлы локализации
                List<String> arFiles = GetPresetFiles(@"*.Language");
                Localizer.Main.Add(arFiles);
                Localizer.Main.CurrentLanguage = sSelectedLanguage;
            }
            catch { }
        }
        /// <summary>
        /// Gets list of preset files
        /// </summary>
        private static List<String> GetPresetFiles(String sPattern)
        {
            List<String> arFiles = new List<String>();
            try
            {
                String sPath = Application.StartupPath;
                arFiles.AddRange(Directory.GetFiles(sPath, sPattern));
                // Files in the program folder come first, then files in the Presets subfolder.
                if (Directory.Exists(sPath + @"\Presets")) arFiles.AddRange(Directory.GetFiles(sPath + @"\Presets", sPattern));
            }
            catch { }
            return arFiles;
        }
    }
}
