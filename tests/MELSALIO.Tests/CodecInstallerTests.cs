extern alias Installer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Xunit;
using static MELSALIO.Tests.TestMedia;
using Installer::MELSALIO.Classes.MediaCodecs;
using FormCodecs = Installer::MELSALIO.CodecInstaller.FormCodecs;
using Localizer = Installer::MELSALIO.Classes.Localization.Localizer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MELSALIO.Tests
{
	/// <summary>
	/// The codec installer as Program.Main and FormCodecs join it, with the stand-in codec modules beside the
	/// program and the registry kept in a temporary folder. Under the test host the program's folder
	/// (Application.StartupPath) is the host's, so the modules are copied there for each test.
	/// </summary>
	public class CodecInstallerTests : IDisposable
	{
		const string VideoClsid = "{871DDC56-077E-438B-B064-D4BEDB544CD1}";
		readonly string m_sVideo = Path.Combine(Application.StartupPath, "DivX.ax");
		readonly string m_sAudio = Path.Combine(Application.StartupPath, "mpgaudio.ax");
		readonly string m_sAudioCopy = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mpgaudio.ax");

		static CodecInstallerTests()
		{
			string sRegistry = Path.Combine(Path.GetTempPath(), "melsalio-registry-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", sRegistry);
		}

		public CodecInstallerTests()
		{
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DivX.ax"), m_sVideo, true);
			File.Copy(m_sAudioCopy, m_sAudio, true);
			Registry.ClassesRoot.DeleteSubKeyTree("CLSID", false);
			Localizer.Main.CurrentLanguage = "";
		}

		public void Dispose()
		{
			File.Delete(m_sVideo);
			File.Delete(m_sAudio);
			Registry.ClassesRoot.DeleteSubKeyTree("CLSID", false);
		}

		static string[] Rows(FormCodecs oForm)
		{
			return Field<ListView>(oForm, "listViewCodecs").Items.Cast<ListViewItem>()
				.Select(i => i.Text + "|" + i.SubItems[1].Text + "|" + i.Checked).ToArray();
		}

		static string Registered(string sClsid)
		{
			using (RegistryKey oKey = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + sClsid + @"\InprocServer32"))
				return oKey == null ? null : (string)oKey.GetValue("");
		}

		/// <summary>
		/// Runs the action while a timer closes each message box that it raises, and gives back their texts.
		/// </summary>
		static List<string> WithMessageBoxes(Action oAction)
		{
			List<string> arTexts = new List<string>();
			using (Timer oTimer = new Timer { Interval = 50 }) {
				oTimer.Tick += delegate {
					foreach (Form oForm in Application.OpenForms.Cast<Form>().ToArray()) {
						if (!oForm.GetType().Name.Contains("MessageBox")) continue;
						arTexts.Add(oForm.Text + ": " + string.Join(" ", oForm.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
							.Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(oForm))));
						oForm.Close();
					}
				};
				oTimer.Start();
				oAction();
			}
			return arTexts;
		}

		/// <summary>
		/// Starts Program.Main with the arguments and gives back the window it runs, closed by the Close button.
		/// </summary>
		static FormCodecs RunProgram(params string[] arArgs)
		{
			FormCodecs oShown = null;
			using (Timer oTimer = new Timer { Interval = 100 }) {
				oTimer.Tick += delegate {
					oShown = Application.OpenForms.OfType<FormCodecs>().FirstOrDefault();
					if (oShown != null) { oTimer.Stop(); Field<Button>(oShown, "buttonClose").PerformClick(); }
				};
				oTimer.Start();
				Type oProgram = typeof(FormCodecs).Assembly.GetType("MELSALIO.CodecInstaller.Program");
				oProgram.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { arArgs });
			}
			return oShown;
		}

		[Fact]
		public void StartListsTheCodecsWhoseFilesLieBesideIt()
		{
			using (FormCodecs oForm = new FormCodecs())
				Assert.Equal(new[] { "DivX 6.6|Not installed|True", "MPEG Audio Decoder|Not installed|True" }, Rows(oForm));

			// A codec with a file missing (here of another size) is not listed.
			File.WriteAllText(m_sAudio, "other");
			using (FormCodecs oForm = new FormCodecs())
				Assert.Equal(new[] { "DivX 6.6|Not installed|True" }, Rows(oForm));

			// With none found the information shows, and the window closes.
			File.Delete(m_sVideo);
			FormCodecs oEmpty = null;
			List<string> arMessages = WithMessageBoxes(() => oEmpty = new FormCodecs());
			Assert.Contains(arMessages, m => m.Contains("No codecs to install/uninstall were found"));
			Assert.True(oEmpty.IsDisposed);
		}

		[Fact]
		public void StartCentresTheWindowOnTheGivenPoint()
		{
			FormCodecs oForm = RunProgram("-cx:500", "-cy:400");
			Assert.NotNull(oForm);
			Assert.Equal(500 - oForm.Width / 2, oForm.Left);
			Assert.Equal(400 - oForm.Height / 2, oForm.Top);
			Assert.True(oForm.IsDisposed);
		}

		[Fact]
		public void StartWithLangShowsThatLanguage()
		{
			string sFile = Path.Combine(Application.StartupPath, "Testish.Language");
			File.WriteAllText(sFile, "<language name=\"Testish\"><Forms><Main><Title>Kodeki</Title><Install>Ustanovit</Install>" +
				"</Main></Forms></language>");
			try {
				FormCodecs oForm = RunProgram("-lang:Testish");
				Assert.Equal("Kodeki", oForm.Text);
				Assert.Equal("Ustanovit", Field<Button>(oForm, "buttonInstall").Text);
			} finally {
				File.Delete(sFile);
				Localizer.Main.CurrentLanguage = "";
			}
		}

		[Fact]
		public void InstallRegistersTheTickedCodecsAndUninstallRemovesOnlyOurs()
		{
			using (FormCodecs oForm = new FormCodecs()) {
				oForm.Show();
				ListView oList = Field<ListView>(oForm, "listViewCodecs");
				oList.Items[1].Checked = false;
				Field<Button>(oForm, "buttonInstall").PerformClick();
				Assert.Equal(Path.GetFullPath(m_sVideo), Registered(VideoClsid));
				Assert.Equal(new[] { "DivX 6.6|Installed|True", "MPEG Audio Decoder|Not installed|False" }, Rows(oForm));

				// A codec registered to another copy is left alone by Uninstall.
				Registry.ClassesRoot.CreateSubKey(@"CLSID\" + VideoClsid + @"\InprocServer32").SetValue("", m_sAudioCopy);
				oList.Items[1].Checked = true;
				Field<Button>(oForm, "buttonUninstall").PerformClick();
				Assert.Equal(m_sAudioCopy, Registered(VideoClsid));

				Registry.ClassesRoot.CreateSubKey(@"CLSID\" + VideoClsid + @"\InprocServer32").SetValue("", Path.GetFullPath(m_sVideo));
				Field<Button>(oForm, "buttonUninstall").PerformClick();
				Assert.Null(Registered(VideoClsid));
				Assert.Equal(new[] { "DivX 6.6|Not installed|True", "MPEG Audio Decoder|Not installed|True" }, Rows(oForm));
			}
		}

		[Fact]
		public void InstallFailureShowsTheCodecName()
		{
			using (FormCodecs oForm = new FormCodecs()) {
				oForm.Show();
				// Same name and size, but no module in it: loading fails.
				File.WriteAllText(m_sAudio, new string('x', (int)new FileInfo(m_sAudioCopy).Length));
				List<string> arMessages = WithMessageBoxes(() => Field<Button>(oForm, "buttonInstall").PerformClick());
				Assert.Single(arMessages);
				Assert.Contains("Failed to install codec: MPEG Audio Decoder", arMessages[0]);
				Assert.Equal(new[] { "DivX 6.6|Installed|True", "MPEG Audio Decoder|Not installed|True" }, Rows(oForm));
			}
		}

		[Fact]
		public void CloseAndEscEndTheWindow()
		{
			Assert.True(RunProgram().IsDisposed);

			FormCodecs oForm = new FormCodecs();
			oForm.Show();
			typeof(FormCodecs).GetMethod("listViewCodecs_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(oForm, new object[] { Field<ListView>(oForm, "listViewCodecs"), new KeyEventArgs(Keys.Escape) });
			Assert.True(oForm.IsDisposed);
		}

		[Fact]
		public void ParserKeepsOnlyCompleteEntries()
		{
			XmlDocument oDoc = new XmlDocument();
			oDoc.LoadXml("<codecs><codec name=\"A\"><file name=\"a.ax\" size=\"3\" type=\"ax\" clsid=\"{1}\"/></codec>" +
				"<codec name=\"NoSize\"><file name=\"b.dat\"/></codec><codec group=\"audio\"><file name=\"c.dat\" size=\"1\"/></codec>" +
				"<codec name=\"AxWithoutClsid\"><file name=\"d.ax\" size=\"1\" type=\"ax\"/></codec></codecs>");
			CodecInfos oInfos = new CodecInfos();
			Assert.True(oInfos.FromXmlNode(oDoc.FirstChild));
			Assert.Equal(new[] { "A" }, oInfos.Select(i => i.Name).ToArray());
			Assert.IsType<CodecFileAx>(oInfos[0].Files[0]);

			// Files are found by name (any case) and exact size.
			FileDescs oFiles = new FileDescs();
			oFiles.FromFolder(Application.StartupPath);
			Assert.True(oFiles.FindByInfo("DIVX.AX", new FileInfo(m_sVideo).Length) >= 0);
			Assert.Equal(-1, oFiles.FindByInfo("DivX.ax", new FileInfo(m_sVideo).Length + 1));
			Assert.Equal(-1, oFiles.FindByInfo("missing.ax", 1));
		}

		[Fact]
		public void XmlTextComesBackAsWritten()
		{
			foreach (string sText in new[] { "a<b&c", "&lt;", "&amp;gt;" })
				Assert.Equal(sText, Installer::MELSALIO.Classes.Xml.Xml.StringFromXml(Installer::MELSALIO.Classes.Xml.Xml.StringToXml(sText)));
		}

		[Fact]
		public void StatusFollowsTheRegisteredServer()
		{
			CodecFileAx oFile = new CodecFileAx { Name = "DivX.ax", Path = m_sVideo, CLSID = VideoClsid };
			Assert.Equal(CodecStatus.Uninstalled, oFile.GetStatus());
			RegistryKey oKey = Registry.ClassesRoot.CreateSubKey(@"CLSID\" + VideoClsid + @"\InprocServer32");
			oKey.SetValue("", m_sVideo);
			Assert.Equal(CodecStatus.InstalledUs, oFile.GetStatus());
			oKey.SetValue("", m_sAudio);
			Assert.Equal(CodecStatus.InstalledSomeone, oFile.GetStatus());
			oKey.SetValue("", m_sAudio + ".missing");
			Assert.Equal(CodecStatus.Invalid, oFile.GetStatus());
			oFile.Path = m_sVideo + ".missing";
			Assert.Equal(CodecStatus.Unknown, oFile.GetStatus());

			// A codec whose first filter file is missing is invalid, though the next one is installed.
			oKey.SetValue("", m_sVideo);
			CodecInfo oInfo = new CodecInfo();
			oFile.Type = FileTypes.FilterAx;
			oInfo.Files.Add(oFile);
			oInfo.Files.Add(new CodecFileAx { Name = "DivX.ax", Path = m_sVideo, CLSID = VideoClsid, Type = FileTypes.FilterAx });
			Assert.Equal(CodecStatus.Invalid, oInfo.GetStatus());
		}
	}
}
