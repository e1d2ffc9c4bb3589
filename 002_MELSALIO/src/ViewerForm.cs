using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MELSALIO.Classes.Localization;
using MELSALIO.Controls.Strips;
using MELSALIO.Controls.Strips.Controls;
using MELSALIO.MediaPlayer.Classes;
using MELSALIO.MediaPlayer.Properties;
using MELSALIO.MediaPlayer.Views;

namespace MELSALIO.MediaPlayer.Forms
{
/// <summary>
/// Full screen window.
/// </summary>
public sealed class FormFullScreen : Form, ILocalizeWindow
{
    #region Fields

    private MELSALIO.Controls.MediaPlayer.Players.MediaPlayer pluginView;
    private ViewPlayer playerView;

    private System.ComponentModel.IContainer components;
    private ToolStripCustom transportToolStrip;
    private ToolStripButton playToolStripButton;
    private ToolStripButton pauseToolStripButton;
    private ToolStripButton stopToolStripButton;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripButton exitFullScreenToolStripButton;
    private ToolStripLabel readingLabel;
    private ToolStripButton previousToolStripButton;
    private ToolStripButton nextToolStripButton;
    private Panel videoWindowPanel;
    private ToolStripSeek positionTrackBar;
    private ToolStripLabel volumeLabel;
    private ToolStripVolume volumeTrackBar;
    private ToolStripSeparator toolStripSeparator3;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="FormFullScreen"/> class.
    /// </summary>
    public FormFullScreen()
    {
        this.InitializeComponent();
        // With overflow off, every item stays on the strip, which ResizePositionTrackBar relies on
        // when it gives the leftover width to the position bar.
        this.transportToolStrip.CanOverflow = false;
        this.transportToolStrip.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
        this.KeyDown += this.HandleKeyDown;
        this.MouseMove += this.HandleMouseMove;
        // The form, video panel and toolbar are wired here; the hosted plugin view and its
        // children are wired separately through HookControlEvents.
        this.videoWindowPanel.MouseMove += this.HandleMouseMove;
        this.transportToolStrip.MouseMove += this.HandleMouseMove;
        this.OnLocalize();
    }

    /// <summary>
    /// Relocalize controls.
    /// Function called at construction and when the language changes.
    /// </summary>
    public void OnLocalize()
    {
        this.SuspendLayout();
        try
        {
            // Any failure while reading texts is swallowed and leaves the earlier texts in place;
            // layout is still resized and resumed after the try.
            var locale = Localizer.Main;
            this.exitFullScreenToolStripButton.Text = locale.Get(ResourceStrings.Get(668203181), ResourceStrings.Get(668178054));
            this.exitFullScreenToolStripButton.ToolTipText = locale.Get(ResourceStrings.Get(668203202), ResourceStrings.Get(668176545));
            this.previousToolStripButton.Text = locale.Get(ResourceStrings.Get(668175670), string.Empty);
            this.previousToolStripButton.ToolTipText = locale.Get(ResourceStrings.Get(668175714), ResourceStrings.Get(668172745));
            this.playToolStripButton.Text = locale.Get(ResourceStrings.Get(668175519), string.Empty);
            this.playToolStripButton.ToolTipText = locale.Get(ResourceStrings.Get(668175543), ResourceStrings.Get(668172545));
            this.pauseToolStripButton.Text = locale.Get(ResourceStrings.Get(668175596), string.Empty);
            this.pauseToolStripButton.ToolTipText = locale.Get(ResourceStrings.Get(668175367), ResourceStrings.Get(668172605));
            this.stopToolStripButton.Text = locale.Get(ResourceStrings.Get(668175423), string.Empty);
            this.stopToolStripButton.ToolTipText = locale.Get(ResourceStrings.Get(668175447), ResourceStrings.Get(668172631));
            this.nextToolStripButton.Text = locale.Get(ResourceStrings.Get(668185484), string.Empty);
            this.nextToolStripButton.ToolTipText = locale.Get(ResourceStrings.Get(668185508), ResourceStrings.Get(668172430));
            this.readingLabel.Text = locale.Get(ResourceStrings.Get(668185457), ResourceStrings.Get(668174266));
            this.positionTrackBar.ToolTipText = locale.Get(ResourceStrings.Get(668185261), ResourceStrings.Get(668174312));
            this.volumeLabel.Text = locale.Get(ResourceStrings.Get(668185286), ResourceStrings.Get(668174176));
            this.volumeTrackBar.ToolTipText = locale.Get(ResourceStrings.Get(668185328), ResourceStrings.Get(668174139));
        }
        catch
        {
        }
        // Label texts change item widths, so the position bar is resized again after relocalizing.
        this.ResizePositionTrackBar();
        this.ResumeLayout();
    }

