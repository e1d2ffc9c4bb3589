using System;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using MELSALIO.MediaPlayer.Properties;
using MELSALIO.Classes.Localization;


namespace MELSALIO.MediaPlayer.Forms
{
    #region Form declaration

    public class FormAbout : System.Windows.Forms.Form, ILocalizeWindow
    {
        #region Controls

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelImage;
        private System.Windows.Forms.Label labelAbout;
        private System.Windows.Forms.Label labelProduct;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Construct declaration

        public FormAbout()
        {
            // InitializeComponent must run first, since it creates the labels that the following
            // lines fill in.
            InitializeComponent();
            labelImage.Image = Resources.MediaFile32;
            labelProduct.Text = GetAppName();
            labelAbout.Text = "Version " + GetVersion() + "\r\n";
            labelAbout.Text += GetCopyright() + "\r\n";
            labelAbout.Text += "All rights reserved";
            OnLocalize();
        }

        #endregion

        #region Controls events

        private void buttonClose_Click( object sender, EventArgs e )
        {
            Close();
        }

        #endregion

        #region Localization

        /// <summary>
        /// Only the title and the Close button are localized; the labels keep the texts set in the
        /// constructor.
        /// </summary>
        public void OnLocalize()
        {
            Text = Localizer.Main.Get( "Forms-About-Title", "About" );
            buttonClose.Text = Localizer.Main.Get( "Forms-About-Close", "Close" );
        }

        #endregion

        #region Reflection info

        private string GetVersion()
        {
            try
            {
                return Application.ProductVersion;
            }
            catch
            {
            }
            return "1.6.1";
        }

        private string GetAppName()
        {
            try
            {
                return Application.ProductName;
            }
            catch
            {
            }
            return "MELSALIO-MediaPlayer";
        }

        private string GetCopyright()
        {
            try
            {
                AssemblyCopyrightAttribute copyrightAttribute = Attribute.GetCustomAttribute( Assembly.GetExecutingAssembly(), typeof( AssemblyCopyrightAttribute ) ) as AssemblyCopyrightAttribute;
                return copyrightAttribute.Copyright;
            }
            catch
            {
            }
            return "Copyright © 2010 Northwind Media";
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose( bool disposing )
        {
            // components is never assigned in this class, so only the base disposal runs.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Layout stays suspended while the controls are created and placed, and it resumes once
        /// all of them are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelImage = new System.Windows.Forms.Label();
            this.labelAbout = new System.Windows.Forms.Label();
            this.labelProduct = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonClose.Location = new System.Drawing.Point( 196, 66 );
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size( 75, 23 );
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler( this.buttonClose_Click );
            // 
            // labelImage
            // 
            this.labelImage.Location = new System.Drawing.Point( 6, 6 );
            this.labelImage.Name = "labelImage";
            this.labelImage.Size = new System.Drawing.Size( 36, 36 );
            this.labelImage.TabIndex = 0;
            // 
            // labelAbout
            // 
            this.labelAbout.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.labelAbout.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
            this.labelAbout.Location = new System.Drawing.Point( 49, 22 );
            this.labelAbout.Name = "labelAbout";
            this.labelAbout.Size = new System.Drawing.Size( 223, 41 );
            this.labelAbout.TabIndex = 2;
            this.labelAbout.Text = "Version 0.0.19\r\n" +
                "Copyright © 2008 Northwind Media\r\n" +
                "All rights reserved";
            // 
            // labelProduct
            // 
            this.labelProduct.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.labelProduct.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
            this.labelProduct.Location = new System.Drawing.Point( 49, 7 );
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.Size = new System.Drawing.Size( 223, 15 );
            this.labelProduct.TabIndex = 1;
            this.labelProduct.Text = "MELSALIO-RssTools";
            // 
            // FormAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 278, 96 );
            this.Controls.Add( this.labelProduct );
            this.Controls.Add( this.labelAbout );
            this.Controls.Add( this.labelImage );
            this.Controls.Add( this.buttonClose );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.TopMost = true;
            this.ResumeLayout( false );

        }

        #endregion
    }

    #endregion

}
