namespace Evvetia.Common.MVP.Views
{
    partial class PrepareForCheckEMView
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.lbl_RegionCode = new System.Windows.Forms.Label();
            this.ntb_RegionCode = new Evvetia.Common.Controls.NumericTextBox();
            this.lbl_StationCode = new System.Windows.Forms.Label();
            this.ntb_StationCode = new Evvetia.Common.Controls.NumericTextBox();
            this.btn_SaveStationInfo = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.lbl_EmHeader = new System.Windows.Forms.Label();
            this.lbl_EmName = new System.Windows.Forms.Label();
            this.btn_EmSelector = new System.Windows.Forms.Button();
            this.flp_EmHeader = new System.Windows.Forms.FlowLayoutPanel();
            this.flp_KeyHeader = new System.Windows.Forms.FlowLayoutPanel();
            this.lbl_KeyHeader = new System.Windows.Forms.Label();
            this.lbl_KeyName = new System.Windows.Forms.Label();
            this.btn_KeyUpload = new System.Windows.Forms.Button();
            this.lbl_Information = new System.Windows.Forms.Label();
            this.pn_StationInfo = new System.Windows.Forms.Panel();
            this.openFileDialog1 = new Ookii.Dialogs.WinForms.VistaOpenFileDialog();
            this.flp_DeviceHeader = new System.Windows.Forms.FlowLayoutPanel();
            this.lbl_DeviceHeader = new System.Windows.Forms.Label();
            this.cbb_Devices = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flp_EmHeader.SuspendLayout();
            this.flp_KeyHeader.SuspendLayout();
            this.pn_StationInfo.SuspendLayout();
            this.flp_DeviceHeader.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_RegionCode
            // 
            this.lbl_RegionCode.AutoSize = true;
            this.lbl_RegionCode.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbl_RegionCode.Font = new System.Drawing.Font("Tahoma", 8.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_RegionCode.Location = new System.Drawing.Point(0, 18);
            this.lbl_RegionCode.Margin = new System.Windows.Forms.Padding(4, 4, 4, 6);
            this.lbl_RegionCode.Name = "lbl_RegionCode";
            this.lbl_RegionCode.Padding = new System.Windows.Forms.Padding(3, 4, 0, 0);
            this.lbl_RegionCode.Size = new System.Drawing.Size(109, 21);
            this.lbl_RegionCode.TabIndex = 47;
            this.lbl_RegionCode.Text = "Код региона:";
            this.lbl_RegionCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ntb_RegionCode
            // 
            this.ntb_RegionCode.Dock = System.Windows.Forms.DockStyle.Left;
            this.ntb_RegionCode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ntb_RegionCode.Location = new System.Drawing.Point(109, 18);
            this.ntb_RegionCode.Margin = new System.Windows.Forms.Padding(4);
            this.ntb_RegionCode.MaxLength = 2;
            this.ntb_RegionCode.MaxValue = 0;
            this.ntb_RegionCode.MinimumSize = new System.Drawing.Size(63, 22);
            this.ntb_RegionCode.Name = "ntb_RegionCode";
            this.ntb_RegionCode.NullValue = null;
            this.ntb_RegionCode.Pattern = "00";
            this.ntb_RegionCode.Size = new System.Drawing.Size(63, 26);
            this.ntb_RegionCode.TabIndex = 3;
            this.ntb_RegionCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntb_RegionCode.Value = 0;
            this.ntb_RegionCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ntb_RegionCode_KeyPress);
            // 
            // lbl_StationCode
            // 
            this.lbl_StationCode.AutoSize = true;
            this.lbl_StationCode.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbl_StationCode.Font = new System.Drawing.Font("Tahoma", 8.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_StationCode.Location = new System.Drawing.Point(172, 18);
            this.lbl_StationCode.Margin = new System.Windows.Forms.Padding(4);
            this.lbl_StationCode.Name = "lbl_StationCode";
            this.lbl_StationCode.Padding = new System.Windows.Forms.Padding(13, 4, 0, 0);
            this.lbl_StationCode.Size = new System.Drawing.Size(92, 21);
            this.lbl_StationCode.TabIndex = 49;
            this.lbl_StationCode.Text = "Код ППЭ:";
            this.lbl_StationCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ntb_StationCode
            // 
            this.ntb_StationCode.Dock = System.Windows.Forms.DockStyle.Left;
            this.ntb_StationCode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ntb_StationCode.Location = new System.Drawing.Point(264, 18);
            this.ntb_StationCode.Margin = new System.Windows.Forms.Padding(4);
            this.ntb_StationCode.MaxLength = 4;
            this.ntb_StationCode.MaxValue = 0;
            this.ntb_StationCode.MinimumSize = new System.Drawing.Size(63, 22);
            this.ntb_StationCode.Name = "ntb_StationCode";
            this.ntb_StationCode.NullValue = null;
            this.ntb_StationCode.Pattern = "0000";
            this.ntb_StationCode.Size = new System.Drawing.Size(63, 26);
            this.ntb_StationCode.TabIndex = 50;
            this.ntb_StationCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntb_StationCode.Value = 0;
            this.ntb_StationCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ntb_StationCode_KeyPress);
            // 
            // btn_SaveStationInfo
            // 
            this.btn_SaveStationInfo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_SaveStationInfo.BackColor = System.Drawing.SystemColors.Control;
            this.btn_SaveStationInfo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btn_SaveStationInfo.Location = new System.Drawing.Point(825, 197);
            this.btn_SaveStationInfo.Margin = new System.Windows.Forms.Padding(4);
            this.btn_SaveStationInfo.MaximumSize = new System.Drawing.Size(171, 37);
            this.btn_SaveStationInfo.MinimumSize = new System.Drawing.Size(171, 37);
            this.btn_SaveStationInfo.Name = "btn_SaveStationInfo";
            this.btn_SaveStationInfo.Size = new System.Drawing.Size(171, 37);
            this.btn_SaveStationInfo.TabIndex = 2;
            this.btn_SaveStationInfo.Text = "Применить";
            this.btn_SaveStationInfo.UseVisualStyleBackColor = false;
            this.btn_SaveStationInfo.Click += new System.EventHandler(this.btn_SaveStationInfo_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_Close.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Close.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btn_Close.Location = new System.Drawing.Point(825, 397);
            this.btn_Close.Margin = new System.Windows.Forms.Padding(4, 4, 4, 6);
            this.btn_Close.MaximumSize = new System.Drawing.Size(171, 37);
            this.btn_Close.MinimumSize = new System.Drawing.Size(171, 37);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(171, 37);
            this.btn_Close.TabIndex = 81;
            this.btn_Close.Text = "Закрыть";
            this.btn_Close.UseVisualStyleBackColor = false;
            // 
            // lbl_EmHeader
            // 
            this.lbl_EmHeader.AutoSize = true;
            this.lbl_EmHeader.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbl_EmHeader.Font = new System.Drawing.Font("Tahoma", 8.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_EmHeader.Location = new System.Drawing.Point(4, 4);
            this.lbl_EmHeader.Margin = new System.Windows.Forms.Padding(4, 4, 4, 6);
            this.lbl_EmHeader.Name = "lbl_EmHeader";
            this.lbl_EmHeader.Size = new System.Drawing.Size(131, 17);
            this.lbl_EmHeader.TabIndex = 48;
            this.lbl_EmHeader.Text = "Интернет-пакет: ";
            this.lbl_EmHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_EmName
            // 
            this.lbl_EmName.AutoSize = true;
            this.lbl_EmName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbl_EmName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_EmName.Location = new System.Drawing.Point(4, 27);
            this.lbl_EmName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_EmName.Name = "lbl_EmName";
            this.lbl_EmName.Size = new System.Drawing.Size(0, 18);
            this.lbl_EmName.TabIndex = 84;
            this.lbl_EmName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // btn_EmSelector
            // 
            this.btn_EmSelector.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_EmSelector.BackColor = System.Drawing.SystemColors.Control;
            this.btn_EmSelector.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btn_EmSelector.Location = new System.Drawing.Point(825, 267);
            this.btn_EmSelector.Margin = new System.Windows.Forms.Padding(4);
            this.btn_EmSelector.MaximumSize = new System.Drawing.Size(171, 37);
            this.btn_EmSelector.MinimumSize = new System.Drawing.Size(171, 37);
            this.btn_EmSelector.Name = "btn_EmSelector";
            this.btn_EmSelector.Size = new System.Drawing.Size(171, 37);
            this.btn_EmSelector.TabIndex = 85;
            this.btn_EmSelector.Text = "Загрузить ЭМ";
            this.btn_EmSelector.UseVisualStyleBackColor = false;
            this.btn_EmSelector.Click += new System.EventHandler(this.btn_EmSelector_Click);
            // 
            // flp_EmHeader
            // 
            this.flp_EmHeader.AutoScroll = true;
            this.flp_EmHeader.AutoSize = true;
            this.flp_EmHeader.Controls.Add(this.lbl_EmHeader);
            this.flp_EmHeader.Controls.Add(this.lbl_EmName);
            this.flp_EmHeader.Dock = System.Windows.Forms.DockStyle.Left;
            this.flp_EmHeader.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flp_EmHeader.Location = new System.Drawing.Point(31, 255);
            this.flp_EmHeader.Margin = new System.Windows.Forms.Padding(4);
            this.flp_EmHeader.MaximumSize = new System.Drawing.Size(773, 62);
            this.flp_EmHeader.MinimumSize = new System.Drawing.Size(773, 62);
            this.flp_EmHeader.Name = "flp_EmHeader";
            this.flp_EmHeader.Size = new System.Drawing.Size(773, 62);
            this.flp_EmHeader.TabIndex = 86;
            this.flp_EmHeader.WrapContents = false;
            // 
            // flp_KeyHeader
            // 
            this.flp_KeyHeader.AutoScroll = true;
            this.flp_KeyHeader.AutoSize = true;
            this.flp_KeyHeader.Controls.Add(this.lbl_KeyHeader);
            this.flp_KeyHeader.Controls.Add(this.lbl_KeyName);
            this.flp_KeyHeader.Dock = System.Windows.Forms.DockStyle.Left;
            this.flp_KeyHeader.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flp_KeyHeader.Location = new System.Drawing.Point(31, 325);
            this.flp_KeyHeader.Margin = new System.Windows.Forms.Padding(4);
            this.flp_KeyHeader.MaximumSize = new System.Drawing.Size(773, 62);
            this.flp_KeyHeader.MinimumSize = new System.Drawing.Size(773, 62);
            this.flp_KeyHeader.Name = "flp_KeyHeader";
            this.flp_KeyHeader.Size = new System.Drawing.Size(773, 62);
            this.flp_KeyHeader.TabIndex = 87;
            this.flp_KeyHeader.WrapContents = false;
            // 
            // lbl_KeyHeader
            // 
            this.lbl_KeyHeader.AutoSize = true;
            this.lbl_KeyHeader.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbl_KeyHeader.Font = new System.Drawing.Font("Tahoma", 8.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_KeyHeader.Location = new System.Drawing.Point(4, 4);
            this.lbl_KeyHeader.Margin = new System.Windows.Forms.Padding(4, 4, 4, 6);
            this.lbl_KeyHeader.Name = "lbl_KeyHeader";
            this.lbl_KeyHeader.Size = new System.Drawing.Size(156, 17);
            this.lbl_KeyHeader.TabIndex = 48;
            this.lbl_KeyHeader.Text = "Ключ доступа к ЭМ:";
            this.lbl_KeyHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_KeyName
            // 
            this.lbl_KeyName.AutoSize = true;
            this.lbl_KeyName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbl_KeyName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_KeyName.Location = new System.Drawing.Point(4, 27);
            this.lbl_KeyName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_KeyName.Name = "lbl_KeyName";
            this.lbl_KeyName.Size = new System.Drawing.Size(0, 18);
            this.lbl_KeyName.TabIndex = 84;
            this.lbl_KeyName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // btn_KeyUpload
            // 
            this.btn_KeyUpload.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_KeyUpload.BackColor = System.Drawing.SystemColors.Control;
            this.btn_KeyUpload.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btn_KeyUpload.Location = new System.Drawing.Point(825, 337);
            this.btn_KeyUpload.Margin = new System.Windows.Forms.Padding(4);
            this.btn_KeyUpload.MaximumSize = new System.Drawing.Size(171, 37);
            this.btn_KeyUpload.MinimumSize = new System.Drawing.Size(171, 37);
            this.btn_KeyUpload.Name = "btn_KeyUpload";
            this.btn_KeyUpload.Size = new System.Drawing.Size(171, 37);
            this.btn_KeyUpload.TabIndex = 85;
            this.btn_KeyUpload.Text = "Выбрать ключ";
            this.btn_KeyUpload.UseVisualStyleBackColor = false;
            this.btn_KeyUpload.Click += new System.EventHandler(this.btn_KeyUpload_Click);
            // 
            // lbl_Information
            // 
            this.lbl_Information.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lbl_Information, 2);
            this.lbl_Information.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_Information.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_Information.Location = new System.Drawing.Point(31, 25);
            this.lbl_Information.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_Information.MaximumSize = new System.Drawing.Size(1000, 0);
            this.lbl_Information.MinimumSize = new System.Drawing.Size(0, 86);
            this.lbl_Information.Name = "lbl_Information";
            this.lbl_Information.Size = new System.Drawing.Size(978, 86);
            this.lbl_Information.TabIndex = 84;
            // 
            // pn_StationInfo
            // 
            this.pn_StationInfo.AutoScroll = true;
            this.pn_StationInfo.AutoSize = true;
            this.pn_StationInfo.Controls.Add(this.ntb_StationCode);
            this.pn_StationInfo.Controls.Add(this.lbl_StationCode);
            this.pn_StationInfo.Controls.Add(this.ntb_RegionCode);
            this.pn_StationInfo.Controls.Add(this.lbl_RegionCode);
            this.pn_StationInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pn_StationInfo.Location = new System.Drawing.Point(31, 185);
            this.pn_StationInfo.Margin = new System.Windows.Forms.Padding(4);
            this.pn_StationInfo.MinimumSize = new System.Drawing.Size(0, 62);
            this.pn_StationInfo.Name = "pn_StationInfo";
            this.pn_StationInfo.Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
            this.pn_StationInfo.Size = new System.Drawing.Size(773, 62);
            this.pn_StationInfo.TabIndex = 87;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = null;
            // 
            // flp_DeviceHeader
            // 
            this.flp_DeviceHeader.AutoScroll = true;
            this.flp_DeviceHeader.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.flp_DeviceHeader, 2);
            this.flp_DeviceHeader.Controls.Add(this.lbl_DeviceHeader);
            this.flp_DeviceHeader.Controls.Add(this.cbb_Devices);
            this.flp_DeviceHeader.Dock = System.Windows.Forms.DockStyle.Left;
            this.flp_DeviceHeader.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flp_DeviceHeader.Location = new System.Drawing.Point(31, 115);
            this.flp_DeviceHeader.Margin = new System.Windows.Forms.Padding(4);
            this.flp_DeviceHeader.MaximumSize = new System.Drawing.Size(773, 62);
            this.flp_DeviceHeader.MinimumSize = new System.Drawing.Size(773, 62);
            this.flp_DeviceHeader.Name = "flp_DeviceHeader";
            this.flp_DeviceHeader.Size = new System.Drawing.Size(773, 62);
            this.flp_DeviceHeader.TabIndex = 86;
            this.flp_DeviceHeader.WrapContents = false;
            // 
            // lbl_DeviceHeader
            // 
            this.lbl_DeviceHeader.AutoSize = true;
            this.lbl_DeviceHeader.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbl_DeviceHeader.Font = new System.Drawing.Font("Tahoma", 8.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_DeviceHeader.Location = new System.Drawing.Point(4, 4);
            this.lbl_DeviceHeader.Margin = new System.Windows.Forms.Padding(4, 4, 4, 6);
            this.lbl_DeviceHeader.Name = "lbl_DeviceHeader";
            this.lbl_DeviceHeader.Size = new System.Drawing.Size(79, 17);
            this.lbl_DeviceHeader.TabIndex = 48;
            this.lbl_DeviceHeader.Text = "Принтер: ";
            this.lbl_DeviceHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbb_Devices
            // 
            this.cbb_Devices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbb_Devices.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbb_Devices.FormattingEnabled = true;
            this.cbb_Devices.Location = new System.Drawing.Point(7, 31);
            this.cbb_Devices.Margin = new System.Windows.Forms.Padding(7, 4, 4, 4);
            this.cbb_Devices.MaximumSize = new System.Drawing.Size(381, 0);
            this.cbb_Devices.MinimumSize = new System.Drawing.Size(381, 0);
            this.cbb_Devices.Name = "cbb_Devices";
            this.cbb_Devices.Size = new System.Drawing.Size(381, 26);
            this.cbb_Devices.TabIndex = 85;
            this.cbb_Devices.SelectedIndexChanged += new System.EventHandler(this.cbb_Devices_SelectedIndexChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lbl_Information, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flp_DeviceHeader, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pn_StationInfo, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.flp_EmHeader, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.btn_EmSelector, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.flp_KeyHeader, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.btn_KeyUpload, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.btn_Close, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.btn_SaveStationInfo, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(27, 25, 27, 25);
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1040, 468);
            this.tableLayoutPanel1.TabIndex = 85;
            // 
            // PrepareForCheckEMView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "PrepareForCheckEMView";
            this.Size = new System.Drawing.Size(1040, 468);
            this.flp_EmHeader.ResumeLayout(false);
            this.flp_EmHeader.PerformLayout();
            this.flp_KeyHeader.ResumeLayout(false);
            this.flp_KeyHeader.PerformLayout();
            this.pn_StationInfo.ResumeLayout(false);
            this.pn_StationInfo.PerformLayout();
            this.flp_DeviceHeader.ResumeLayout(false);
            this.flp_DeviceHeader.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbl_RegionCode;
        private Evvetia.Common.Controls.NumericTextBox ntb_RegionCode;
        private System.Windows.Forms.Label lbl_StationCode;
        private Evvetia.Common.Controls.NumericTextBox ntb_StationCode;
        private System.Windows.Forms.Button btn_SaveStationInfo;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Label lbl_EmHeader;
        private System.Windows.Forms.Label lbl_EmName;
        private System.Windows.Forms.Button btn_EmSelector;
        private System.Windows.Forms.Button btn_KeyUpload;
        private System.Windows.Forms.Label lbl_KeyName;
        private System.Windows.Forms.Label lbl_KeyHeader;
        private System.Windows.Forms.Label lbl_Information;
        private System.Windows.Forms.FlowLayoutPanel flp_EmHeader;
        private System.Windows.Forms.FlowLayoutPanel flp_KeyHeader;
        private System.Windows.Forms.Panel pn_StationInfo;
        private Ookii.Dialogs.WinForms.VistaOpenFileDialog openFileDialog1;
        private System.Windows.Forms.FlowLayoutPanel flp_DeviceHeader;
        private System.Windows.Forms.Label lbl_DeviceHeader;
        private System.Windows.Forms.ComboBox cbb_Devices;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
