/*
 * Lists the codecs described in an embedded XML resource, shows those whose files are found in the
 * startup folder with their install status, and installs or uninstalls the checked ones. The
 * constructor needs this order: the codec list is built first, CodecsDetect then scans the folder
 * and fills the list view, and only after that are handlers wired and texts localized. Each list
 * item keeps its CodecInfo in Tag, which the install, uninstall and refresh code read back. All
 * visible text comes from Localizer.Main, which returns the English default when no language is
 * selected.
 */
using System;
using System.Windows.Forms;
using MELSALIO.Classes.MediaCodecs;
using MELSALIO.Classes.Localization;

namespace MELSALIO.CodecInstaller
{
    public partial class FormCodecs : Form, ILocalizeWindow
    {
        //-------------------------------------------------------------------------------------------------------
        private String m_sPathCodecs = Application.StartupPath;
        /// <summary>
        /// Files found in m_sPathCodecs; each codec checks its own files against this set in
        /// CodecsDetect.
        /// </summary>
        private FileDescs m_oInfoFiles = new FileDescs();
        /// <summary>
        /// Codec descriptions parsed from the embedded resource; empty if parsing fails.
        /// </summary>
        private CodecInfos m_oInfoCodecs = new CodecInfos();
        //-------------------------------------------------------------------------------------------------------
        public FormCodecs()
        {
            InitializeComponent();

            // Must run before CodecsDetect, which walks m_oInfoCodecs to build the rows.
            CodecsCreateList();                             // Создание списка кодеков

            CodecsDetect();

            buttonInstall.Click += new EventHandler(buttonInstall_Click);
            buttonUninstall.Click += new EventHandler(buttonUninstall_Click);
            buttonClose.Click += new EventHandler(buttonClose_Click);

            listViewCodecs.KeyDown += new KeyEventHandler(listViewCodecs_KeyDown);

            // Columns already exist at this point because CodecsDetect created them; OnLocalize
            // indexes them directly.
            OnLocalize();
        }
        public void OnLocalize()                            // Локализация текста
        {
            // Layout is suspended while several texts change; an exception, such as a missing
            // column, is swallowed so that ResumeLayout still runs.
            SuspendLayout();
            try
            {
                Text = Localizer.Main.Get("Forms-Main-Title", "Codecs");
                buttonInstall.Text = Localizer.Main.Get("Forms-Main-Install", "Install");
                buttonUninstall.Text = Localizer.Main.Get("Forms-Main-Uninstall", "Uninstall");
                buttonClose.Text = Localizer.Main.Get("Forms-Main-Close", "Close");
                listViewCodecs.Columns[0].Text = Localizer.Main.Get("Forms-Main-List-Codecs", "Available codecs");
                listViewCodecs.Columns[1].Text = Localizer.Main.Get("Forms-Main-List-Status", "Status");
            }
            catch { }
            ResumeLayout();
        }
        //-------------------------------------------------------------------------------------------------------
        void listViewCodecs_KeyDown(object sender, KeyEventArgs e)
        {
            // SuppressKeyPress keeps the Escape key from reaching the list view after the form
            // starts closing.
            if (e.KeyCode == Keys.Escape) { e.Handled = true; e.SuppressKeyPress = true; Close(); return; }
        }
        void buttonInstall_Click(object sender, EventArgs e)
        {
            bool bChanges = false;
            for (int x = 0; x < listViewCodecs.Items.Count; x++)
            {
                if (listViewCodecs.Items[x].Checked == false) continue;
                // Errors are caught per item, so one failing codec does not stop the loop over the
                // remaining checked items.
                try
                {
                    CodecInfo oInfo = (CodecInfo)listViewCodecs.Items[x].Tag;
                    CodecStatus eStatus = oInfo.GetStatus();
                    // A codec reported as InstalledUs or InstalledSomeone is skipped here, so Install
                    // is attempted only for the other statuses.
                    if (eStatus == CodecStatus.InstalledSomeone || eStatus == CodecStatus.InstalledUs) continue;
                    // On failure the user sees the message with #CODEC# replaced by the codec
                    // name, and the loop goes on to the next item without setting bChanges.
                    if (oInfo.Install() == false)
                    {
                        String sCaption = Localizer.Main.Get("Messages-Titles-Error", "Error");
                        String sText = Localizer.Main.Get("Messages-Content-FailedInstall", "Failed to install codec: #CODEC#");
                        sText = sText.Replace("#CODEC#", oInfo.Name);
                        MessageBox.Show(sText, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        continue;
                    }
                    bChanges = true;
                }
                catch { }
            }
            // Statuses are refreshed only when at least one install succeeded.
            if (bChanges) CodecsUpdate();
        }
        void buttonUninstall_Click(object sender, EventArgs e)
        {
            bool bChanges = false;
            for (int x = 0; x < listViewCodecs.Items.Count; x++)
            {
                if (listViewCodecs.Items[x].Checked == false) continue;
                try
                {
                    CodecInfo oInfo = (CodecInfo)listViewCodecs.Items[x].Tag;
                    // Only codecs reported as InstalledUs are uninstalled; InstalledSomeone and
                    // the not-installed statuses are skipped.
                    if (oInfo.GetStatus() != CodecStatus.InstalledUs) continue;
                    if (oInfo.Uninstall() == false)
                    {
                        String sCaption = Localizer.Main.Get("Messages-Titles-Error", "Error");
                        String sText = Localizer.Main.Get("Messages-Content-FailedUninstall", "Failed to uninstall codec: #CODEC#");
                        sText = sText.Replace("#CODEC#", oInfo.Name);
                        MessageBox.Show(sText, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        continue;
                    }
                    bChanges = true;
                }
                catch { }
            }
            // As with install, the list is refreshed only after at least one successful uninstall.
            if (bChanges) CodecsUpdate();
        }
        void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        //-------------------------------------------------------------------------------------------------------
        private void CodecsCreateList()                                         // Создание списка кодеков
        {
            m_oInfoCodecs.Clear();
            try
            {
                System.Xml.XmlDocument oXmlDoc = new System.Xml.XmlDocument();
                oXmlDoc.XmlResolver = null;
                // XmlResolver is null, so external references in the resource are not fetched
                // while loading.
                oXmlDoc.LoadXml(Properties.Resources.Codecs);
                // A failed parse clears the list, so a partly read resource never reaches
                // CodecsDetect.
                if (m_oInfoCodecs.FromXmlNode(oXmlDoc.FirstChild) == false)
                {
                    m_oInfoCodecs.Clear();
                }
            }
            catch { }
        }
        private void CodecsDetect()                                             // Обнаружение установленных кодеков
        {
            // найти файлы всех кодеков
            m_oInfoFiles.FromFolder(m_sPathCodecs);

            // обновить список
            listViewCodecs.BeginUpdate();
            // Groups, columns and items are all rebuilt, so calling this again leaves no stale
            // rows.
            listViewCodecs.Groups.Clear();
            listViewCodecs.Columns.Clear();
            listViewCodecs.Columns.Add(Localizer.Main.Get("Forms-Main-List-Codecs", "Available codecs"), 250);
            listViewCodecs.Columns.Add(Localizer.Main.Get("Forms-Main-List-Status", "Status"), 100);
            listViewCodecs.Items.Clear();
            for (int x = 0; x < m_oInfoCodecs.Count; x++)
            {
                // A codec is listed only when FindAllFiles reports that all of its files are in
                // the scanned folder.
                if (m_oInfoCodecs[x].FindAllFiles(m_oInfoFiles) == false) continue;
                ListViewItem oItem = new ListViewItem(m_oInfoCodecs[x].Name);
                CodecStatus eStatus = m_oInfoCodecs[x].GetStatus();
                String sStatus = GetCodecStatusString(eStatus);
                // A status with no display text is dropped from the list, so only the four
                // statuses mapped in GetCodecStatusString produce rows.
                if (sStatus.Length < 1) continue;
                oItem.SubItems.Add(sStatus);
                oItem.Tag = m_oInfoCodecs[x];
                oItem.ImageIndex = GetCodecGroupImage(m_oInfoCodecs[x].Group);
                // Every listed codec starts checked, so Install or Uninstall acts on all rows
                // unless the user unchecks some.
                oItem.Checked = true;
                listViewCodecs.Items.Add(oItem);
                // Only the first added row is selected and focused.
                if (listViewCodecs.Items.Count == 1) { oItem.Selected = true; oItem.Focused = true; }
            }
            listViewCodecs.EndUpdate();

            // вывести сообщение?
            if (listViewCodecs.Items.Count < 1)
            {
                String sCaption = Localizer.Main.Get("Messages-Titles-Info", "Information");
                String sText = Localizer.Main.Get("Messages-Content-NoCodecs", "No codecs to install/uninstall were found");
                MessageBox.Show(sText, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
        }
        private void CodecsUpdate()                                             // Обновление статусов кодеков
        {
            // обновить список
            listViewCodecs.BeginUpdate();
            for (int x = 0; x < listViewCodecs.Items.Count; x++)
            {
                try
                {
                    // Rows without a CodecInfo in Tag are skipped instead of failing the cast.
                    if (listViewCodecs.Items[x].Tag == null) continue;
                    CodecInfo oInfo = (CodecInfo)listViewCodecs.Items[x].Tag;
                    CodecStatus eStatus = oInfo.GetStatus();
                    String sStatus = GetCodecStatusString(eStatus);
                    // An unmapped status leaves the previous status text in the row.
                    if (sStatus.Length < 1) continue;
                    listViewCodecs.Items[x].SubItems[1].Text = sStatus;
                }
                catch { }
            }
            listViewCodecs.EndUpdate();
        }
        //-------------------------------------------------------------------------------------------------------
        private String GetCodecStatusString(CodecStatus eStatus)                // Строка статуса кодека
        {
            // Uninstalled and Invalid both display as not installed, and InstalledUs and
            // InstalledSomeone both as installed, even though the uninstall handler treats the two
            // installed states differently.
            switch (eStatus)
            {
                case CodecStatus.Uninstalled:
                case CodecStatus.Invalid:
                    return Localizer.Main.Get("Forms-Main-Status-NotInstalled", "Not installed");
                case CodecStatus.InstalledUs:
                case CodecStatus.InstalledSomeone:
                    return Localizer.Main.Get("Forms-Main-Status-Installed", "Installed");
            }
            // The empty string makes callers skip the row or leave its text unchanged.
            return "";
        }
        private int GetCodecGroupImage(String sGroupName)                       // Картинка для группы кодеков
        {
            // Null or "audio" in any letter case gives image 0, and any other group gives 1; for
            // example "Video" gives 1.
            if (sGroupName == null) return 0;
            if (String.Compare(sGroupName, "audio", true) == 0) return 0;
            return 1;
        }
    }
}
