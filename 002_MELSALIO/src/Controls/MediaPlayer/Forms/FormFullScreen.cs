/*
 * Shows a MediaPlayer control full screen on a black backdrop, with a hidden toolbar for playback,
 * volume and position. PlayerAdd moves the given player into this form and, through SetEvents,
 * hooks the form's key and mouse handlers onto the player and all its child controls, so the exit
 * keys and the edge detection work wherever the pointer is. Moving the pointer within 5 pixels of
 * the top or bottom edge shows the toolbar docked there, and moving off it hides it. A 100 ms
 * timer copies the player's duration and position into the progress bar. Closing the form calls
 * PlayerRemove, which unhooks the handlers and detaches the player.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.Controls.Strips;
using MELSALIO.Controls.MediaPlayer.Mixer;

namespace MELSALIO.Controls.MediaPlayer.Forms
{
	public class FormFullScreen : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripButton toolButtonPlay;
		private System.Windows.Forms.ToolStripButton toolButtonPause;
		private System.Windows.Forms.ToolStripButton toolButtonStop;
		private System.Windows.Forms.ToolStripSeparator toolSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolSeparator2;
		private MELSALIO.Controls.Strips.ToolStripDropDownButton toolButtonVolume;
		private System.Windows.Forms.ToolStripButton toolStripButtonExit;
		private MELSALIO.Controls.MediaPlayer.Mixer.ViewAudioVolume viewAudioVolume1;
		private MELSALIO.Controls.Strips.Controls.ToolStripProgress toolStripProgress;
		private System.Windows.Forms.ToolStripLabel toolStripLabelPosition;
		private System.Windows.Forms.ToolStripButton toolButtonPrevious;
		private System.Windows.Forms.ToolStripButton toolButtonNext;
		private System.Windows.Forms.Panel panelBack;
		private MELSALIO.Controls.Strips.ToolStripCustom toolStripCustom1;
		/// <summary>
		/// Created directly rather than through components, so Dispose disposes it explicitly.
		/// </summary>
		private System.Windows.Forms.Timer m_oTimerPlayback = new Timer();

		/// <summary>
		/// Null before PlayerAdd and after PlayerRemove, so every toolbar handler checks it first.
		/// </summary>
		private MELSALIO.Controls.MediaPlayer.MediaPlayer m_oPlayer;

		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
				m_oTimerPlayback.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFullScreen));
			this.toolStripCustom1 = new MELSALIO.Controls.Strips.ToolStripCustom();
			this.toolButtonPrevious = new System.Windows.Forms.ToolStripButton();
			this.toolButtonPlay = new System.Windows.Forms.ToolStripButton();
			this.toolButtonPause = new System.Windows.Forms.ToolStripButton();
			this.toolButtonStop = new System.Windows.Forms.ToolStripButton();
			this.toolButtonNext = new System.Windows.Forms.ToolStripButton();
			this.toolSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolButtonVolume = new MELSALIO.Controls.Strips.ToolStripDropDownButton();
			this.viewAudioVolume1 = new MELSALIO.Controls.MediaPlayer.Mixer.ViewAudioVolume();
			this.toolSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabelPosition = new System.Windows.Forms.ToolStripLabel();
			this.toolStripProgress = new MELSALIO.Controls.Strips.Controls.ToolStripProgress();
			this.toolStripButtonExit = new System.Windows.Forms.ToolStripButton();
			this.panelBack = new System.Windows.Forms.Panel();
			this.toolStripCustom1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripCustom1
			// 
			this.toolStripCustom1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripCustom1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolButtonPrevious,
            this.toolButtonPlay,
            this.toolButtonPause,
            this.toolButtonStop,
            this.toolButtonNext,
            this.toolSeparator1,
            this.toolButtonVolume,
            this.toolSeparator2,
            this.toolStripLabelPosition,
            this.toolStripProgress,
            this.toolStripButtonExit});
			this.toolStripCustom1.Location = new System.Drawing.Point(0, 0);
			this.toolStripCustom1.Name = "toolStripCustom1";
			this.toolStripCustom1.Size = new System.Drawing.Size(790, 25);
			this.toolStripCustom1.TabIndex = 0;
			this.toolStripCustom1.Text = "toolStripCustom1";
			this.toolStripCustom1.Visible = false;
			// 
			// toolButtonPrevious
			// 
			this.toolButtonPrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolButtonPrevious.Image = global::MELSALIO.Controls.Properties.Resources.PlayerPrev;
			this.toolButtonPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolButtonPrevious.Name = "toolButtonPrevious";
			this.toolButtonPrevious.Size = new System.Drawing.Size(23, 22);
			this.toolButtonPrevious.Text = "Previous";
			this.toolButtonPrevious.Click += new System.EventHandler(this.toolButtonPrevious_Click);
			// 
			// toolButtonPlay
			// 
			this.toolButtonPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolButtonPlay.Image = global::MELSALIO.Controls.Properties.Resources.PlayerPlay;
			this.toolButtonPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolButtonPlay.Name = "toolButtonPlay";
			this.toolButtonPlay.Size = new System.Drawing.Size(23, 22);
			this.toolButtonPlay.Text = "Play";
			this.toolButtonPlay.Click += new System.EventHandler(this.toolButtonPlay_Click);
			// 
			// toolButtonPause
			// 
			this.toolButtonPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolButtonPause.Image = global::MELSALIO.Controls.Properties.Resources.PlayerPause;
			this.toolButtonPause.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolButtonPause.Name = "toolButtonPause";
			this.toolButtonPause.Size = new System.Drawing.Size(23, 22);
			this.toolButtonPause.Text = "Pause";
			this.toolButtonPause.Click += new System.EventHandler(this.toolButtonPause_Click);
			// 
			// toolButtonStop
			// 
			this.toolButtonStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolButtonStop.Image = global::MELSALIO.Controls.Properties.Resources.PlayerStop;
			this.toolButtonStop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolButtonStop.Name = "toolButtonStop";
			this.toolButtonStop.Size = new System.Drawing.Size(23, 22);
			this.toolButtonStop.Text = "Stop";
			this.toolButtonStop.Click += new System.EventHandler(this.toolButtonStop_Click);
			// 
			// toolButtonNext
			// 
			this.toolButtonNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolButtonNext.Image = global::MELSALIO.Controls.Properties.Resources.PlayerNext;
			this.toolButtonNext.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolButtonNext.Name = "toolButtonNext";
			this.toolButtonNext.Size = new System.Drawing.Size(23, 22);
			this.toolButtonNext.Text = "Next";
			this.toolButtonNext.Click += new System.EventHandler(this.toolButtonNext_Click);
			// 
			// toolSeparator1
			// 
			this.toolSeparator1.Name = "toolSeparator1";
			this.toolSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolButtonVolume
			// 
			this.toolButtonVolume.Control = this.viewAudioVolume1;
			this.toolButtonVolume.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolButtonVolume.Image = ((System.Drawing.Image)(resources.GetObject("toolButtonVolume.Image")));
			this.toolButtonVolume.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolButtonVolume.Name = "toolButtonVolume";
			this.toolButtonVolume.Size = new System.Drawing.Size(55, 22);
			this.toolButtonVolume.Text = "Volume";
			this.toolButtonVolume.ToolTipText = "View and change audio volume";
			// 
			// viewAudioVolume1
			// 
			this.viewAudioVolume1.BackColor = System.Drawing.SystemColors.Menu;
			this.viewAudioVolume1.ConfigureMixer = true;
			this.viewAudioVolume1.Location = new System.Drawing.Point(3, 5);
			this.viewAudioVolume1.MaximumSize = new System.Drawing.Size(233, 55);
			this.viewAudioVolume1.MinimumSize = new System.Drawing.Size(233, 55);
			this.viewAudioVolume1.Name = "viewAudioVolume1";
			this.viewAudioVolume1.Size = new System.Drawing.Size(233, 55);
			this.viewAudioVolume1.TabIndex = 8;
			// 
			// toolSeparator2
			// 
			this.toolSeparator2.Name = "toolSeparator2";
			this.toolSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripLabelPosition
			// 
			this.toolStripLabelPosition.Name = "toolStripLabelPosition";
			this.toolStripLabelPosition.Size = new System.Drawing.Size(44, 22);
			this.toolStripLabelPosition.Text = "Position";
			// 
			// toolStripProgress
			// 
			this.toolStripProgress.AutoSize = false;
			this.toolStripProgress.Margin = new System.Windows.Forms.Padding(0);
			this.toolStripProgress.Maximum = 100;
			this.toolStripProgress.Minimum = 0;
			this.toolStripProgress.Name = "toolStripProgress";
			this.toolStripProgress.Size = new System.Drawing.Size(400, 25);
			this.toolStripProgress.Value = 0;
			// 
			// toolStripButtonExit
			// 
			this.toolStripButtonExit.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripButtonExit.Image = global::MELSALIO.Controls.Properties.Resources.ClosePanel;
			this.toolStripButtonExit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonExit.Name = "toolStripButtonExit";
			this.toolStripButtonExit.Size = new System.Drawing.Size(100, 22);
			this.toolStripButtonExit.Text = "Exit Full Screen";
			this.toolStripButtonExit.ToolTipText = "Exit fullscreen mode";
			this.toolStripButtonExit.Click += new System.EventHandler(this.toolStripButtonExit_Click);
			// 
			// panelBack
			// 
			this.panelBack.BackColor = System.Drawing.Color.Black;
			this.panelBack.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBack.Location = new System.Drawing.Point(0, 0);
			this.panelBack.Name = "panelBack";
			this.panelBack.Size = new System.Drawing.Size(790, 574);
			this.panelBack.TabIndex = 1;
			// 
			// FormFullScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(790, 574);
			this.Controls.Add(this.panelBack);
			this.Controls.Add(this.toolStripCustom1);
			this.Name = "FormFullScreen";
			this.ShowInTaskbar = false;
			this.Text = "FormFullScreen";
			this.toolStripCustom1.ResumeLayout(false);
			this.toolStripCustom1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public FormFullScreen()
		{
			InitializeComponent();
			viewAudioVolume1.ConfigureMixer = true;

			// hook events
			this.KeyDown += new KeyEventHandler(OnKeyDown);
			this.MouseMove += new MouseEventHandler(OnMouseMove);
			// The panel fills the client area and receives most mouse moves, so it needs the same
			// handler as the form.
			panelBack.MouseMove += new MouseEventHandler(OnMouseMove);
			// Moving the slider seeks the player through toolStripProgress_ValueChanged.
			toolStripProgress.ValueChanged += new EventHandler(toolStripProgress_ValueChanged);

			// playback timer
			m_oTimerPlayback.Interval = 100;
			m_oTimerPlayback.Enabled = true;
			m_oTimerPlayback.Tick += new EventHandler(timerPlayback_Tick);
		}

		/// <summary>
		/// Detaches the player first, so its controls no longer call into this form.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// player
			PlayerRemove();
			
			// base
			base.OnClosing (e);
		}

		protected void OnKeyDown(object sender, KeyEventArgs e)
		{
			// Escape or any of these Alt or Ctrl combinations leaves full screen.
			if ( (e.KeyCode == Keys.Escape) 
				|| (e.KeyCode == Keys.F4 && e.Alt) 
				|| (e.KeyCode == Keys.F4 && e.Control) 
				|| (e.KeyCode == Keys.Return && e.Alt) 
				|| (e.KeyCode == Keys.X && e.Alt) 
				|| (e.KeyCode == Keys.Q && e.Alt) 
				|| (e.KeyCode == Keys.X && e.Control) 
				|| (e.KeyCode == Keys.Q && e.Control) 
				)
			{
				e.Handled = true;
				this.Close();
			}
		}

		/// <summary>
		/// e.Location is relative to sender, which may be the form, the backdrop panel or any
		/// control inside the player; the edge tests use it unconverted.
		/// </summary>
		protected void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (this.toolStripCustom1.Visible == false)
			{
				// on for top location?
				if (e.Location.Y < 5)	
				{
					this.toolStripCustom1.Dock = DockStyle.Top;
					this.toolStripCustom1.Width = this.Width;
					// Stretches the progress bar across the gap between the position label and the
					// right-aligned Exit button, minus 2 pixels, using their current bounds.
					this.toolStripProgress.Width = this.toolStripButtonExit.Bounds.Left - this.toolStripLabelPosition.Bounds.Right - 2;
					this.toolStripCustom1.BringToFront();
					this.toolStripCustom1.Visible = true;
					return;
				}

				// on for bottom location?
				if (e.Location.Y > this.Height - 5)	
				{
					// Same layout as the top case, but docked at the bottom.
					this.toolStripCustom1.Dock = DockStyle.Bottom;
					this.toolStripCustom1.Width = this.Width;
					this.toolStripProgress.Width = this.toolStripButtonExit.Bounds.Left - this.toolStripLabelPosition.Bounds.Right - 2;
					this.toolStripCustom1.BringToFront();
					this.toolStripCustom1.Visible = true;
					return;
				}
			}
			else
			{
				// on to visible toolstrip? The bounds and the point are compared on the screen.
				Rectangle r = this.RectangleToScreen(this.toolStripCustom1.Bounds);
				// Both the rectangle and the pointer are converted to screen coordinates, because
				// the pointer position comes from whichever control raised the event.
				if (r.Contains(((Control)sender).PointToScreen(e.Location)))
				{
					return;
				
				}	
				// off?
				this.toolStripCustom1.Visible = false;
			}
		}

		private void toolButtonPrevious_Click(object sender, EventArgs e)
		{
			if(m_oPlayer != null)
			{
				m_oPlayer.PlayPrevious();
			}
		}

		private void toolButtonPlay_Click(object sender, EventArgs e)
		{
			if(m_oPlayer != null)
			{
				m_oPlayer.PlayPlay();	
			}
		}

		private void toolButtonPause_Click(object sender, EventArgs e)
		{
			if(m_oPlayer != null)
			{
				m_oPlayer.PlayPause();
			}
		}

		private void toolButtonStop_Click(object sender, EventArgs e)
		{
			if(m_oPlayer != null)
			{
				m_oPlayer.PlayStop();
			}
		}

		private void toolButtonNext_Click(object sender, EventArgs e)
		{
			if(m_oPlayer != null)
			{
				m_oPlayer.PlayNext();
			}
		}

		private void toolStripButtonExit_Click(object sender, EventArgs e)
		{
			Close ();		
		}

		private void toolStripProgress_ValueChanged(object sender, EventArgs e)
		{
			if(m_oPlayer != null)
			{
				// Passes the slider value to the player in the same units the timer reads from
				// PlaybackPosition.
				m_oPlayer.PlaybackPosition = this.toolStripProgress.Value;
			}
		}

		private void timerPlayback_Tick(object sender, EventArgs e)
		{
			// update cue progress, while on?
			if (this.Visible == false)
			{
				return;
			}

			if(m_oPlayer != null)
			{
				// update slider
				this.toolStripProgress.Minimum = 0;
				// The player's duration becomes the slider range and is read as milliseconds
				// below.
				this.toolStripProgress.Maximum = m_oPlayer.PlaybackDuration;
				this.toolStripProgress.Value = m_oPlayer.PlaybackPosition;

				// playback info
				TimeSpan timeDuration = TimeSpan.FromMilliseconds(this.toolStripProgress.Maximum);
				TimeSpan timePosition = TimeSpan.FromMilliseconds(this.toolStripProgress.Value);
				string sInfo = "";
				// Times over one hour print as hh:mm:ss and others as total minutes and seconds.
				// For example, 75000 ms gives "01:15", exactly 3600000 ms is not over one hour and
				// gives "60:00", and 3900000 ms gives "01:05:00".
				if (timePosition.TotalHours > 1)
				{
					sInfo += ((int)timePosition.TotalHours).ToString("00") + ":" + timePosition.Minutes.ToString("00") + ":" + timePosition.Seconds.ToString("00");
				}
				else
				{
					sInfo += ((int)timePosition.TotalMinutes).ToString("00") + ":" + timePosition.Seconds.ToString("00");
				}
				sInfo += " of ";
				if (timeDuration.TotalHours > 1)
				{
					sInfo += ((int)timeDuration.TotalHours).ToString("00") + ":" + timeDuration.Minutes.ToString("00") + ":" + timeDuration.Seconds.ToString("00");
				}
				else
				{
					sInfo += ((int)timeDuration.TotalMinutes).ToString("00") + ":" + timeDuration.Seconds.ToString("00");
				}
				// The time text goes on the progress bar, not on the position label.
				this.toolStripProgress.Text = sInfo;
			}
		}

		public void PlayerAdd(MediaPlayer oPlayer)
		{
			// take over the given media player and show it full screen
			try
			{
				this.m_oPlayer = oPlayer;
				if(this.m_oPlayer != null)
				{
					// hook events and add
					SetEvents(this.m_oPlayer, true);
					// Adding the control here takes it out of any previous parent.
					this.Controls.Add(this.m_oPlayer);
					this.m_oPlayer.Dock = DockStyle.None;
					this.m_oPlayer.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom | AnchorStyles.Top;
					// Sits one pixel past the left and right edges and one pixel inside the top
					// and bottom. All four anchors keep that margin as the form resizes.
					this.m_oPlayer.Location = new Point(-1, 1);
					this.m_oPlayer.Size = new Size(this.Width + 2, this.Height - 2);
					// Lifts the player above the black panel; the toolbar is brought to the front
					// again each time it is shown.
					this.m_oPlayer.BringToFront();
				}
			}
			catch
			{
			}
		}
		
		public void PlayerRemove()
		{
			// remove what we added
			try
			{
				if (m_oPlayer != null)
				{
					SetEvents(this.m_oPlayer, false);
					this.Controls.Remove(this.m_oPlayer);
				}
				// Cleared even when no player was set, so a second call does nothing.
				this.m_oPlayer = null;

			}
			catch 
			{
			}
		}

		/// <summary>
		/// Adds or removes the form's key and mouse handlers on oControl and then recursively on
		/// each child. Removal with a new delegate works because delegates to the same method and
		/// target compare equal. Only controls present at the time of the call are covered.
		/// </summary>
		private void SetEvents(Control oControl, bool bSet)
		{
			if (oControl == null)
			{
				return;
			}

			// set events and properties
			if (bSet)
			{
				oControl.KeyDown += new KeyEventHandler(OnKeyDown);
				oControl.MouseMove += new MouseEventHandler(OnMouseMove);
			}
			else
			{
				oControl.KeyDown -= new KeyEventHandler(OnKeyDown);
				oControl.MouseMove -= new MouseEventHandler(OnMouseMove);
			}

			// do controls in this control
			for (int n = 0; n < oControl.Controls.Count; n++)
			{
				SetEvents(oControl.Controls[n], bSet);
			}
		}
	}
}
