using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MELSALIO.Classes.Localization;
using MELSALIO.MediaPlayer.Classes;
using MELSALIO.MediaPlayer.Forms;
using MELSALIO.MediaPlayer.Forms.Compacts;
using MELSALIO.MediaPlayer.Views;
using Xunit;
using static MELSALIO.Tests.TestMedia;
using SplitContainer = MELSALIO.Controls.SplitContainer;

namespace MELSALIO.Tests
{
	/// <summary>
	/// The main window as the player's Main starts it. Under the test host the program's files
	/// (options, library, playlist) sit beside the host's executable, so each test removes them.
	/// </summary>
	public class MainFormTests : IDisposable
	{
		readonly string m_sFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "MainFormTests-" + Guid.NewGuid().ToString("N"))).FullName;
		readonly string[] m_arStateFiles = { ".Options", ".MediaLibrary", ".Playlist.m3u" };

		public MainFormTests()
		{
			DeleteStateFiles();
			Options.Main = new Options();
		}

		public void Dispose()
		{
			DeleteStateFiles();
			Localizer.Main.Windows.RemoveAll(w => w is FormMain);
			Options.Main = new Options();
			Directory.Delete(m_sFolder, true);
		}

		void DeleteStateFiles()
		{
			foreach (string sExt in m_arStateFiles) File.Delete(Application.ExecutablePath + sExt);
		}

		/// <summary>
		/// Silent 8 kHz, 8-bit mono WAV files of the given length.
		/// </summary>
		List<string> Wavs(int nMilliseconds, params string[] arNames)
		{
			List<string> arPaths = new List<string>();
			foreach (string sName in arNames) arPaths.Add(WriteWav(Path.Combine(m_sFolder, sName + ".wav"), nMilliseconds));
			return arPaths;
		}

		/// <summary>
		/// What follows the open dialog's OK: the chosen files go to the library and the playlist.
		/// </summary>
		static void Open(FormMain oForm, object oSender, List<string> arFiles)
		{
			typeof(FormMain).GetMethod("PreformOpenDialog", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oForm, new object[] { oSender, arFiles });
		}

		/// <summary>
		/// Runs the player's Main; each step runs once the main window is up, on the window's
		/// message loop, and the last one closes the window.
		/// </summary>
		static void RunMain(params Action<FormMain>[] arSteps)
		{
			int nStep = 0;
			using (Timer oTimer = new Timer { Interval = 100 })
			{
				oTimer.Tick += delegate {
					FormMain oForm = Application.OpenForms.OfType<FormMain>().FirstOrDefault();
					if (null == oForm || !oForm.Visible || nStep >= arSteps.Length) return;
					oTimer.Stop();
					try { arSteps[nStep++](oForm); }
					finally { if (nStep < arSteps.Length) oTimer.Start(); else oForm.Close(); }
				};
				oTimer.Start();
				Type oMain = typeof(FormMain).Assembly.GetType("MELSALIO.MediaPlayer.Applications.MediaPlayer");
				oMain.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
			}
		}

		[Fact]
		public void StartShowsTheMainWindowWithItsThreeViews()
		{
			List<Control> arParents = new List<Control>(), arPanels = new List<Control>();
			bool bRegistered = false;

			RunMain(f => {
				SplitContainer oBase = Field<SplitContainer>(f, "playlistBaseSplit"), oMain = Field<SplitContainer>(f, "playlistSplitMain");
				arParents.AddRange(new Control[] { Field<ViewLibrary>(f, "fileListPanel").Parent, Field<ViewPlaylist>(f, "playlistView").Parent, Field<ViewPlayer>(f, "playerView").Parent });
				arPanels.AddRange(new Control[] { oBase.Panel1, oMain.Panel1, oMain.Panel2 });
				bRegistered = Localizer.Main.Windows.Contains(f);
			});

			Assert.Equal(arPanels, arParents);
			Assert.True(bRegistered);
			Assert.True(File.Exists(Application.ExecutablePath + ".Options"));
		}

		[Fact]
		public void OpenedFilesFillThePlaylistPlayAndMoveOnAtTheEnd()
		{
			List<string> arFiles = Wavs(600, "first", "second");
			using (FormMain oForm = new FormMain())
			{
				oForm.Show();
				ViewPlaylist oPlaylist = Field<ViewPlaylist>(oForm, "playlistView");
				ViewPlayer oPlayer = Field<ViewPlayer>(oForm, "playerView");

				Open(oForm, Field<ToolStripMenuItem>(oForm, "openFileMenuItem"), arFiles);

				Assert.True(WaitFor(() => oPlayer.MediaPlayer.CurrentFile == arFiles[0] && oPlayer.MediaPlayer.Position > 0, 3000));
				Assert.Equal(2, oPlaylist.MediaItemsCount);
				Assert.True(WaitFor(() => oPlayer.MediaPlayer.CurrentFile == arFiles[1], 3000));
				oForm.Close();
			}
		}

		[Fact]
		public void OptionsLibraryAndPlaylistWrittenAtCloseComeBackAtTheNextStart()
		{
			List<string> arFiles = Wavs(20000, "one", "two");
			Rectangle rBounds = new Rectangle(40, 30, 700, 520);

			RunMain(f => {
				Open(f, Field<ViewLibrary>(f, "fileListPanel"), arFiles);
				f.Bounds = rBounds;
				Field<SplitContainer>(f, "playlistBaseSplit").SetSplitter(30);
				Field<ToolStripItem>(f, "tstrPlaylistComboSearch").Text = "two";
			}, f => {
				// The filter text reaches the search history after its 0.5 s pause.
				WaitFor(() => Options.Main.LibraryFilters.Length > 0 || Field<List<string>>(f, "SearchStrings").Count > 0, 2000);
			});

			Assert.Equal(arFiles, File.ReadAllLines(Application.ExecutablePath + ".MediaLibrary").Select(s => s.Split('\t')[0]).ToArray());
			Assert.Equal(arFiles, File.ReadAllLines(Application.ExecutablePath + ".Playlist.m3u").Where(s => !s.StartsWith("#")).ToArray());

			Options.Main = new Options();
			Rectangle rBoundsRead = Rectangle.Empty;
			double dSplitter = 0;
			int nLibrary = 0, nPlaylist = 0;
			string sHistory = null;
			RunMain(f => {
				WaitFor(() => Field<ViewPlaylist>(f, "playlistView").MediaItemsCount == 2, 2000);
				rBoundsRead = f.Bounds;
				dSplitter = Field<SplitContainer>(f, "playlistBaseSplit").GetSplitter();
				nLibrary = typeof(ViewLibrary).GetField("m_oLibrary", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Field<ViewLibrary>(f, "fileListPanel")) is MediaLibrary oLibrary ? oLibrary.Count : -1;
				nPlaylist = Field<ViewPlaylist>(f, "playlistView").MediaItemsCount;
				sHistory = string.Join("|", Field<List<string>>(f, "SearchStrings"));
			});

			Assert.Equal(rBounds, rBoundsRead);
			Assert.InRange(dSplitter, 29, 31);
			Assert.Equal(2, nLibrary);
			Assert.Equal(2, nPlaylist);
			Assert.Equal("two", sHistory);
		}

		[Fact]
		public void MiniModeShowsTheCompactWindowThatDrivesThePlayerAndKeepsItsPlace()
		{
			List<string> arFiles = Wavs(20000, "long");
			Exception oError = null;
			bool bPlaying = false, bMainShownAgain = false;

			RunMain(f => {
				ViewPlayer oPlayer = Field<ViewPlayer>(f, "playerView");
				Open(f, Field<ToolStripMenuItem>(f, "openFileMenuItem"), arFiles);
				WaitFor(() => oPlayer.MediaPlayer.CurrentFile == arFiles[0], 3000);
				oPlayer.MediaPlayer.Pause();
				// No such skin: the built-in one is used.
				Options.Main.CompactSkin = "missing.png";
				Options.Main.CompactLeft = 123;
				Options.Main.CompactTop = 45;
				Func<Exception> fError = WhenShown<FormCompactSmall>(oForm => {
					Assert.False(f.Visible);
					Assert.Equal(new Point(123, 45), oForm.Location);
					MethodInfo oClick = typeof(FormCompactSmall).GetMethod("OnButtonClicked", BindingFlags.Instance | BindingFlags.NonPublic);
					oClick.Invoke(oForm, new object[] { oForm.Buttons.FindIndex(o => o.Tip == "Play") });
					bPlaying = !oPlayer.MediaPlayer.IsPaused;
					oForm.Location = new Point(150, 60);
					oClick.Invoke(oForm, new object[] { oForm.Buttons.FindIndex(o => o.Tip == "Normal mode") });
				});
				Field<ToolStripMenuItem>(f, "miniModeMenuItem").PerformClick();
				oError = fError();
				bMainShownAgain = f.Visible;
			});

			Assert.Null(oError);
			Assert.True(bPlaying);
			Assert.True(bMainShownAgain);
			Assert.Equal(new[] { 150, 60 }, new[] { Options.Main.CompactLeft, Options.Main.CompactTop });
		}

		[Fact]
		public void AboutShowsTheProgramsProductAndVersion()
		{
			string sProduct = null, sAbout = null;
			Exception oError = null;
			Point ptMain = Point.Empty, ptAbout = Point.Empty;

			RunMain(f => {
				Func<Exception> fError = WhenShown<FormAbout>(oForm => {
					sProduct = Field<Label>(oForm, "labelProduct").Text;
					sAbout = Field<Label>(oForm, "labelAbout").Text;
					ptMain = new Point(f.Left + f.Width / 2, f.Top + f.Height / 2);
					ptAbout = new Point(oForm.Left + oForm.Width / 2, oForm.Top + oForm.Height / 2);
					oForm.Close();
				});
				Field<ToolStripMenuItem>(f, "aboutMenuItem").PerformClick();
				oError = fError();
			});

			Assert.Null(oError);
			Assert.Equal("MELSALIO-MediaPlayer", sProduct);
			Assert.StartsWith("Version 1.6.1\r\n", sAbout);
			// It stands over the middle of the main window.
			Assert.InRange(ptAbout.X - ptMain.X, -2, 2);
			Assert.InRange(ptAbout.Y - ptMain.Y, -2, 2);
		}

		[Fact]
		public void TrayMenuDrivesThePlayer()
		{
			List<string> arFiles = Wavs(20000, "one", "two");
			List<object> arSeen = new List<object>();

			RunMain(f => {
				ViewPlayer oPlayer = Field<ViewPlayer>(f, "playerView");
				Open(f, Field<ToolStripMenuItem>(f, "openFileMenuItem"), arFiles);
				WaitFor(() => oPlayer.MediaPlayer.CurrentFile == arFiles[0], 3000);
				ToolStripItemCollection arMenu = Field<NotifyIcon>(f, "notifyIcon1").ContextMenuStrip.Items;
				Func<string, ToolStripItem> fItem = sName => arMenu[arMenu.IndexOf(Field<ToolStripItem>(f, sName))];

				fItem("notifyMenuItemPause").PerformClick();
				arSeen.Add(oPlayer.MediaPlayer.IsPaused);
				fItem("notifyMenuItemPlay").PerformClick();
				arSeen.Add(oPlayer.MediaPlayer.IsPaused);
				fItem("notifyMenuItemNext").PerformClick();
				WaitFor(() => oPlayer.MediaPlayer.CurrentFile == arFiles[1], 3000);
				arSeen.Add(Path.GetFileName(oPlayer.MediaPlayer.CurrentFile));
			});

			Assert.Equal(new object[] { true, false, "two.wav" }, arSeen);
		}

		[Fact]
		public void ToolsMenuStartsTheCodecToolBesideThePlayerCentredOnTheWindow()
		{
			string sTool = Path.Combine(Application.StartupPath, "CodecInstaller.exe");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CodecInstaller.exe"), sTool, true);
			List<Process> arStarted = null;
			Rectangle rBounds = Rectangle.Empty;
			bool bRunning = false;
			// The host's folder holds other versions of the libraries that the tool needs; Mono
			// finds the tool's own in this test's folder first.
			Environment.SetEnvironmentVariable("MONO_PATH", AppDomain.CurrentDomain.BaseDirectory);
			try
			{
				RunMain(f => {
					rBounds = f.Bounds;
					Field<ToolStripMenuItem>(f, "externalToolMenuItem").PerformClick();
					arStarted = new List<Process>(Field<List<Process>>(f, "externalToolProcesses"));
					bRunning = arStarted.Count == 1 && !arStarted[0].WaitForExit(1000);
				});

				Process oTool = Assert.Single(arStarted);
				Assert.Equal(sTool, oTool.StartInfo.FileName);
				Assert.Equal("-cx:" + (rBounds.Left + rBounds.Width / 2) + " -cy:" + (rBounds.Top + rBounds.Height / 2), oTool.StartInfo.Arguments);
				Assert.True(bRunning);
				// Closing the main window closes the tools it started.
				Assert.True(oTool.WaitForExit(5000));
			}
			finally
			{
				foreach (Process oTool in arStarted ?? new List<Process>())
					if (!oTool.HasExited) oTool.Kill();
				File.Delete(sTool);
				Environment.SetEnvironmentVariable("MONO_PATH", null);
			}
		}
	}
}
