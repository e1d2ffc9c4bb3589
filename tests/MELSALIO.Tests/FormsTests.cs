using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MELSALIO.Classes.Localization;
using MELSALIO.MediaPlayer.Classes;
using MELSALIO.MediaPlayer.Forms;
using MELSALIO.MediaPlayer.Forms.Compacts;
using MELSALIO.MediaPlayer.Views;
using Xunit;
using static MELSALIO.Tests.TestMedia;

namespace MELSALIO.Tests
{
	public class FormsTests : IDisposable
	{
		private readonly string m_sDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "FormsTests-" + Guid.NewGuid().ToString("N"))).FullName;
		private readonly Form m_oHost = new Form();
		private readonly ViewPlayer m_oView = new ViewPlayer { Dock = DockStyle.Fill };

		public FormsTests()
		{
			m_oHost.Controls.Add(m_oView);
			m_oHost.Show();
		}

		public void Dispose()
		{
			m_oView.OnPlayerClose();
			m_oHost.Dispose();
			Options.Main = new Options();
			Directory.Delete(m_sDir, true);
		}

		[Fact]
		public void FullScreenButtonsDriveThePlayerAndLeavingPutsItBack()
		{
			List<object> arNotices = new List<object>();
			m_oView.RequestPlayerFullscreen += delegate(object sender, EventArgs e) { arNotices.Add(sender); };
			Assert.True(m_oView.OnPlayerOpenFile(WriteAvi(Path.Combine(m_sDir, "clip.avi")), 0));
			MELSALIO.Controls.MediaPlayer.Players.MediaPlayer oPlayer = m_oView.MediaPlayer;

			Func<Exception> oError = WhenShown<FormFullScreen>(oForm =>
			{
				Assert.Same(oForm, oPlayer.Parent);
				Assert.True(m_oView.IsFullscreen);
				Field<ToolStripButton>(oForm, "pauseToolStripButton").PerformClick();
				Assert.True(oPlayer.IsPaused);
				Field<ToolStripButton>(oForm, "exitFullScreenToolStripButton").PerformClick();
			});
			m_oView.OnPlayerFullscreen(null, null);

			Assert.Null(oError());
			Assert.Same(m_oView, oPlayer.Parent);
			Assert.False(m_oView.IsFullscreen);
			Assert.Equal(new object[] { true, false }, arNotices);
		}

		[Fact]
		public void CompactModeFollowsADragAlongOneAxis()
		{
			using (FormCompactSmall oForm = new FormCompactSmall())
			{
				oForm.Show();
				oForm.Location = new Point(100, 100);
				// A drag held 10 pixels inside the window, then moved 30 pixels to the right only.
				typeof(FormCompactBaseRender1).GetField("m_bDragStarted", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oForm, true);
				typeof(FormCompactBaseRender1).GetField("m_oDragStart", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oForm, new Point(10, 10));
				Cursor.Position = new Point(140, 110);
				typeof(FormCompactBaseRender1).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(oForm, new object[] { new MouseEventArgs(MouseButtons.Left, 0, 30, 10, 0) });
				Assert.Equal(new Point(130, 100), oForm.Location);
			}
		}

		[Fact]
		public void EachOptionsPageWritesItsOptionsFields()
		{
			string sSkins = Path.Combine(Application.StartupPath, "Skins");
			Directory.CreateDirectory(sSkins);
			using (Bitmap oSkin = new Bitmap(8, 8)) oSkin.Save(Path.Combine(sSkins, "FormsTests.png"), System.Drawing.Imaging.ImageFormat.Png);
			List<string> arWritten = new List<string>();
			try
			{
				using (FormOptions oForm = new FormOptions())
				{
					foreach (string sPage in new[] { "m_oConfigMain", "m_oConfigFormat", "m_oConfigMessages" })
					{
						Control oPage = Field<Control>(oForm, sPage);
						foreach (Control oControl in ((Control)oPage.Controls[0]).Controls)
						{
							CheckBox oCheck = oControl as CheckBox;
							if (null == oCheck) continue;
							FieldInfo[] arFields = typeof(Options).GetFields();
							object[] arBefore = Array.ConvertAll(arFields, f => f.GetValue(Options.Main));
							oCheck.Checked = !oCheck.Checked;
							for (int i = 0; i < arFields.Length; i++)
								if (!arBefore[i].Equals(arFields[i].GetValue(Options.Main))) arWritten.Add(arFields[i].Name);
						}
					}
					ComboBox oSkins = Field<ComboBox>(Field<object>(oForm, "m_oConfigFormat"), "comboBoxCompactSkin");
					oSkins.SelectedIndex = 1;
					Assert.Equal("FormsTests.png", Options.Main.CompactSkin);
					oSkins.SelectedIndex = 0;
					Assert.Equal("", Options.Main.CompactSkin);
				}
			}
			finally
			{
				Directory.Delete(sSkins, true);
			}
			arWritten.Sort();
			Assert.Equal(new[] { "ConfirmLibraryDelete1", "ConfirmLibraryDeleteN", "ConfirmPlaylistDelete1", "ConfirmPlaylistDeleteN",
				"LibraryLoadFileInfo", "PlaylistAutoSave", "WindowShowTaskbar", "WindowShowTray" }, arWritten.ToArray());
		}

		[Fact]
		public void LanguageChosenOnTheMainPageRelocalizesOpenWindows()
		{
			string sFile = Path.Combine(Application.StartupPath, "FormsTests.Language");
			File.WriteAllText(sFile, "<language name=\"FormsTests\"><Forms><Options><Title>Optionen</Title></Options><About><Title>Über</Title></About></Forms></language>");
			FormAbout oAbout = new FormAbout();
			try
			{
				Localizer.LoadLanguages("");
				using (FormOptions oForm = new FormOptions())
				{
					Localizer.Main.Windows.Add(oForm);
					Localizer.Main.Windows.Add(oAbout);
					ComboBox oLanguages = Field<ComboBox>(Field<object>(oForm, "m_oConfigMain"), "comboBoxLanguage");
					oLanguages.SelectedItem = "FormsTests";

					Assert.Equal("FormsTests", Options.Main.Language);
					Assert.Equal("Optionen", oForm.Text);
					Assert.Equal("Über", oAbout.Text);
				}
			}
			finally
			{
				File.Delete(sFile);
				oAbout.Dispose();
				Localizer.Main.Windows.Clear();
				Localizer.Main.Clear();
			}
		}
	}
}
