namespace MELSALIO.MediaPlayer.Views
{
	partial class ViewLibrary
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
            this.components = new System.ComponentModel.Container();
            this.listViewItems = new MELSALIO.MediaPlayer.Controls.ListViewLibrary();
            this.contextMenuLibrary = new MELSALIO.Controls.Strips.ContextMenuStripCustom(this.components);
            this.contextLibraryPlaylistOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.contextLibraryPlaylistAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.contextLibrarySep1 = new System.Windows.Forms.ToolStripSeparator();
            this.contextLibraryAddFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.contextLibraryAddFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.contextLibrarySep2 = new System.Windows.Forms.ToolStripSeparator();
            this.contextLibraryRemoveSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.contextLibraryRemoveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.contextLibrarySep3 = new System.Windows.Forms.ToolStripSeparator();
            this.contextLibraryProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.labelNoItems = new System.Windows.Forms.Label();
            this.contextMenuLibrary.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewItems
            // 
            this.listViewItems.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewItems.FullRowSelect = true;
            this.listViewItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewItems.HideSelection = false;
            this.listViewItems.Location = new System.Drawing.Point(0, 1);
            this.listViewItems.Name = "listViewItems";
            this.listViewItems.ShowGroups = false;
            this.listViewItems.Size = new System.Drawing.Size(500, 298);
            this.listViewItems.TabIndex = 10;
            this.listViewItems.UseCompatibleStateImageBehavior = false;
            this.listViewItems.View = System.Windows.Forms.View.Details;
            // 
            // contextMenuLibrary
            // 
            this.contextMenuLibrary.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextLibraryPlaylistOpen,
            this.contextLibraryPlaylistAdd,
            this.contextLibrarySep1,
            this.contextLibraryAddFiles,
            this.contextLibraryAddFolder,
            this.contextLibrarySep2,
            this.contextLibraryRemoveSelected,
            this.contextLibraryRemoveAll,
            this.contextLibrarySep3,
            this.contextLibraryProperties});
            this.contextMenuLibrary.Name = "contextMenuStrip1";
            this.contextMenuLibrary.Size = new System.Drawing.Size(236, 198);
            // 
            // contextLibraryPlaylistOpen
            // 
            this.contextLibraryPlaylistOpen.Image = global::MELSALIO.MediaPlayer.Properties.Resources.PlayerPlay;
            this.contextLibraryPlaylistOpen.Name = "contextLibraryPlaylistOpen";
            this.contextLibraryPlaylistOpen.Size = new System.Drawing.Size(235, 22);
            this.contextLibraryPlaylistOpen.Text = "Play selected files";
            // 
            // contextLibraryPlaylistAdd
            // 
            this.contextLibraryPlaylistAdd.Image = global::MELSALIO.MediaPlayer.Properties.Resources.Add16;
            this.contextLibraryPlaylistAdd.Name = "contextLibraryPlaylistAdd";
            this.contextLibraryPlaylistAdd.Size = new System.Drawing.Size(235, 22);
            this.contextLibraryPlaylistAdd.Text = "Add selected files to Playlist";
            // 
            // contextLibrarySep1
            // 
            this.contextLibrarySep1.Name = "contextLibrarySep1";
            this.contextLibrarySep1.Size = new System.Drawing.Size(232, 6);
            // 
            // contextLibraryAddFiles
            // 
            this.contextLibraryAddFiles.Image = global::MELSALIO.MediaPlayer.Properties.Resources.AddFile16;
            this.contextLibraryAddFiles.Name = "contextLibraryAddFiles";
            this.contextLibraryAddFiles.Size = new System.Drawing.Size(235, 22);
            this.contextLibraryAddFiles.Text = "Add files to Library...";
            // 
            // contextLibraryAddFolder
            // 
            this.contextLibraryAddFolder.Image = global::MELSALIO.MediaPlayer.Properties.Resources.AddFolder16;
            this.contextLibraryAddFolder.Name = "contextLibraryAddFolder";
            this.contextLibraryAddFolder.Size = new System.Drawing.Size(235, 22);
            this.contextLibraryAddFolder.Text = "Add folder to Library...";
            // 
            // contextLibrarySep2
            // 
            this.contextLibrarySep2.Name = "contextLibrarySep2";
            this.contextLibrarySep2.Size = new System.Drawing.Size(232, 6);
            // 
            // contextLibraryRemoveSelected
            // 
            this.contextLibraryRemoveSelected.Image = global::MELSALIO.MediaPlayer.Properties.Resources.DeleteFile16;
            this.contextLibraryRemoveSelected.Name = "contextLibraryRemoveSelected";
            this.contextLibraryRemoveSelected.Size = new System.Drawing.Size(235, 22);
            this.contextLibraryRemoveSelected.Text = "Remove selected files from Library";
            // 
            // contextLibraryRemoveAll
            // 
            this.contextLibraryRemoveAll.Image = global::MELSALIO.MediaPlayer.Properties.Resources.DeleteAllFiles16;
            this.contextLibraryRemoveAll.Name = "contextLibraryRemoveAll";
            this.contextLibraryRemoveAll.Size = new System.Drawing.Size(235, 22);
            this.contextLibraryRemoveAll.Text = "Remove all files from Library";
            // 
            // contextLibrarySep3
            // 
            this.contextLibrarySep3.Name = "contextLibrarySep3";
            this.contextLibrarySep3.Size = new System.Drawing.Size(232, 6);
            // 
            // contextLibraryProperties
            // 
            this.contextLibraryProperties.Image = global::MELSALIO.MediaPlayer.Properties.Resources.Properties;
            this.contextLibraryProperties.Name = "contextLibraryProperties";
            this.contextLibraryProperties.Size = new System.Drawing.Size(235, 22);
            this.contextLibraryProperties.Text = "Properties...";
            // 
            // labelNoItems
            // 
            this.labelNoItems.BackColor = System.Drawing.SystemColors.Window;
            this.labelNoItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNoItems.Location = new System.Drawing.Point(0, 1);
            this.labelNoItems.Name = "labelNoItems";
            this.labelNoItems.Size = new System.Drawing.Size(500, 298);
            this.labelNoItems.TabIndex = 11;
            this.labelNoItems.Text = "No media files found";
            this.labelNoItems.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ViewLibrary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelNoItems);
            this.Controls.Add(this.listViewItems);
            this.Name = "ViewLibrary";
            this.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.Size = new System.Drawing.Size(500, 300);
            this.contextMenuLibrary.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private MELSALIO.MediaPlayer.Controls.ListViewLibrary listViewItems;
        private MELSALIO.Controls.Strips.ContextMenuStripCustom contextMenuLibrary;
        private System.Windows.Forms.ToolStripMenuItem contextLibraryAddFiles;
        private System.Windows.Forms.ToolStripMenuItem contextLibraryAddFolder;
        private System.Windows.Forms.ToolStripSeparator contextLibrarySep1;
        private System.Windows.Forms.ToolStripMenuItem contextLibraryRemoveSelected;
        private System.Windows.Forms.ToolStripMenuItem contextLibraryRemoveAll;
        private System.Windows.Forms.ToolStripSeparator contextLibrarySep2;
        private System.Windows.Forms.ToolStripMenuItem contextLibraryProperties;
        private System.Windows.Forms.ToolStripMenuItem contextLibraryPlaylistOpen;
        private System.Windows.Forms.ToolStripMenuItem contextLibraryPlaylistAdd;
        private System.Windows.Forms.ToolStripSeparator contextLibrarySep3;
        private System.Windows.Forms.Label labelNoItems;

    }
}
