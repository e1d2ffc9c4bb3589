/*
 * A user control with four check boxes, each mirroring one boolean setting on SettingsHost.AppHP
 * (Avi, Rt, Mp, Sm). The constructor copies the stored values into the boxes and then hooks
 * CheckedChanged handlers that write each new state back, so a setting changes as soon as the user
 * clicks. RefreshLocalizedText, from IWindowListener, replaces every caption with a translated
 * string and passes the designer's English text as the second argument.
 */
using System;
using System.Windows.Forms;

public sealed class SettingsPanel : System.Windows.Forms.UserControl, IWindowListener
{
	private System.Windows.Forms.GroupBox grpSubTitleSearch;
	private System.Windows.Forms.CheckBox chk1;
	private System.Windows.Forms.CheckBox chk2;
	private System.Windows.Forms.CheckBox chk3;
	private System.Windows.Forms.CheckBox chk4;
	private System.Windows.Forms.Label lblSubTitles;
	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;
	/// <summary>
	/// Set to true while the constructor copies stored settings into the boxes; every
	/// CheckedChanged handler skips its write-back while it is set.
	/// </summary>
	private bool loading = false;

	public SettingsPanel()
	{
		// This call is required by the Windows.Forms Designer.
		InitializeComponent();

		loading = true;

		// The designer checks all four boxes, so these lines replace that default with the stored
		// values.
		chk1.Checked = SettingsHost.AppHP.Avi;
		chk2.Checked = SettingsHost.AppHP.Rt;
		chk3.Checked = SettingsHost.AppHP.Mp;
		chk4.Checked = SettingsHost.AppHP.Sm;

		// Handlers are attached only after the initial values are set, so those assignments never
		// reach the settings.
		chk1.CheckedChanged += new EventHandler(chk1_CheckedChanged);
		chk2.CheckedChanged += new EventHandler(chk2_CheckedChanged);
		chk3.CheckedChanged += new EventHandler(chk3_CheckedChanged);
		chk4.CheckedChanged += new EventHandler(chk4_CheckedChanged);

		loading = false;
	}

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Component Designer generated code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.grpSubTitleSearch = new System.Windows.Forms.GroupBox();
		this.lblSubTitles = new System.Windows.Forms.Label();
		this.chk4 = new System.Windows.Forms.CheckBox();
		this.chk3 = new System.Windows.Forms.CheckBox();
		this.chk2 = new System.Windows.Forms.CheckBox();
		this.chk1 = new System.Windows.Forms.CheckBox();
		this.grpSubTitleSearch.SuspendLayout();
		this.SuspendLayout();
		// 
		// grpSubTitleSearch
		// 
		this.grpSubTitleSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.grpSubTitleSearch.Controls.Add(this.lblSubTitles);
		this.grpSubTitleSearch.Controls.Add(this.chk4);
		this.grpSubTitleSearch.Controls.Add(this.chk3);
		this.grpSubTitleSearch.Controls.Add(this.chk2);
		this.grpSubTitleSearch.Controls.Add(this.chk1);
		this.grpSubTitleSearch.Location = new System.Drawing.Point(0, 0);
		this.grpSubTitleSearch.Name = "grpSubTitleSearch";
		this.grpSubTitleSearch.Size = new System.Drawing.Size(290, 306);
		this.grpSubTitleSearch.TabIndex = 0;
		this.grpSubTitleSearch.TabStop = false;
		this.grpSubTitleSearch.Text = "Subtitles";
		// 
		// lblSubTitles
		// 
		this.lblSubTitles.AutoSize = true;
		this.lblSubTitles.Location = new System.Drawing.Point(6, 24);
		this.lblSubTitles.Name = "lblSubTitles";
		this.lblSubTitles.Size = new System.Drawing.Size(193, 13);
		this.lblSubTitles.TabIndex = 9;
		this.lblSubTitles.Text = "Also Search for subtitles in these formats";
		// 
		// chk4
		// 
		this.chk4.AutoSize = true;
		this.chk4.Checked = true;
		this.chk4.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chk4.Location = new System.Drawing.Point(17, 111);
		this.chk4.Name = "chk4";
		this.chk4.Size = new System.Drawing.Size(230, 17);
		this.chk4.TabIndex = 8;
		this.chk4.Text = "Spruce Subtitles (SUBV + SRT)";
		this.chk4.UseVisualStyleBackColor = true;
		// 
		// chk3
		// 
		this.chk3.AutoSize = true;
		this.chk3.Checked = true;
		this.chk3.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chk3.Location = new System.Drawing.Point(17, 90);
		this.chk3.Name = "chk3";
		this.chk3.Size = new System.Drawing.Size(227, 17);
		this.chk3.TabIndex = 7;
		this.chk3.Text = "Media Player Subtitles (Requires MSDVD)";
		this.chk3.UseVisualStyleBackColor = true;
		// 
		// chk2
		// 
		this.chk2.AutoSize = true;
		this.chk2.Checked = true;
		this.chk2.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chk2.Location = new System.Drawing.Point(17, 69);
		this.chk2.Name = "chk2";
		this.chk2.Size = new System.Drawing.Size(224, 17);
		this.chk2.TabIndex = 6;
		this.chk2.Text = "RealMedia Subtitles (Requires RV10)";
		this.chk2.UseVisualStyleBackColor = true;
		// 
		// chk1
		// 
		this.chk1.AutoSize = true;
		this.chk1.Checked = true;
		this.chk1.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chk1.Location = new System.Drawing.Point(17, 48);
		this.chk1.Name = "chk1";
		this.chk1.Size = new System.Drawing.Size(221, 17);
		this.chk1.TabIndex = 5;
		this.chk1.Text = "AVI subtitles (Requires ffdshow audio!)";
		this.chk1.UseVisualStyleBackColor = true;
		// 
		// SettingsPanel
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.grpSubTitleSearch);
		this.Name = "ucSubTitles";
		this.Size = new System.Drawing.Size(290, 306);
		this.grpSubTitleSearch.ResumeLayout(false);
		this.grpSubTitleSearch.PerformLayout();
		this.ResumeLayout(false);

	}
	#endregion


	#region IWindowListener Members

	public void RefreshLocalizedText() {
		grpSubTitleSearch.Text = AppHost.Util.GetTranslation("Subtitles", "Subtitles");
		// Each key is the English caption with spaces and punctuation turned into underscores.
		lblSubTitles.Text = AppHost.Util.GetTranslation("Also_Search_for_subtitles_in_these_formats", "Also Search for subtitles in these formats");
		chk1.Text = AppHost.Util.GetTranslation("AVI_subtitles__Requires_ffdshow_audio_", "AVI subtitles (Requires ffdshow audio!)");
		chk2.Text = AppHost.Util.GetTranslation("RealMedia_Subtitles__Requires_RV10_", "RealMedia Subtitles (Requires RV10)");
		chk3.Text = AppHost.Util.GetTranslation("Media_Player_Subtitles__Requires_MSDVD_", "Media Player Subtitles (Requires MSDVD)");
		chk4.Text = AppHost.Util.GetTranslation("Spruce_Subtitles__SUBV___SRT_", "Spruce Subtitles (SUBV + SRT)");
	}

	#endregion

	/// <summary>
	/// Each handler copies its box's new state into the matching AppHP property.
	/// </summary>
	private void chk1_CheckedChanged(object sender, EventArgs e)
	{
		if (!loading)
			SettingsHost.AppHP.Avi = chk1.Checked;
	}

	private void chk2_CheckedChanged(object sender, EventArgs e)
	{
		if (!loading)
			SettingsHost.AppHP.Rt = chk2.Checked;
	}

	private void chk3_CheckedChanged(object sender, EventArgs e)
	{
		if (!loading)
			SettingsHost.AppHP.Mp = chk3.Checked;
	}

	private void chk4_CheckedChanged(object sender, EventArgs e)
	{
		if (!loading)
			SettingsHost.AppHP.Sm = chk4.Checked;
	}
}
