#region Using Directives

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UICommon;

#endregion

namespace Evvetia.Voice.Client.Core.Wizard.View
{
	partial class FullPackageFileSelector
    {
	    private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Disk A", 0);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Disk C", 1);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FullPackageFileSelector));
            this.pn_Disks = new System.Windows.Forms.Panel();
            this.viewdisk = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.pn_Commands = new System.Windows.Forms.Panel();
            this.bt_Ok = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this._btnSeletDisk = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this._icFiles = new UICommon.ItemsContainer();
            this.pn_Disks.SuspendLayout();
            this.pn_Commands.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pn_Disks
            // 
            this.pn_Disks.AutoScroll = true;
            this.pn_Disks.Controls.Add(this.viewdisk);
            this.pn_Disks.Controls.Add(this.label1);
            this.pn_Disks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pn_Disks.Location = new System.Drawing.Point(5, 0);
            this.pn_Disks.Name = "pn_Disks";
            this.pn_Disks.Size = new System.Drawing.Size(540, 93);
            this.pn_Disks.TabIndex = 0;
            // 
            // viewdisk
            // 
            this.viewdisk.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2});
            this.viewdisk.LargeImageList = this.imageList1;
            this.viewdisk.Location = new System.Drawing.Point(0, 16);
            this.viewdisk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewdisk.HideSelection = false;
            this.viewdisk.MultiSelect = false;
            this.viewdisk.Name = "viewdisk";
            this.viewdisk.Size = new System.Drawing.Size(540, 77);
            this.viewdisk.SmallImageList = this.imageList1;
            this.viewdisk.TabIndex = 9;
            this.viewdisk.UseCompatibleStateImageBehavior = false;
            this.viewdisk.View = System.Windows.Forms.View.SmallIcon;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "diskGreen_24.png");
            this.imageList1.Images.SetKeyName(1, "diskRed_24.png");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.label1.Size = new System.Drawing.Size(323, 16);
            this.label1.TabIndex = 3;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Text = "Выберите флеш-накопитель для загрузки интернет-пакета";
            // 
            // pn_Commands
            // 
            this.pn_Commands.Controls.Add(this.bt_Ok);
            this.pn_Commands.Controls.Add(this.bt_Cancel);
            this.pn_Commands.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pn_Commands.Location = new System.Drawing.Point(5, 449);
            this.pn_Commands.Name = "pn_Commands";
            this.pn_Commands.Padding = new System.Windows.Forms.Padding(0, 0, 22, 0);
            this.pn_Commands.Size = new System.Drawing.Size(540, 33);
            this.pn_Commands.TabIndex = 9;
            // 
            // bt_Ok
            // 
            this.bt_Ok.BackColor = System.Drawing.Color.White;
            this.bt_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bt_Ok.Enabled = false;
            this.bt_Ok.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.bt_Ok.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.Ok_24;
            this.bt_Ok.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_Ok.Location = new System.Drawing.Point(0, 0);
            this.bt_Ok.Margin = new System.Windows.Forms.Padding(6);
            this.bt_Ok.Name = "bt_Ok";
            this.bt_Ok.Size = new System.Drawing.Size(127, 33);
            this.bt_Ok.TabIndex = 6;
            this.bt_Ok.UseVisualStyleBackColor = false;
            this.bt_Ok.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_Ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Ok.Text = "Загрузить";
            this.bt_Ok.Click += new System.EventHandler(this.bt_Ok_Click);
            // 
            // bt_Cancel
            // 
            this.bt_Cancel.BackColor = System.Drawing.Color.White;
            this.bt_Cancel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.bt_Cancel.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.redCross_24;
            this.bt_Cancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_Cancel.Location = new System.Drawing.Point(391, 0);
            this.bt_Cancel.Margin = new System.Windows.Forms.Padding(6);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(127, 33);
            this.bt_Cancel.TabIndex = 7;
            this.bt_Cancel.UseVisualStyleBackColor = false;
            this.bt_Cancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.bt_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Cancel.Text = "Отмена";
            this.bt_Cancel.Click += new System.EventHandler(this.bt_Cancel_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._btnSeletDisk);
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(5, 99);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 22, 0);
            this.panel1.Size = new System.Drawing.Size(540, 33);
            this.panel1.TabIndex = 11;
            // 
            // _btnSeletDisk
            // 
            this._btnSeletDisk.BackColor = System.Drawing.Color.White;
            this._btnSeletDisk.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnSeletDisk.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.Ok_24;
            this._btnSeletDisk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnSeletDisk.Location = new System.Drawing.Point(391, 0);
            this._btnSeletDisk.Margin = new System.Windows.Forms.Padding(6);
            this._btnSeletDisk.Name = "_btnSeletDisk";
            this._btnSeletDisk.Size = new System.Drawing.Size(127, 33);
            this._btnSeletDisk.TabIndex = 6;
            this._btnSeletDisk.UseVisualStyleBackColor = false;
            this._btnSeletDisk.Dock = System.Windows.Forms.DockStyle.Right;
            this._btnSeletDisk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnSeletDisk.Text = "Выбрать";
            this._btnSeletDisk.Click += new System.EventHandler(this._btnSeletDisk_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.label3.Location = new System.Drawing.Point(3, 135);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(285, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Интернет-пакеты, найденные на флеш-накопителе:";
            // 
            // _icFiles
            // 
            this._icFiles.DisableSelection = false;
            this._icFiles.Location = new System.Drawing.Point(5, 151);
            this._icFiles.MultiSelect = true;
            this._icFiles.Name = "_icFiles";
            this._icFiles.Size = new System.Drawing.Size(540, 289);
            this._icFiles.TabIndex = 10;
            this._icFiles.VisibleStationCode = false;
            this._icFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // FullPackageFileSelector
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this._icFiles);
            this.Controls.Add(this.pn_Commands);
            this.Controls.Add(this.pn_Disks);
            this.Name = "FullPackageFileSelector";
            this.Size = new System.Drawing.Size(549, 484);
            this.pn_Disks.ResumeLayout(false);
            this.pn_Disks.PerformLayout();
            this.pn_Commands.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
		
		#region Components

		private Panel         pn_Disks;
		private Panel         pn_Commands;
		private Button        bt_Ok;
		private Button        bt_Cancel;
		private Label         label1;
        private ListView      viewdisk;
        private ImageList     imageList1;
		private ItemsContainer _icFiles;
		private Panel panel1;
		private System.Windows.Forms.Button _btnSeletDisk;
		private System.Windows.Forms.Label label3;

		#endregion
    }
}
