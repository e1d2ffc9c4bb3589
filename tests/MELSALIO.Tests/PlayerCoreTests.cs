using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MELSALIO.Classes.Localization;
using MELSALIO.MediaPlayer.Classes;
using MELSALIO.MediaPlayer.Classes.Packages;
using Xunit;

namespace MELSALIO.Tests
{
	public class PlayerCoreTests : IDisposable
	{
		private readonly string m_sFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "PlayerCoreTests-" + Guid.NewGuid().ToString("N"))).FullName;

		public void Dispose()
		{
			Directory.Delete(m_sFolder, true);
		}

		[Fact]
		public void OptionsWrittenAreReadBack()
		{
			string sFile = Path.Combine(m_sFolder, "MediaPlayer.exe.Options");
			Options oSaved = new Options();
			int n = 0;
			foreach (FieldInfo f in typeof(Options).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				n++;
				if (f.FieldType == typeof(bool)) f.SetValue(oSaved, !(bool)f.GetValue(oSaved));
				else if (f.FieldType == typeof(int)) f.SetValue(oSaved, 100 + n);
				else if (f.FieldType == typeof(double)) f.SetValue(oSaved, n + 0.25);
				else f.SetValue(oSaved, "Rock & <Roll> " + n);
			}
			Assert.True(oSaved.ToXmlFile(sFile));

			Options oLoaded = new Options();
			Assert.True(oLoaded.FromXmlFile(sFile));
			foreach (FieldInfo f in typeof(Options).GetFields(BindingFlags.Public | BindingFlags.Instance))
				Assert.Equal(f.GetValue(oSaved), f.GetValue(oLoaded));
		}

		[Fact]
		public void OptionsFromMissingBrokenOrPartialFileKeepDefaults()
		{
			Options oOptions = new Options();
			Assert.False(oOptions.FromXmlFile(Path.Combine(m_sFolder, "missing.Options")));
			File.WriteAllText(Path.Combine(m_sFolder, "broken.Options"), "<options><Global-Language>Deutsch</Global-Language>");
			Assert.False(oOptions.FromXmlFile(Path.Combine(m_sFolder, "broken.Options")));
			Assert.Equal("English", oOptions.Language);

			File.WriteAllText(Path.Combine(m_sFolder, "partial.Options"), "<options><Playlist-Loop>0</Playlist-Loop><Window-Left>x</Window-Left></options>");
			Assert.True(oOptions.FromXmlFile(Path.Combine(m_sFolder, "partial.Options")));
			Assert.False(oOptions.PlaylistLoop);
			Assert.Equal(int.MinValue, oOptions.WindowLeft);
			Assert.Equal("English", oOptions.Language);
			Assert.True(oOptions.LibraryLoadFileInfo);

			File.WriteAllText(Path.Combine(m_sFolder, "declared.Options"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<options><Global-Language>Deutsch</Global-Language></options>");
			Assert.True(oOptions.FromXmlFile(Path.Combine(m_sFolder, "declared.Options")));
			Assert.Equal("Deutsch", oOptions.Language);
		}

		[Fact]
		public void LanguageLoadedFromStartupFolder()
		{
			string sFile = Path.Combine(Application.StartupPath, "PlayerCoreTests.Language");
			File.WriteAllText(sFile, "<language name=\"PlayerCoreTests\"><Forms><About><Title>Über</Title></About></Forms></language>");
			try
			{
				Localizer.LoadLanguages("playercoretests");
				Assert.Equal("Über", Localizer.Main.Get("Forms-About-Title", "About"));
				Assert.Equal("Close", Localizer.Main.Get("Forms-About-Close", "Close"));
				Localizer.Main.CurrentLanguage = "Unknown";
				Assert.Equal("About", Localizer.Main.Get("Forms-About-Title", "About"));
			}
			finally
			{
				File.Delete(sFile);
				Localizer.Main.Clear();
			}
		}

		[Fact]
		public void PackageUnpackedAndFilesOfDeclaredSizeLeftAlone()
		{
			string sCore = Path.Combine(m_sFolder, "5x.dll");
			string sPlayer = Path.Combine(Path.Combine(Path.Combine(m_sFolder, "View"), "FLV"), "player.swf");

			Assert.True(new PackageFile().Install(m_sFolder));
			Assert.Equal(92160, new FileInfo(sCore).Length);
			Assert.Equal(34460, new FileInfo(sPlayer).Length);
			Assert.Equal(new[] { sCore }, Directory.GetFiles(m_sFolder));

			byte[] arMarked = new byte[92160];
			arMarked[0] = 1;
			File.WriteAllBytes(sCore, arMarked);
			File.WriteAllBytes(sPlayer, new byte[] { 1 });
			Assert.True(new PackageFile().Install(m_sFolder));
			Assert.Equal(1, File.ReadAllBytes(sCore)[0]);
			Assert.Equal(34460, new FileInfo(sPlayer).Length);
		}
	}
}