    /// <summary>
    /// Raises the <see cref="Form.Shown"/> event.
    /// </summary>
    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        // Unhooking first means controls already hooked by PlayerSet do not get a second
        // handler, while child controls added since then are now hooked too.
        this.HookControlEvents(this.pluginView, false);
        this.HookControlEvents(this.pluginView, true);
    }

    /// <summary>
    /// Raises the <see cref="Form.Closing"/> event.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {
        // Removing the plugin view before the form closes keeps it out of this form's control
        // tree, so it is not disposed with the form.
        this.PlayerRemove();
        base.OnClosing(e);
    }

    #region Events handlers

    protected void HandleKeyDown(object sender, KeyEventArgs e)
    {
        // Leave fullscreen if user presses one of the following:
        // [Escape], [Alt+Enter], [Alt+F4], [Ctrl+F4], [Alt+X], [Ctrl+X], [Alt+Q], [Ctrl+Q].

        if (e.KeyCode == Keys.Escape ||
            (e.KeyCode == Keys.F4 && e.Alt) ||
            (e.KeyCode == Keys.F4 && e.Control) ||
            (e.KeyCode == Keys.Return && e.Alt) ||
            (e.KeyCode == Keys.X && e.Alt) ||
            (e.KeyCode == Keys.Q && e.Alt) ||
            (e.KeyCode == Keys.X && e.Control) ||
            (e.KeyCode == Keys.Q && e.Control))
        {
            e.Handled = true;
            this.Close();
        }
    }

    protected void HandleMouseMove(object sender, MouseEventArgs e)
    {
        // Show bottom toolbar when the mouse goes to the bottom.
        // Hide the bottom toolbar when the mouse isn't on the toolbar.

        if (!this.transportToolStrip.Visible)
        {
            // check if the mouse is near the borders
            // A 5-pixel band at either edge opens the toolbar. e.Location is in the sender's own
            // coordinates, so it is taken into the form's first.
            System.Drawing.Point p = this.PointToClient(((Control)sender).PointToScreen(e.Location));
            if (p.Y < 5)
            {
                // mouse is at the top
                this.transportToolStrip.Dock = DockStyle.Top;
                // The width is set before ResizePositionTrackBar because that method reads the
                // strip width.
                this.transportToolStrip.Width = this.Width;
                this.ResizePositionTrackBar();
                // Brings the strip above the plugin view, which PlayerSet also brought
                // to front.
                this.transportToolStrip.BringToFront();
                transportToolStrip.Visible = true;
                return;
            }

            if (p.Y > this.Height - 5)
            {
                // mouse is at the bottom
                this.transportToolStrip.Dock = DockStyle.Bottom;
                this.transportToolStrip.Width = this.Width;
                this.ResizePositionTrackBar();
                this.transportToolStrip.BringToFront();
                transportToolStrip.Visible = true;
                return;
            }
        }
        else
        {
            // check if the mouse is on the toolbar
            var source = sender as Control;
            // The sender may be any hooked child, so both the point and the toolbar bounds are
            // compared in screen coordinates.
            System.Drawing.Point screenPoint = source != null ? source.PointToScreen(e.Location) : e.Location;
            System.Drawing.Rectangle toolbarBounds = this.RectangleToScreen(this.transportToolStrip.Bounds);
            if (!toolbarBounds.Contains(screenPoint))
            {
                this.transportToolStrip.Visible = false;
            }
        }
    }

    private void OnPreviousClick(object sender, System.EventArgs e)
    {
        // playerView stays null until PlayerSet runs; until then, clicks do nothing.
        if (this.playerView != null)
        {
            this.playerView.OnPlayerPrevious(sender, e);
        }
    }

    private void OnPlayClick(object sender, System.EventArgs e)
    {
        if (this.playerView != null)
        {
            this.playerView.OnPlayerPlay(sender, e);
        }
    }

    private void OnPauseClick(object sender, System.EventArgs e)
    {
        if (this.playerView != null)
        {
            this.playerView.OnPlayerPause(sender, e);
        }
    }

    private void OnStopClick(object sender, System.EventArgs e)
    {
        if (this.playerView != null)
        {
            this.playerView.OnPlayerStop(sender, e);
        }
    }

    private void OnNextClick(object sender, System.EventArgs e)
    {
        if (this.playerView != null)
        {
            this.playerView.OnPlayerNext(sender, e);
        }
    }

    /// <summary>
    /// Leave full screen.
    /// </summary>
    private void OnExitFullScreenClick(object sender, System.EventArgs e)
    {
        this.Close();
    }

    #endregion

    public void PlayerSet(MELSALIO.Controls.MediaPlayer.Players.MediaPlayer player, ViewPlayer controller)
    {
        try
        {
            this.pluginView = player;
            this.playerView = controller;
            this.positionTrackBar.MediaPlayer = this.pluginView;
            if (this.pluginView != null)
            {
                this.HookControlEvents(this.pluginView, true);
                this.Controls.Add(this.pluginView);
                this.pluginView.Dock = DockStyle.None;
                this.pluginView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                // Example: on a 566x264 form the view is placed at (-1,1) with size 568x262, one
                // pixel past each side and one pixel in from the top and bottom.
                this.pluginView.Location = new System.Drawing.Point(-1, 1);
                this.pluginView.Size = new System.Drawing.Size(this.Width + 2, this.Height - 2);
                this.pluginView.BringToFront();
            }
        }
        catch
        {
        }
    }

    public void PlayerRemove()
    {
        try
        {
            if (this.pluginView != null)
            {
                this.HookControlEvents(this.pluginView, false);
                this.Controls.Remove(this.pluginView);
            }
            // The position bar is unlinked even when no view was attached.
            this.pluginView = null;
            this.positionTrackBar.MediaPlayer = null;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Recurses through all descendants. Controls added later are not covered until this runs
    /// again.
    /// </summary>
    private void HookControlEvents(Control ctr, bool hook)
    {
        if (ctr == null)
        {
            return;
        }

        if (hook)
        {
            // mouse moves + hotkeys
            ctr.KeyDown += this.HandleKeyDown;
            ctr.MouseMove += this.HandleMouseMove;
        }
        else
        {
            ctr.KeyDown -= this.HandleKeyDown;
            ctr.MouseMove -= this.HandleMouseMove;
        }

        for (int i = 0; i < ctr.Controls.Count; i++)
        {
            this.HookControlEvents(ctr.Controls[i], hook);
        }
    }

    private void ResizePositionTrackBar()
    {
        // Example: strip 566 and readingLabel ending at 200 give 566-200-6-41-60-6-96-1 = 156.
        int w = this.transportToolStrip.Width;
        w = w - this.readingLabel.Bounds.Right;
        w = w - this.toolStripSeparator4.Width;
        w = w - this.volumeLabel.Width;
        w = w - this.volumeTrackBar.Width;
        w = w - this.toolStripSeparator3.Width;
        w = w - this.exitFullScreenToolStripButton.Width - 1;
        // The width never drops below 4, even when the strip is narrower than its fixed items.
        w = System.Math.Max(4, w);
        if (w != this.positionTrackBar.Width)
        {
            this.positionTrackBar.Width = w;
        }
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFullScreen));
        this.transportToolStrip = new ToolStripCustom();
        this.previousToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.playToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.pauseToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.stopToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.nextToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.readingLabel = new System.Windows.Forms.ToolStripLabel();
        this.exitFullScreenToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.positionTrackBar = new ToolStripSeek();
        this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
        this.volumeTrackBar = new ToolStripVolume();
        this.volumeLabel = new System.Windows.Forms.ToolStripLabel();
        this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
        this.videoWindowPanel = new System.Windows.Forms.Panel();
        this.transportToolStrip.SuspendLayout();
        this.SuspendLayout();
        //
        // transportToolStrip
        //
        this.transportToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.transportToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.previousToolStripButton,
            this.playToolStripButton,
            this.pauseToolStripButton,
            this.stopToolStripButton,
            this.nextToolStripButton,
            this.toolStripSeparator1,
			this.readingLabel,
            this.exitFullScreenToolStripButton,
            this.positionTrackBar,
            this.toolStripSeparator3,
            this.volumeTrackBar,
            this.volumeLabel,
            this.toolStripSeparator4});
        this.transportToolStrip.Location = new System.Drawing.Point(0, 0);
        this.transportToolStrip.Name = ResourceStrings.Get(668203256);
        this.transportToolStrip.Size = new System.Drawing.Size(566, 25);
        this.transportToolStrip.TabIndex = 0;
        this.transportToolStrip.Visible = false;
        //
        // previousToolStripButton
        //
        this.previousToolStripButton.Image = Resources.PlayerPrev;
        this.previousToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.previousToolStripButton.Name = ResourceStrings.Get(668203009);
        this.previousToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.previousToolStripButton.Click += this.OnPreviousClick;
        //
        // playToolStripButton
        //
        this.playToolStripButton.Image = Resources.PlayerPlay;
        this.playToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.playToolStripButton.Name = ResourceStrings.Get(668203048);
        this.playToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.playToolStripButton.Click += this.OnPlayClick;
        //
        // pauseToolStripButton
        //
        this.pauseToolStripButton.Image = Resources.PlayerPause;
        this.pauseToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.pauseToolStripButton.Name = ResourceStrings.Get(668203071);
        this.pauseToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.pauseToolStripButton.Click += this.OnPauseClick;
        //
        // stopToolStripButton
        //
        this.stopToolStripButton.Image = Resources.PlayerStop;
        this.stopToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.stopToolStripButton.Name = ResourceStrings.Get(668203077);
        this.stopToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.stopToolStripButton.Click += this.OnStopClick;
        //
        // nextToolStripButton
        //
        this.nextToolStripButton.Image = Resources.PlayerNext;
        this.nextToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.nextToolStripButton.Name = ResourceStrings.Get(668203112);
        this.nextToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.nextToolStripButton.Click += this.OnNextClick;
        //
        // toolStripSeparator1
        //
        this.toolStripSeparator1.Name = ResourceStrings.Get(668203135);
        this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
        //
        // readingLabel
        //
        this.readingLabel.Name = ResourceStrings.Get(668204930);
        this.readingLabel.Size = new System.Drawing.Size(44, 22);
        this.readingLabel.Text = ResourceStrings.Get(668174266);
        //
        // exitFullScreenToolStripButton
        //
        this.exitFullScreenToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.exitFullScreenToolStripButton.Image = Resources.ClosePanel;
        this.exitFullScreenToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.exitFullScreenToolStripButton.Name = ResourceStrings.Get(668204970);
        this.exitFullScreenToolStripButton.Size = new System.Drawing.Size(96, 22);
        this.exitFullScreenToolStripButton.Text = ResourceStrings.Get(668178054);
        this.exitFullScreenToolStripButton.ToolTipText = ResourceStrings.Get(668176545);
        this.exitFullScreenToolStripButton.Click += this.OnExitFullScreenClick;
        //
        // positionTrackBar
        //
        this.positionTrackBar.AutoSize = false;
        this.positionTrackBar.Margin = new System.Windows.Forms.Padding(0);
        this.positionTrackBar.Maximum = 0.0D;
        this.positionTrackBar.MediaPlayer = null;
        this.positionTrackBar.Minimum = 0.0D;
        this.positionTrackBar.Name = ResourceStrings.Get(668204977);
        this.positionTrackBar.Size = new System.Drawing.Size(140, 25);
        this.positionTrackBar.Value = 0.0D;
        //
        // toolStripSeparator3
        //
        this.toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.toolStripSeparator3.Name = ResourceStrings.Get(668204998);
        this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
        //
        // volumeTrackBar
        //
        this.volumeTrackBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.volumeTrackBar.AutoSize = false;
        this.volumeTrackBar.Margin = new System.Windows.Forms.Padding(0);
        this.volumeTrackBar.Maximum = 100.0D;
        this.volumeTrackBar.Minimum = 0.0D;
        this.volumeTrackBar.Name = ResourceStrings.Get(668205037);
        this.volumeTrackBar.Size = new System.Drawing.Size(60, 25);
        this.volumeTrackBar.Text = ResourceStrings.Get(668205044);
        this.volumeTrackBar.Value = 43.0D;
        //
        // volumeLabel
        //
        this.volumeLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.volumeLabel.Name = ResourceStrings.Get(668204814);
        this.volumeLabel.Size = new System.Drawing.Size(41, 22);
        this.volumeLabel.Text = ResourceStrings.Get(668174176);
        //
        // toolStripSeparator4
        //
        this.toolStripSeparator4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.toolStripSeparator4.Name = ResourceStrings.Get(668204820);
        this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
        //
        // videoWindowPanel
        //
        this.videoWindowPanel.BackColor = System.Drawing.Color.Black;
        this.videoWindowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.videoWindowPanel.Location = new System.Drawing.Point(0, 0);
        this.videoWindowPanel.Name = ResourceStrings.Get(668204859);
        this.videoWindowPanel.Size = new System.Drawing.Size(566, 264);
        this.videoWindowPanel.TabIndex = 1;
        //
        // FormFullScreen
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(566, 264);
        this.Controls.Add(this.videoWindowPanel);
        this.Controls.Add(this.transportToolStrip);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.Get(668173954))));
        this.Name = ResourceStrings.Get(668204875);
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = ResourceStrings.Get(668176586);
        this.transportToolStrip.ResumeLayout(false);
        this.transportToolStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
}
}
