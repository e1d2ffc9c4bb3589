using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MELSALIO.Classes.VolumeControl;
using MELSALIO.Controls.Strips.Controls;
using MELSALIO.MediaPlayer.Classes;
using MELSALIO.MediaPlayer.Controls;
using Xunit;
using static MELSALIO.Tests.TestMedia;

namespace MELSALIO.Tests
{
	public class ControlsTests
	{
		class PromptPanel : CustomPanel
		{
			public PromptPanel()
			{
				m_oBackColor1 = m_oBackColor2 = Color.Black;
				m_oHeaderColor = m_oTextColor = Color.White;
				m_sHeaderText = "Header";
				m_sTextText = "Click here";
			}
		}

		class ReleasedSeek : ToolStripSeek
		{
			public void Release(int nX) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, nX, 5, 0)); }
		}

		class ReleasedVolume : ToolStripVolume
		{
			public void Release(int nX) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, nX, 5, 0)); }
		}

		static int LightPixels(Control oControl)
		{
			int nCount = 0;
			using (Bitmap oBitmap = new Bitmap(oControl.Width, oControl.Height))
			{
				oControl.DrawToBitmap(oBitmap, new Rectangle(0, 0, oControl.Width, oControl.Height));
				for (int x = 0; x < oBitmap.Width; x++)
					for (int y = 0; y < oBitmap.Height; y++)
						if (oBitmap.GetPixel(x, y).GetBrightness() > 0.5f) nCount++;
			}
			return nCount;
		}

		static void SendMouse(Control oControl, int nMsg)
		{
			MethodInfo oWndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
			oWndProc.Invoke(oControl, new object[] { Message.Create(oControl.Handle, nMsg, (IntPtr)(nMsg == 0x201 ? 1 : 0), (IntPtr)((10 << 16) | 10)) });
		}

		[Fact]
		public void PlaylistSelectItemRaisesTheRowsItem()
		{
			ListViewPlaylist oList = new ListViewPlaylist();
			MediaItem[] arItems = { new MediaItem("a.mp3"), new MediaItem("b.avi"), new MediaItem("c.mp3") };
			foreach (MediaItem oItem in arItems) oList.Items.Add(new ListViewItem(oItem.Path) { Tag = oItem });
			List<object> arSenders = new List<object>();
			oList.SelectedItemChanged += (s, e) => arSenders.Add(s);

			oList.SelectItem(1, false);
			oList.SelectItem(-1, false);

			Assert.Equal(new object[] { arItems[1], null }, arSenders);
			Assert.Equal(-1, oList.SelectedIndex);

			oList.Items[2].Selected = true;
			oList.Items[0].Selected = true;
			Assert.Equal(new List<int> { 0, 2 }, oList.GetSelectedIndices());
		}

		[Fact]
		public void PanelPromptShowsOnlyWhileChildrenAreHiddenAndClickRaisesClick()
		{
			using (Form oForm = new Form())
			{
				PromptPanel oPanel = new PromptPanel { Dock = DockStyle.Fill };
				Label oChild = new Label { Dock = DockStyle.Fill, BackColor = Color.Black, Visible = false };
				oPanel.Controls.Add(oChild);
				oForm.Controls.Add(oPanel);
				oForm.Show();

				Assert.True(LightPixels(oPanel) > 0);
				oChild.Visible = true;
				Assert.Equal(0, LightPixels(oPanel));

				oChild.Visible = false;
				int nClicks = 0;
				oPanel.Click += (s, e) => nClicks++;
				SendMouse(oPanel, 0x201);
				SendMouse(oPanel, 0x202);
				Assert.Equal(1, nClicks);
			}
		}

		[Fact]
		public void SeekReleaseMovesThePlayer()
		{
			string sPath = WriteWav(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wav"), 2000);
			MELSALIO.Controls.MediaPlayer.Players.MediaPlayer oPlayer = new MELSALIO.Controls.MediaPlayer.Players.MediaPlayer();
			try
			{
				Assert.True(oPlayer.Open(sPath));
				// Paused, the seek leaves the clock standing at the new place.
				Assert.True(oPlayer.Pause());
				ReleasedSeek oSeek = new ReleasedSeek { MediaPlayer = oPlayer, Width = 104 };
				oSeek.Maximum = oPlayer.Duration;

				// The bar runs from x = 2 over 100 pixels, so x = 52 is the middle.
				oSeek.Release(52);

				Assert.InRange(oPlayer.Position, 950, 1050);
			}
			finally
			{
				oPlayer.Close();
				File.Delete(sPath);
			}
		}

		[Fact]
		public void VolumeReleaseSetsTheVolume()
		{
			int nVolume = Volume.GetVolume();
			try
			{
				ReleasedVolume oVolume = new ReleasedVolume { Width = 104 };
				oVolume.Release(52);
				Assert.Equal(32767, Volume.GetVolume());
				Assert.Equal("50%", oVolume.Text);
			}
			finally
			{
				Volume.SetVolume(nVolume);
			}
		}
	
		[Fact]
		public void SearchDropDownStaysOpenWhileTheCursorIsOnItsButton()
		{
			using (Form oForm = new Form())
			{
				ToolStrip oStrip = new ToolStrip();
				MELSALIO.Controls.Strips.ToolStripDropDownButton oButton = new MELSALIO.Controls.Strips.ToolStripDropDownButton { Text = "Search", Control = new TextBox() };
				oStrip.Items.Add(oButton);
				oForm.Controls.Add(oStrip);
				oForm.Show();
				MethodInfo oClosing = oButton.GetType().GetMethod("DropDown_Closing", BindingFlags.Instance | BindingFlags.NonPublic);
				Rectangle rcButton = oStrip.RectangleToScreen(oButton.Bounds);

				ToolStripDropDownClosingEventArgs e = new ToolStripDropDownClosingEventArgs(ToolStripDropDownCloseReason.AppFocusChange);
				Cursor.Position = new Point(rcButton.Left + 2, rcButton.Top + 2);
				oClosing.Invoke(oButton, new object[] { oButton.DropDown, e });
				Assert.True(e.Cancel);

				e = new ToolStripDropDownClosingEventArgs(ToolStripDropDownCloseReason.AppFocusChange);
				Cursor.Position = new Point(rcButton.Right + 50, rcButton.Bottom + 50);
				oClosing.Invoke(oButton, new object[] { oButton.DropDown, e });
				Assert.False(e.Cancel);
			}
		}
	}
}
