using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Localizer = MELSALIO.Classes.Localization.Localizer;

namespace MELSALIO.IO.File.Searching {
	/// <summary>
	/// Small modal window that searches a folder and its subfolders for ';'-separated wildcard
	/// patterns ("*.mp3;*.wav") on a background thread. Search sets the folder and patterns,
	/// ShowDialog runs the search and closes when it ends; Files then holds what was found, and
	/// is empty after Cancel.
	/// </summary>
	public class FormFileSearching : Form {
		public List<string> Files {
			get {
				return m_arFiles;
			}
		}

		private List<string>	m_arFiles	= new List<string>();
		private string			m_sFolder	= "";
		private string			m_sPatterns	= "";
		// Numbers each search, so a cancelled search that ends later cannot fill Files.
		private int				m_nSearch	= 0;
		private Label			labelFolder	= new Label();
		private Button			buttonCancel	= new Button();

		public FormFileSearching() {
			Text			= Localizer.Main.Get("Forms-FileSearching-Title", "Searching for media files...");
			FormBorderStyle	= FormBorderStyle.FixedDialog;
			StartPosition	= FormStartPosition.CenterParent;
			ShowInTaskbar	= false;
			MinimizeBox		= false;
			MaximizeBox		= false;
			ClientSize		= new Size(360, 76);
			labelFolder.SetBounds(10, 10, 340, 26);
			labelFolder.AutoEllipsis	= true;
			buttonCancel.SetBounds(275, 43, 75, 23);
			buttonCancel.Text			= Localizer.Main.Get("Forms-FileSearching-Cancel", "Cancel");
			buttonCancel.DialogResult	= DialogResult.Cancel;
			CancelButton	= buttonCancel;
			Controls.Add(labelFolder);
			Controls.Add(buttonCancel);
		}

		public void Search(string sFolder, string sPatterns) {
			m_sFolder			= sFolder;
			m_sPatterns			= sPatterns;
			m_arFiles			= new List<string>();
			labelFolder.Text	= sFolder;
		}

		/// <summary>
		/// Each showing starts the search; Shown would come only with the first one.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e) {
			base.OnVisibleChanged(e);
			if (!Visible) return;
			int		nSearch		= ++m_nSearch;
			string	sFolder		= m_sFolder, sPatterns = m_sPatterns;
			Thread	oThread		= new Thread(delegate() {
				List<string>	arFiles	= new List<string>();
				FileExtensionSearcher.SearchInFolders(sFolder, sPatterns, ref arFiles, true);
				try {
					BeginInvoke(new MethodInvoker(delegate() { OnSearchDone(nSearch, arFiles); }));
				} catch {
				}
			});
			oThread.IsBackground	= true;
			oThread.Start();
		}

		protected override void OnFormClosing(FormClosingEventArgs e) {
			// Closing before the search ends (Cancel, Esc, the close box) drops its result.
			m_nSearch++;
			base.OnFormClosing(e);
		}

		private void OnSearchDone(int nSearch, List<string> arFiles) {
			if (nSearch != m_nSearch) return;
			m_arFiles		= arFiles;
			m_nSearch++;
			DialogResult	= DialogResult.OK;
		}
	}
}
