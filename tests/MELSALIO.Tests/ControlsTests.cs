using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MELSALIO.Classes.VolumeControl;
using MELSALIO.Controls.Strips.Controls;
using Xunit;
using static MELSALIO.Tests.TestMedia;

namespace MELSALIO.Tests
{
	public class ControlsTests
	{
		class ClickStrip : ToolStrip
		{
			/// <summary>
			/// Clicks the item nX pixels from its left edge as the mouse does: the cursor is there,
			/// and the strip hands its events on to the item.
			/// </summary>
			public void ClickAt(ToolStripItem oItem, int nX)
			{
				Point pt = new Point(oItem.Bounds.Left + nX, oItem.Bounds.Top + oItem.Height / 2);
				Cursor.Position = PointToScreen(pt);
				OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, pt.X, pt.Y, 0));
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
			}
		}

		/// <summary>
		/// Lays the bar out 104 pixels wide behind a button, as the player's strips do, and clicks
		/// it at nX: the bar runs from x = 2 over 100 pixels.
		/// </summary>
		static void ClickBar(ToolStripProgress oBar, int nX)
		{
			using (Form oForm = new Form())
			{
				ClickStrip oStrip = new ClickStrip();
				oBar.AutoSize = false;
				oBar.Size = new Size(104, 25);
				oStrip.Items.AddRange(new ToolStripItem[] { new ToolStripButton("Play"), oBar });
				oForm.Controls.Add(oStrip);
				oForm.Show();
				oStrip.ClickAt(oBar, nX);
			}
		}

		[Fact]
		public void SeekBarClickMovesThePlayer()
		{
			string sPath = WriteWav(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wav"), 2000);
			MELSALIO.Controls.MediaPlayer.Players.MediaPlayer oPlayer = new MELSALIO.Controls.MediaPlayer.Players.MediaPlayer();
			try
			{
				Assert.True(oPlayer.Open(sPath));
				// Paused, the seek leaves the clock standing at the new place.
				Assert.True(oPlayer.Pause());
				ToolStripSeek oSeek = new ToolStripSeek { MediaPlayer = oPlayer };
				oSeek.Maximum = oPlayer.Duration;

				ClickBar(oSeek, 52);

				Assert.InRange(oPlayer.Position, 950, 1050);
			}
			finally
			{
				oPlayer.Close();
				File.Delete(sPath);
			}
		}

		[Fact]
		public void VolumeBarClickSetsTheVolume()
		{
			int nVolume = Volume.GetVolume();
			try
			{
				ToolStripVolume oVolume = new ToolStripVolume();
				ClickBar(oVolume, 27);
				Assert.Equal(16383, Volume.GetVolume());
				Assert.Equal("25%", oVolume.Text);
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
