namespace MELSALIO.MediaPlayer.Forms.Configuration
{
    partial class ConfigureFormat
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxCompactMode = new System.Windows.Forms.GroupBox();
            this.labelCompactSkinPreview = new System.Windows.Forms.Label();
            this.comboBoxCompactSkin = new System.Windows.Forms.ComboBox();
            this.groupBoxCompactMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxCompactMode
            // 
            this.groupBoxCompactMode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxCompactMode.Controls.Add(this.comboBoxCompactSkin);
            this.groupBoxCompactMode.Controls.Add(this.labelCompactSkinPreview);
            this.groupBoxCompactMode.Location = new System.Drawing.Point(0, 0);
            this.groupBoxCompactMode.Name = "groupBoxCompactMode";
            this.groupBoxCompactMode.Size = new System.Drawing.Size(290, 274);
            this.groupBoxCompactMode.TabIndex = 2;
            this.groupBoxCompactMode.TabStop = false;
            this.groupBoxCompactMode.Text = "Compact Mode";
            // 
            // labelCompactSkinPreview
            // 
            this.labelCompactSkinPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCompactSkinPreview.Location = new System.Drawing.Point(10, 53);
            this.labelCompactSkinPreview.Name = "labelCompactSkinPreview";
            this.labelCompactSkinPreview.Size = new System.Drawing.Size(270, 211);
            this.labelCompactSkinPreview.TabIndex = 2;
            // 
            // comboBoxCompactSkin
            // 
            this.comboBoxCompactSkin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCompactSkin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompactSkin.FormattingEnabled = true;
            this.comboBoxCompactSkin.Location = new System.Drawing.Point(10, 23);
            this.comboBoxCompactSkin.Name = "comboBoxCompactSkin";
            this.comboBoxCompactSkin.Size = new System.Drawing.Size(270, 21);
            this.comboBoxCompactSkin.TabIndex = 1;
            // 
            // ConfigureFormat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxCompactMode);
            this.Name = "ConfigureFormat";
            this.Size = new System.Drawing.Size(290, 274);
            this.groupBoxCompactMode.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxCompactMode;
        private System.Windows.Forms.ComboBox comboBoxCompactSkin;
        private System.Windows.Forms.Label labelCompactSkinPreview;
    }
}
