/*
 * A settings panel for choosing the compact-mode skin. It lists a built-in default plus each file
 * in the Skins folder beside the executable that loads as a bitmap whose height is a multiple of
 * four. The top quarter of the selected image is shown as a preview. Picking an entry stores its
 * file name, or an empty name for the default, in Options.Main.CompactSkin. The preview bitmaps
 * belong to the SkinInfo entries and are released only by BeforeDestroy or a reload.
 */
using MELSALIO.Classes.Localization;
using MELSALIO.MediaPlayer.Classes;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MELSALIO.MediaPlayer.Forms.Configuration
{
    public partial class ConfigureFormat : UserControl, ILocalizeWindow
    {
        /// <summary>
        /// One selectable skin: a display name, the file name matched against the stored option,
        /// and the preview image it owns.
        /// </summary>
        private class SkinInfo
        {
            public string Name = "";
            public string FileName = "";
            public Bitmap Image = null;

            public SkinInfo() { }
            public SkinInfo(string sName, string sFileName, Bitmap oImage)
            {
                Name = sName;
                FileName = sFileName;
                // Keeps only the top quarter of the given image as the preview. The height is not
                // checked here.
                Image = Imaging.GetSubImage(oImage, 0, 0, oImage.Width, oImage.Height / 4, false);
            }

            public override string ToString() { return Name; }

            public bool Create(string sPath)
            {
                try
                {
                    // Any earlier preview is released before loading.
                    Destroy();
                    Bitmap oImage = new Bitmap(sPath);
                    if (null == oImage) return false;

                    // Files whose height is not a multiple of 4 are rejected. A 200x400 image is
                    // kept as a 200x100 preview.
                    if ((oImage.Height % 4) != 0) { Imaging.DestroyImage(oImage); return false; }

                    Image = Imaging.GetSubImage(oImage, 0, 0, oImage.Width, oImage.Height / 4, false);
                    if (null != Image)
                    {
                        // Name drops the extension for display. FileName keeps it, and that is
                        // what gets stored and compared.
                        Name = Path.GetFileNameWithoutExtension(sPath);
                        FileName = Path.GetFileName(sPath);
                        return true;
                    }
                }
                catch
                {
                }
                // Reached when the file is not a readable image or no preview was produced.
                return false;
            }

            public void Destroy()
            {
                Imaging.DestroyImage(Image);
                Image = null;
            }
        }

        private class SkinInfos : List<SkinInfo>
        {
            public void Destroy()
            {
                // Every preview is released before the list is emptied.
                for (int i = 0; i < this.Count; i++) this[i].Destroy();
                Clear();
            }

            public void AddFromFolder(string sFolderPath)
            {
                try
                {
                    // Only the folder's top level is scanned. A missing folder throws, the
                    // exception is absorbed, and the list stays as it was.
                    string[] arrFiles = System.IO.Directory.GetFiles(sFolderPath);
                    if (null == arrFiles) return;
                    for (int i = 0; i < arrFiles.Length; i++)
                    {
                        SkinInfo o = new SkinInfo();
                        if (o.Create(arrFiles[i])) Add(o);
                    }
                }
                catch { }
            }
        }
        
        private SkinInfos m_oSkins = new SkinInfos();

        public ConfigureFormat()
        {
            InitializeComponent();
            comboBoxCompactSkin.SelectedIndexChanged += new System.EventHandler(comboBoxCompactSkin_SelectedIndexChanged);
            LoadSkins();
        }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            // Texts are localized again before the base raises VisibleChanged, each time
            // visibility changes.
            OnLocalize();
            base.OnVisibleChanged(e);
        }
        
        public void OnLocalize()
        {
            groupBoxCompactMode.Text = Localizer.Main.Get("Forms-Options-CompactMode-Title", "Compact mode");
            if (m_oSkins.Count > 0 && comboBoxCompactSkin.Items.Count > 0)
            {
                // The default entry is renamed and re-inserted at index 0 so the combo shows the
                // new name. The previous selection is then restored.
                m_oSkins[0].Name = Localizer.Main.Get("Forms-Options-CompactMode-Default", "[Default]");
                int nCurrent = comboBoxCompactSkin.SelectedIndex;
                comboBoxCompactSkin.Items.RemoveAt(0);
                comboBoxCompactSkin.Items.Insert(0, m_oSkins[0]);
                if (nCurrent >= 0 && nCurrent < comboBoxCompactSkin.Items.Count) comboBoxCompactSkin.SelectedIndex = nCurrent;
            }
        }

        private void comboBoxCompactSkin_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (null != comboBoxCompactSkin.SelectedItem)
                {
                    labelCompactSkinPreview.Image = ((SkinInfo)comboBoxCompactSkin.SelectedItem).Image;
                    Options.Main.CompactSkin = ((SkinInfo)comboBoxCompactSkin.SelectedItem).FileName;
                    return;
                }
            }
            catch
            {
            }
            // No selection, or a failed cast, clears both the preview and the stored skin.
            labelCompactSkinPreview.Image = null;
            Options.Main.CompactSkin = "";
        }

        public void BeforeDestroy()
        {
            // Items are cleared before the previews are released so no entry points at a destroyed
            // image.
            comboBoxCompactSkin.Items.Clear();
            m_oSkins.Destroy();
        }

        private void LoadSkins()
        {
            // Any earlier list is released first. The default is always entry 0, which OnLocalize
            // relies on.
            m_oSkins.Destroy();
            m_oSkins.Add(new SkinInfo("[Default]", "", Properties.Resources.CompactSmallBlack));
            m_oSkins.AddFromFolder(Path.Combine(Application.StartupPath, "Skins"));

            comboBoxCompactSkin.BeginUpdate();
            comboBoxCompactSkin.Items.Clear();
            try
            {
                for (int i = 0; i < m_oSkins.Count; i++)
                {
                    comboBoxCompactSkin.Items.Add(m_oSkins[i]);
                    // Setting SelectedIndex fires the change handler, which writes the same file
                    // name back to the options.
                    if (m_oSkins[i].FileName == Options.Main.CompactSkin) comboBoxCompactSkin.SelectedIndex = i;
                }
            }
            catch
            {
            }
            // If the stored name matched no entry, the default is selected, and the handler then
            // writes an empty name into the options.
            if (comboBoxCompactSkin.SelectedIndex < 0 && comboBoxCompactSkin.Items.Count > 0) comboBoxCompactSkin.SelectedIndex = 0;
            comboBoxCompactSkin.EndUpdate();
        }
    }
}
