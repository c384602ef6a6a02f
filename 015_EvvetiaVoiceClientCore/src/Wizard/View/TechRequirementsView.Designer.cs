namespace Evvetia.Voice.Client.Core.Wizard.View
{
    partial class TechRequirementsView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.pnl = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tablePanel = new Evvetia.Voice.Client.Core.Wizard.Controls.TableLayoutPanelBuffered();
            this.img_CertPackage = new Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox();
            this.img_FullPackage = new Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox();
            this.imgDateStatus = new Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox();
            this.lb_Passport = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.lbPassportMsg = new System.Windows.Forms.Label();
            this.lbPassportText = new System.Windows.Forms.Label();
            this.cmdPassport = new Evvetia.Voice.Client.Core.Wizard.Controls.RedButton();
            this.label7 = new System.Windows.Forms.Label();
            this.imgPassport = new Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox();
            this.pnlCheckCD = new System.Windows.Forms.Panel();
            this.pnError = new System.Windows.Forms.Panel();
            this.comboBoxCdRom = new Evvetia.Voice.Client.Core.Wizard.Controls.RedComboBox();
            this.lbCdRomMessageError = new System.Windows.Forms.Label();
            this.btn_CheckCdRom = new Evvetia.Voice.Client.Core.Wizard.Controls.RedButton();
            this.pnl_CheckCdRom = new System.Windows.Forms.Panel();
            this.lbl_CdRomMessage = new System.Windows.Forms.Label();
            this.lbl_CdRomInfo = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lbl_CdRomStatus = new System.Windows.Forms.Label();
            this.img_CdRom = new Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btn_showEvvetia = new Evvetia.Voice.Client.Core.Wizard.Controls.RedButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.bt_SaveActivationCode = new System.Windows.Forms.Button();
            this.lb_ActivationCode = new Evvetia.Voice.Client.Core.Wizard.Controls.Blabel();
            this.label9 = new System.Windows.Forms.Label();
            this.panel14 = new System.Windows.Forms.Panel();
            this.lbl_CheckTokenNeeded = new System.Windows.Forms.Label();
            this.lbl_SelectContainerText = new System.Windows.Forms.Label();
            this.panel17 = new System.Windows.Forms.Panel();
            this.lbl_CheckCryptoError = new System.Windows.Forms.Label();
            this.btn_CheckCrypto = new Evvetia.Voice.Client.Core.Wizard.Controls.RedButton();
            this.lbl_CspMessage = new System.Windows.Forms.Label();
            this.lbl_AudioDevice = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.bt_CheckRecord = new Evvetia.Voice.Client.Core.Wizard.Controls.RedButton();
            this.lbl_checkRecord = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.img_AudioDevice = new Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.lbl_AudioDeviceRecorder = new System.Windows.Forms.Label();
            this.txt_AudioDeviceRecorder1 = new Evvetia.Voice.Client.Core.Wizard.Controls.Blabel();
            this.lb_audioText = new System.Windows.Forms.Label();
            this.btn_AudioDevice = new Evvetia.Voice.Client.Core.Wizard.Controls.RedButton();
            this.img_Csp = new Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox();
            this.img_ActivationCode = new Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox();
            this.img_ShowEvvetia = new Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox();
            this.img_TestRecord = new Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox();
            this.lbl_CryptoInfo = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbl_EvvetiaShowInfo = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_CspStatus = new System.Windows.Forms.Label();
            this.lb_ActivationCodeStatus = new System.Windows.Forms.Label();
            this.lbl_EvvetiaShowStatus = new System.Windows.Forms.Label();
            this.lbl_recordStatus = new System.Windows.Forms.Label();
            this.lbl_AudioDeviceStatus = new System.Windows.Forms.Label();
            this._lblSystemDate = new System.Windows.Forms.Label();
            this._lblSystemDateStatus = new System.Windows.Forms.Label();
            this.panel9 = new System.Windows.Forms.Panel();
            this._cbSystemDate = new System.Windows.Forms.CheckBox();
            this._lblCurrentDate = new System.Windows.Forms.Label();
            this.lbl_FullPackageInfo = new System.Windows.Forms.Label();
            this.lbl_FullPackageStatus = new System.Windows.Forms.Label();
            this.panel10 = new System.Windows.Forms.Panel();
            this.rbLoadFullPackage = new Evvetia.Voice.Client.Core.Wizard.Controls.RedButton();
            this.lblFullPackageMessage = new System.Windows.Forms.Label();
            this.lbl_CertPackageInfo = new System.Windows.Forms.Label();
            this.lbl_CertPackageStatus = new System.Windows.Forms.Label();
            this.certPackageCtrl = new Evvetia.Voice.Client.Core.Wizard.Controls.CertPackageCtrl();
            this.panel18 = new System.Windows.Forms.Panel();
            this.extendControlsOgeEge1 = new global::Clients.Common.ContainerControls.ExtendControlsOgeEge();
            this.panel5.SuspendLayout();
            this.panel11.SuspendLayout();
            this.pnl.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_CertPackage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.img_FullPackage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgDateStatus)).BeginInit();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgPassport)).BeginInit();
            this.pnlCheckCD.SuspendLayout();
            this.pnError.SuspendLayout();
            this.pnl_CheckCdRom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_CdRom)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel14.SuspendLayout();
            this.panel17.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_AudioDevice)).BeginInit();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_Csp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.img_ActivationCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.img_ShowEvvetia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.img_TestRecord)).BeginInit();
            this.panel9.SuspendLayout();
            this.panel10.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Transparent;
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.panel11);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(1283, 808);
            this.panel5.TabIndex = 3;
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.pnl);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel11.Location = new System.Drawing.Point(0, 0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(1281, 806);
            this.panel11.TabIndex = 2;
            // 
            // pnl
            // 
            this.pnl.BackColor = System.Drawing.Color.Transparent;
            this.pnl.Controls.Add(this.panel1);
            this.pnl.Controls.Add(this.panel18);
            this.pnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl.Location = new System.Drawing.Point(0, 0);
            this.pnl.Name = "pnl";
            this.pnl.Padding = new System.Windows.Forms.Padding(14, 12, 14, 12);
            this.pnl.Size = new System.Drawing.Size(1281, 806);
            this.pnl.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.tablePanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(14, 43);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1253, 751);
            this.panel1.TabIndex = 11;
            // 
            // tablePanel
            // 
            this.tablePanel.AutoSize = true;
            this.tablePanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tablePanel.BackColor = System.Drawing.Color.Transparent;
            this.tablePanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tablePanel.ColumnCount = 4;
            this.tablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 115F));
            this.tablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.tablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tablePanel.Controls.Add(this.img_CertPackage, 0, 8);
            this.tablePanel.Controls.Add(this.img_FullPackage, 0, 3);
            this.tablePanel.Controls.Add(this.imgDateStatus, 0, 1);
            this.tablePanel.Controls.Add(this.lb_Passport, 2, 10);
            this.tablePanel.Controls.Add(this.panel8, 3, 10);
            this.tablePanel.Controls.Add(this.label7, 1, 10);
            this.tablePanel.Controls.Add(this.imgPassport, 0, 10);
            this.tablePanel.Controls.Add(this.pnlCheckCD, 3, 2);
            this.tablePanel.Controls.Add(this.lbl_CdRomInfo, 1, 2);
            this.tablePanel.Controls.Add(this.label11, 1, 0);
            this.tablePanel.Controls.Add(this.label12, 3, 0);
            this.tablePanel.Controls.Add(this.label13, 2, 0);
            this.tablePanel.Controls.Add(this.lbl_CdRomStatus, 2, 2);
            this.tablePanel.Controls.Add(this.img_CdRom, 0, 2);
            this.tablePanel.Controls.Add(this.panel3, 3, 6);
            this.tablePanel.Controls.Add(this.panel4, 3, 7);
            this.tablePanel.Controls.Add(this.panel14, 3, 9);
            this.tablePanel.Controls.Add(this.lbl_AudioDevice, 1, 4);
            this.tablePanel.Controls.Add(this.panel2, 3, 5);
            this.tablePanel.Controls.Add(this.img_AudioDevice, 0, 4);
            this.tablePanel.Controls.Add(this.panel7, 3, 4);
            this.tablePanel.Controls.Add(this.img_Csp, 0, 9);
            this.tablePanel.Controls.Add(this.img_ActivationCode, 0, 7);
            this.tablePanel.Controls.Add(this.img_ShowEvvetia, 0, 6);
            this.tablePanel.Controls.Add(this.img_TestRecord, 0, 5);
            this.tablePanel.Controls.Add(this.lbl_CryptoInfo, 1, 9);
            this.tablePanel.Controls.Add(this.label5, 1, 7);
            this.tablePanel.Controls.Add(this.lbl_EvvetiaShowInfo, 1, 6);
            this.tablePanel.Controls.Add(this.label1, 1, 5);
            this.tablePanel.Controls.Add(this.lbl_CspStatus, 2, 9);
            this.tablePanel.Controls.Add(this.lb_ActivationCodeStatus, 2, 7);
            this.tablePanel.Controls.Add(this.lbl_EvvetiaShowStatus, 2, 6);
            this.tablePanel.Controls.Add(this.lbl_recordStatus, 2, 5);
            this.tablePanel.Controls.Add(this.lbl_AudioDeviceStatus, 2, 4);
            this.tablePanel.Controls.Add(this._lblSystemDate, 1, 1);
            this.tablePanel.Controls.Add(this._lblSystemDateStatus, 2, 1);
            this.tablePanel.Controls.Add(this.panel9, 3, 1);
            this.tablePanel.Controls.Add(this.lbl_FullPackageInfo, 1, 3);
            this.tablePanel.Controls.Add(this.lbl_FullPackageStatus, 2, 3);
            this.tablePanel.Controls.Add(this.panel10, 3, 3);
            this.tablePanel.Controls.Add(this.lbl_CertPackageInfo, 1, 8);
            this.tablePanel.Controls.Add(this.lbl_CertPackageStatus, 2, 8);
            this.tablePanel.Controls.Add(this.certPackageCtrl, 3, 8);
            this.tablePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.tablePanel.Location = new System.Drawing.Point(0, 0);
            this.tablePanel.Name = "tablePanel";
            this.tablePanel.RowCount = 11;
            this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tablePanel.Size = new System.Drawing.Size(1232, 819);
            this.tablePanel.TabIndex = 5;
            // 
            // img_CertPackage
            // 
            this.img_CertPackage.ErrorImage = null;
            this.img_CertPackage.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.warning;
            this.img_CertPackage.InitialImage = global::Evvetia.Voice.Client.Core.Properties.Resources.ok;
            this.img_CertPackage.Location = new System.Drawing.Point(4, 526);
            this.img_CertPackage.Name = "img_CertPackage";
            this.img_CertPackage.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.img_CertPackage.Size = new System.Drawing.Size(34, 29);
            this.img_CertPackage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.img_CertPackage.TabIndex = 61;
            this.img_CertPackage.TabStop = false;
            // 
            // img_FullPackage
            // 
            this.img_FullPackage.ErrorImage = null;
            this.img_FullPackage.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.warning;
            this.img_FullPackage.InitialImage = global::Evvetia.Voice.Client.Core.Properties.Resources.ok;
            this.img_FullPackage.Location = new System.Drawing.Point(4, 184);
            this.img_FullPackage.Name = "img_FullPackage";
            this.img_FullPackage.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.img_FullPackage.Size = new System.Drawing.Size(34, 28);
            this.img_FullPackage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.img_FullPackage.TabIndex = 55;
            this.img_FullPackage.TabStop = false;
            // 
            // imgDateStatus
            // 
            this.imgDateStatus.ErrorImage = null;
            this.imgDateStatus.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.warning;
            this.imgDateStatus.InitialImage = global::Evvetia.Voice.Client.Core.Properties.Resources.ok1_16;
            this.imgDateStatus.Location = new System.Drawing.Point(4, 39);
            this.imgDateStatus.Name = "imgDateStatus";
            this.imgDateStatus.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.imgDateStatus.Size = new System.Drawing.Size(34, 28);
            this.imgDateStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.imgDateStatus.TabIndex = 14;
            this.imgDateStatus.TabStop = false;
            // 
            // lb_Passport
            // 
            this.lb_Passport.AutoSize = true;
            this.lb_Passport.Location = new System.Drawing.Point(163, 758);
            this.lb_Passport.Name = "lb_Passport";
            this.lb_Passport.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lb_Passport.Size = new System.Drawing.Size(79, 23);
            this.lb_Passport.TabIndex = 48;
            this.lb_Passport.Text = "Ожидание";
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.lbPassportMsg);
            this.panel8.Controls.Add(this.lbPassportText);
            this.panel8.Controls.Add(this.cmdPassport);
            this.panel8.Location = new System.Drawing.Point(259, 761);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(990, 54);
            this.panel8.TabIndex = 51;
            // 
            // lbPassportMsg
            // 
            this.lbPassportMsg.AutoSize = true;
            this.lbPassportMsg.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lbPassportMsg.Location = new System.Drawing.Point(187, 9);
            this.lbPassportMsg.Name = "lbPassportMsg";
            this.lbPassportMsg.Size = new System.Drawing.Size(600, 18);
            this.lbPassportMsg.TabIndex = 51;
            this.lbPassportMsg.Text = "Формирование паспорта доступно только после выполнения технической подготовки";
            // 
            // lbPassportText
            // 
            this.lbPassportText.AutoSize = true;
            this.lbPassportText.Location = new System.Drawing.Point(4, 32);
            this.lbPassportText.Name = "lbPassportText";
            this.lbPassportText.Size = new System.Drawing.Size(0, 18);
            this.lbPassportText.TabIndex = 50;
            // 
            // cmdPassport
            // 
            this.cmdPassport.BackColor = System.Drawing.SystemColors.Control;
            this.cmdPassport.BorderColor = System.Drawing.SystemColors.Control;
            this.cmdPassport.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.cmdPassport.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cmdPassport.Location = new System.Drawing.Point(3, 3);
            this.cmdPassport.Name = "cmdPassport";
            this.cmdPassport.Size = new System.Drawing.Size(177, 26);
            this.cmdPassport.TabIndex = 49;
            this.cmdPassport.Text = "Заполнить паспорт";
            this.cmdPassport.UseVisualStyleBackColor = false;
            this.cmdPassport.Click += new System.EventHandler(this.redButton1_Click_1);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(47, 758);
            this.label7.Name = "label7";
            this.label7.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label7.Size = new System.Drawing.Size(106, 23);
            this.label7.TabIndex = 47;
            this.label7.Text = "Паспорт и акт";
            // 
            // imgPassport
            // 
            this.imgPassport.ErrorImage = null;
            this.imgPassport.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.warning;
            this.imgPassport.InitialImage = global::Evvetia.Voice.Client.Core.Properties.Resources.ok;
            this.imgPassport.Location = new System.Drawing.Point(4, 761);
            this.imgPassport.Name = "imgPassport";
            this.imgPassport.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.imgPassport.Size = new System.Drawing.Size(34, 29);
            this.imgPassport.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.imgPassport.TabIndex = 46;
            this.imgPassport.TabStop = false;
            // 
            // pnlCheckCD
            // 
            this.pnlCheckCD.AutoSize = true;
            this.pnlCheckCD.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlCheckCD.Controls.Add(this.pnError);
            this.pnlCheckCD.Controls.Add(this.btn_CheckCdRom);
            this.pnlCheckCD.Controls.Add(this.pnl_CheckCdRom);
            this.pnlCheckCD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCheckCD.Location = new System.Drawing.Point(259, 88);
            this.pnlCheckCD.Name = "pnlCheckCD";
            this.pnlCheckCD.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.pnlCheckCD.Size = new System.Drawing.Size(1003, 89);
            this.pnlCheckCD.TabIndex = 38;
            // 
            // pnError
            // 
            this.pnError.Controls.Add(this.comboBoxCdRom);
            this.pnError.Controls.Add(this.lbCdRomMessageError);
            this.pnError.Location = new System.Drawing.Point(3, 57);
            this.pnError.Name = "pnError";
            this.pnError.Size = new System.Drawing.Size(991, 28);
            this.pnError.TabIndex = 49;
            // 
            // comboBoxCdRom
            // 
            this.comboBoxCdRom.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxCdRom.BorderColor = System.Drawing.Color.Red;
            this.comboBoxCdRom.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.comboBoxCdRom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCdRom.FormattingEnabled = true;
            this.comboBoxCdRom.Location = new System.Drawing.Point(822, 3);
            this.comboBoxCdRom.MaximumSize = new System.Drawing.Size(406, 0);
            this.comboBoxCdRom.Name = "comboBoxCdRom";
            this.comboBoxCdRom.Size = new System.Drawing.Size(165, 26);
            this.comboBoxCdRom.TabIndex = 52;
            this.comboBoxCdRom.Visible = false;
            // 
            // lbCdRomMessageError
            // 
            this.lbCdRomMessageError.AutoSize = true;
            this.lbCdRomMessageError.ForeColor = System.Drawing.Color.Red;
            this.lbCdRomMessageError.Location = new System.Drawing.Point(2, 7);
            this.lbCdRomMessageError.Name = "lbCdRomMessageError";
            this.lbCdRomMessageError.Size = new System.Drawing.Size(995, 18);
            this.lbCdRomMessageError.TabIndex = 49;
            this.lbCdRomMessageError.Text = "Вставьте любой непустой компакт-диск в привод CD-ROM, который будет использоваться при проведении экзамена и нажмите \"Проверить\".";
            // 
            // btn_CheckCdRom
            // 
            this.btn_CheckCdRom.BackColor = System.Drawing.SystemColors.Control;
            this.btn_CheckCdRom.BorderColor = System.Drawing.Color.Red;
            this.btn_CheckCdRom.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.btn_CheckCdRom.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btn_CheckCdRom.Location = new System.Drawing.Point(1, 3);
            this.btn_CheckCdRom.Name = "btn_CheckCdRom";
            this.btn_CheckCdRom.Size = new System.Drawing.Size(177, 26);
            this.btn_CheckCdRom.TabIndex = 46;
            this.btn_CheckCdRom.Text = "Проверить";
            this.btn_CheckCdRom.UseVisualStyleBackColor = false;
            this.btn_CheckCdRom.Click += new System.EventHandler(this.btn_CheckCdRom_Click);
            // 
            // pnl_CheckCdRom
            // 
            this.pnl_CheckCdRom.AutoSize = true;
            this.pnl_CheckCdRom.Controls.Add(this.lbl_CdRomMessage);
            this.pnl_CheckCdRom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.pnl_CheckCdRom.Location = new System.Drawing.Point(3, 29);
            this.pnl_CheckCdRom.Name = "pnl_CheckCdRom";
            this.pnl_CheckCdRom.Size = new System.Drawing.Size(415, 28);
            this.pnl_CheckCdRom.TabIndex = 48;
            // 
            // lbl_CdRomMessage
            // 
            this.lbl_CdRomMessage.AutoSize = true;
            this.lbl_CdRomMessage.Location = new System.Drawing.Point(1, 7);
            this.lbl_CdRomMessage.Name = "lbl_CdRomMessage";
            this.lbl_CdRomMessage.Size = new System.Drawing.Size(411, 18);
            this.lbl_CdRomMessage.TabIndex = 48;
            this.lbl_CdRomMessage.Text = "Вставьте любой непустой компакт-диск в привод CD-ROM";
            // 
            // lbl_CdRomInfo
            // 
            this.lbl_CdRomInfo.AutoSize = true;
            this.lbl_CdRomInfo.Location = new System.Drawing.Point(47, 85);
            this.lbl_CdRomInfo.Name = "lbl_CdRomInfo";
            this.lbl_CdRomInfo.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lbl_CdRomInfo.Size = new System.Drawing.Size(64, 41);
            this.lbl_CdRomInfo.TabIndex = 1;
            this.lbl_CdRomInfo.Text = "Привод CD-ROM";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Tahoma", 8.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label11.Location = new System.Drawing.Point(47, 1);
            this.label11.Name = "label11";
            this.label11.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label11.Size = new System.Drawing.Size(79, 22);
            this.label11.TabIndex = 3;
            this.label11.Text = "Проверка";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Tahoma", 8.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label12.Location = new System.Drawing.Point(259, 1);
            this.label12.Name = "label12";
            this.label12.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label12.Size = new System.Drawing.Size(172, 22);
            this.label12.TabIndex = 4;
            this.label12.Text = "Системное сообщение";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Tahoma", 8.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label13.Location = new System.Drawing.Point(163, 1);
            this.label13.Name = "label13";
            this.label13.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label13.Size = new System.Drawing.Size(55, 22);
            this.label13.TabIndex = 5;
            this.label13.Text = "Статус";
            // 
            // lbl_CdRomStatus
            // 
            this.lbl_CdRomStatus.AutoSize = true;
            this.lbl_CdRomStatus.Location = new System.Drawing.Point(163, 85);
            this.lbl_CdRomStatus.Name = "lbl_CdRomStatus";
            this.lbl_CdRomStatus.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lbl_CdRomStatus.Size = new System.Drawing.Size(79, 23);
            this.lbl_CdRomStatus.TabIndex = 8;
            this.lbl_CdRomStatus.Text = "Ожидание";
            // 
            // img_CdRom
            // 
            this.img_CdRom.ErrorImage = null;
            this.img_CdRom.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.warning;
            this.img_CdRom.InitialImage = global::Evvetia.Voice.Client.Core.Properties.Resources.ok1_16;
            this.img_CdRom.Location = new System.Drawing.Point(4, 88);
            this.img_CdRom.Name = "img_CdRom";
            this.img_CdRom.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.img_CdRom.Size = new System.Drawing.Size(34, 28);
            this.img_CdRom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.img_CdRom.TabIndex = 13;
            this.img_CdRom.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btn_showEvvetia);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label4);
            this.panel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.panel3.Location = new System.Drawing.Point(259, 398);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(990, 60);
            this.panel3.TabIndex = 40;
            // 
            // btn_showEvvetia
            // 
            this.btn_showEvvetia.BackColor = System.Drawing.SystemColors.Control;
            this.btn_showEvvetia.BorderColor = System.Drawing.Color.Red;
            this.btn_showEvvetia.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.btn_showEvvetia.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btn_showEvvetia.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_showEvvetia.Location = new System.Drawing.Point(0, 5);
            this.btn_showEvvetia.Name = "btn_showEvvetia";
            this.btn_showEvvetia.Size = new System.Drawing.Size(180, 26);
            this.btn_showEvvetia.TabIndex = 46;
            this.btn_showEvvetia.Text = "Просмотр тестового КИМ";
            this.btn_showEvvetia.UseVisualStyleBackColor = false;
            this.btn_showEvvetia.Click += new System.EventHandler(this.redButton1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 18);
            this.label2.TabIndex = 47;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 34);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label4.Size = new System.Drawing.Size(541, 23);
            this.label4.TabIndex = 2;
            this.label4.Text = "Необходимо проверить корректность отображения демонстрационного КИМ";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label8);
            this.panel4.Controls.Add(this.panel6);
            this.panel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.panel4.Location = new System.Drawing.Point(259, 465);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(990, 54);
            this.panel4.TabIndex = 40;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(3, 36);
            this.label8.Margin = new System.Windows.Forms.Padding(0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(470, 17);
            this.label8.TabIndex = 49;
            this.label8.Text = "Сформируйте отчёт и передайте ответственному организатору в аудитории";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.bt_SaveActivationCode);
            this.panel6.Controls.Add(this.lb_ActivationCode);
            this.panel6.Controls.Add(this.label9);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Padding = new System.Windows.Forms.Padding(12, 11, 0, 0);
            this.panel6.Size = new System.Drawing.Size(990, 32);
            this.panel6.TabIndex = 47;
            // 
            // bt_SaveActivationCode
            // 
            this.bt_SaveActivationCode.Location = new System.Drawing.Point(259, 3);
            this.bt_SaveActivationCode.Name = "bt_SaveActivationCode";
            this.bt_SaveActivationCode.Size = new System.Drawing.Size(128, 25);
            this.bt_SaveActivationCode.TabIndex = 2;
            this.bt_SaveActivationCode.Text = "Отчёт";
            this.bt_SaveActivationCode.UseVisualStyleBackColor = false;
            this.bt_SaveActivationCode.Click += new System.EventHandler(this.bt_SaveActivationCode_Click);
            // 
            // lb_ActivationCode
            // 
            this.lb_ActivationCode.BackColor = System.Drawing.SystemColors.Control;
            this.lb_ActivationCode.BorderColor = System.Drawing.SystemColors.Highlight;
            this.lb_ActivationCode.Font = new System.Drawing.Font("Segoe UI Semibold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lb_ActivationCode.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lb_ActivationCode.Location = new System.Drawing.Point(165, 4);
            this.lb_ActivationCode.Name = "lb_ActivationCode";
            this.lb_ActivationCode.Size = new System.Drawing.Size(74, 24);
            this.lb_ActivationCode.TabIndex = 50;
            this.lb_ActivationCode.Text = "7685";
            this.lb_ActivationCode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(3, 4);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(177, 24);
            this.label9.TabIndex = 48;
            this.label9.Text = "Код активации экзамена:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel14
            // 
            this.panel14.AutoSize = true;
            this.panel14.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel14.Controls.Add(this.lbl_CheckTokenNeeded);
            this.panel14.Controls.Add(this.lbl_SelectContainerText);
            this.panel14.Controls.Add(this.panel17);
            this.panel14.Controls.Add(this.lbl_CspMessage);
            this.panel14.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel14.Location = new System.Drawing.Point(259, 618);
            this.panel14.Name = "panel14";
            this.panel14.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panel14.Size = new System.Drawing.Size(1003, 136);
            this.panel14.TabIndex = 39;
            // 
            // lbl_CheckTokenNeeded
            // 
            this.lbl_CheckTokenNeeded.AutoSize = true;
            this.lbl_CheckTokenNeeded.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_CheckTokenNeeded.ForeColor = System.Drawing.Color.Red;
            this.lbl_CheckTokenNeeded.Location = new System.Drawing.Point(0, 85);
            this.lbl_CheckTokenNeeded.MaximumSize = new System.Drawing.Size(456, 0);
            this.lbl_CheckTokenNeeded.Name = "lbl_CheckTokenNeeded";
            this.lbl_CheckTokenNeeded.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.lbl_CheckTokenNeeded.Size = new System.Drawing.Size(435, 46);
            this.lbl_CheckTokenNeeded.TabIndex = 50;
            this.extendControlsOgeEge1.SetTechnology(this.lbl_CheckTokenNeeded, ((Evvetia.Common.Configurations.UiTechnology)(1)));
            this.lbl_CheckTokenNeeded.Text = "Подключите токен к компьютеру, дождитесь когда он будет опознан операционной системой и нажмите \"Проверить\".";
            // 
            // lbl_SelectContainerText
            // 
            this.lbl_SelectContainerText.AutoSize = true;
            this.lbl_SelectContainerText.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_SelectContainerText.Location = new System.Drawing.Point(0, 60);
            this.lbl_SelectContainerText.Name = "lbl_SelectContainerText";
            this.lbl_SelectContainerText.Padding = new System.Windows.Forms.Padding(0, 2, 0, 5);
            this.lbl_SelectContainerText.Size = new System.Drawing.Size(0, 25);
            this.lbl_SelectContainerText.TabIndex = 47;
            this.lbl_SelectContainerText.Visible = false;
            // 
            // panel17
            // 
            this.panel17.AutoSize = true;
            this.panel17.Controls.Add(this.lbl_CheckCryptoError);
            this.panel17.Controls.Add(this.btn_CheckCrypto);
            this.panel17.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel17.Location = new System.Drawing.Point(0, 28);
            this.panel17.Name = "panel17";
            this.panel17.Size = new System.Drawing.Size(1003, 32);
            this.panel17.TabIndex = 46;
            // 
            // lbl_CheckCryptoError
            // 
            this.lbl_CheckCryptoError.AutoSize = true;
            this.lbl_CheckCryptoError.ForeColor = System.Drawing.Color.Red;
            this.lbl_CheckCryptoError.Location = new System.Drawing.Point(183, 10);
            this.lbl_CheckCryptoError.Name = "lbl_CheckCryptoError";
            this.lbl_CheckCryptoError.Size = new System.Drawing.Size(347, 18);
            this.lbl_CheckCryptoError.TabIndex = 48;
            this.lbl_CheckCryptoError.Text = "Проверка выполняется в присутствии члена ГЭК";
            // 
            // btn_CheckCrypto
            // 
            this.btn_CheckCrypto.BackColor = System.Drawing.SystemColors.Control;
            this.btn_CheckCrypto.BorderColor = System.Drawing.Color.Black;
            this.btn_CheckCrypto.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.btn_CheckCrypto.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btn_CheckCrypto.Location = new System.Drawing.Point(0, 3);
            this.btn_CheckCrypto.Name = "btn_CheckCrypto";
            this.btn_CheckCrypto.Size = new System.Drawing.Size(180, 26);
            this.btn_CheckCrypto.TabIndex = 46;
            this.btn_CheckCrypto.Text = "Проверить";
            this.btn_CheckCrypto.UseVisualStyleBackColor = false;
            this.btn_CheckCrypto.Click += new System.EventHandler(this.btn_CheckCrypto_Click);
            // 
            // lbl_CspMessage
            // 
            this.lbl_CspMessage.AutoSize = true;
            this.lbl_CspMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_CspMessage.Location = new System.Drawing.Point(0, 0);
            this.lbl_CspMessage.MaximumSize = new System.Drawing.Size(456, 0);
            this.lbl_CspMessage.Name = "lbl_CspMessage";
            this.lbl_CspMessage.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.lbl_CspMessage.Size = new System.Drawing.Size(0, 28);
            this.lbl_CspMessage.TabIndex = 23;
            // 
            // lbl_AudioDevice
            // 
            this.lbl_AudioDevice.AutoSize = true;
            this.lbl_AudioDevice.Location = new System.Drawing.Point(47, 247);
            this.lbl_AudioDevice.Name = "lbl_AudioDevice";
            this.lbl_AudioDevice.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lbl_AudioDevice.Size = new System.Drawing.Size(103, 41);
            this.lbl_AudioDevice.TabIndex = 41;
            this.lbl_AudioDevice.Text = "Аудиоустройства";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.bt_CheckRecord);
            this.panel2.Controls.Add(this.lbl_checkRecord);
            this.panel2.Controls.Add(this.label3);
            this.panel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.panel2.Location = new System.Drawing.Point(259, 332);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(990, 59);
            this.panel2.TabIndex = 40;
            // 
            // bt_CheckRecord
            // 
            this.bt_CheckRecord.BackColor = System.Drawing.SystemColors.Control;
            this.bt_CheckRecord.BorderColor = System.Drawing.Color.Red;
            this.bt_CheckRecord.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.bt_CheckRecord.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bt_CheckRecord.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bt_CheckRecord.Location = new System.Drawing.Point(0, 3);
            this.bt_CheckRecord.Name = "bt_CheckRecord";
            this.bt_CheckRecord.Size = new System.Drawing.Size(180, 26);
            this.bt_CheckRecord.TabIndex = 46;
            this.bt_CheckRecord.Text = "Выполнить тестовую запись";
            this.bt_CheckRecord.UseVisualStyleBackColor = false;
            this.bt_CheckRecord.Click += new System.EventHandler(this.bt_CheckRecord_Click);
            // 
            // lbl_checkRecord
            // 
            this.lbl_checkRecord.AutoSize = true;
            this.lbl_checkRecord.ForeColor = System.Drawing.Color.Red;
            this.lbl_checkRecord.Location = new System.Drawing.Point(203, 9);
            this.lbl_checkRecord.Name = "lbl_checkRecord";
            this.lbl_checkRecord.Size = new System.Drawing.Size(0, 18);
            this.lbl_checkRecord.TabIndex = 47;
            this.lbl_checkRecord.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 32);
            this.label3.Name = "label3";
            this.label3.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label3.Size = new System.Drawing.Size(548, 23);
            this.label3.TabIndex = 2;
            this.label3.Text = "Необходимо настроить аудиооборудование и проверить качество его работы";
            // 
            // img_AudioDevice
            // 
            this.img_AudioDevice.ErrorImage = null;
            this.img_AudioDevice.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.warning;
            this.img_AudioDevice.InitialImage = global::Evvetia.Voice.Client.Core.Properties.Resources.ok;
            this.img_AudioDevice.Location = new System.Drawing.Point(4, 250);
            this.img_AudioDevice.Name = "img_AudioDevice";
            this.img_AudioDevice.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.img_AudioDevice.Size = new System.Drawing.Size(34, 28);
            this.img_AudioDevice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.img_AudioDevice.TabIndex = 42;
            this.img_AudioDevice.TabStop = false;
            // 
            // panel7
            // 
            this.panel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel7.Controls.Add(this.lbl_AudioDeviceRecorder);
            this.panel7.Controls.Add(this.txt_AudioDeviceRecorder1);
            this.panel7.Controls.Add(this.lb_audioText);
            this.panel7.Controls.Add(this.btn_AudioDevice);
            this.panel7.Location = new System.Drawing.Point(259, 250);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(1003, 75);
            this.panel7.TabIndex = 44;
            // 
            // lbl_AudioDeviceRecorder
            // 
            this.lbl_AudioDeviceRecorder.AutoSize = true;
            this.lbl_AudioDeviceRecorder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lbl_AudioDeviceRecorder.Location = new System.Drawing.Point(3, 48);
            this.lbl_AudioDeviceRecorder.Name = "lbl_AudioDeviceRecorder";
            this.lbl_AudioDeviceRecorder.Size = new System.Drawing.Size(143, 18);
            this.lbl_AudioDeviceRecorder.TabIndex = 51;
            this.lbl_AudioDeviceRecorder.Text = "Устройство записи:";
            // 
            // txt_AudioDeviceRecorder1
            // 
            this.txt_AudioDeviceRecorder1.BackColor = System.Drawing.SystemColors.Control;
            this.txt_AudioDeviceRecorder1.BorderColor = System.Drawing.SystemColors.MenuHighlight;
            this.txt_AudioDeviceRecorder1.Font = new System.Drawing.Font("Segoe UI Semibold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txt_AudioDeviceRecorder1.ForeColor = System.Drawing.Color.Black;
            this.txt_AudioDeviceRecorder1.Location = new System.Drawing.Point(127, 42);
            this.txt_AudioDeviceRecorder1.Name = "txt_AudioDeviceRecorder1";
            this.txt_AudioDeviceRecorder1.Size = new System.Drawing.Size(346, 24);
            this.txt_AudioDeviceRecorder1.TabIndex = 54;
            this.txt_AudioDeviceRecorder1.Text = "Устройство записи отсутствует";
            this.txt_AudioDeviceRecorder1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lb_audioText
            // 
            this.lb_audioText.ForeColor = System.Drawing.Color.Red;
            this.lb_audioText.Location = new System.Drawing.Point(185, 9);
            this.lb_audioText.Name = "lb_audioText";
            this.lb_audioText.Size = new System.Drawing.Size(323, 33);
            this.lb_audioText.TabIndex = 48;
            this.lb_audioText.Text = "Необходимо выполнить настройку аудиооборудования";
            // 
            // btn_AudioDevice
            // 
            this.btn_AudioDevice.BackColor = System.Drawing.SystemColors.Control;
            this.btn_AudioDevice.BorderColor = System.Drawing.Color.Red;
            this.btn_AudioDevice.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.btn_AudioDevice.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btn_AudioDevice.Location = new System.Drawing.Point(0, 3);
            this.btn_AudioDevice.Name = "btn_AudioDevice";
            this.btn_AudioDevice.Size = new System.Drawing.Size(180, 26);
            this.btn_AudioDevice.TabIndex = 47;
            this.btn_AudioDevice.Text = "Настройка";
            this.btn_AudioDevice.UseVisualStyleBackColor = false;
            this.btn_AudioDevice.Click += new System.EventHandler(this.btn_AudioDevice_Click);
            // 
            // img_Csp
            // 
            this.img_Csp.ErrorImage = null;
            this.img_Csp.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.warning;
            this.img_Csp.InitialImage = global::Evvetia.Voice.Client.Core.Properties.Resources.ok;
            this.img_Csp.Location = new System.Drawing.Point(4, 618);
            this.img_Csp.Name = "img_Csp";
            this.img_Csp.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.img_Csp.Size = new System.Drawing.Size(34, 29);
            this.img_Csp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.img_Csp.TabIndex = 14;
            this.img_Csp.TabStop = false;
            // 
            // img_ActivationCode
            // 
            this.img_ActivationCode.ErrorImage = null;
            this.img_ActivationCode.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.warning;
            this.img_ActivationCode.InitialImage = global::Evvetia.Voice.Client.Core.Properties.Resources.ok;
            this.img_ActivationCode.Location = new System.Drawing.Point(4, 465);
            this.img_ActivationCode.Name = "img_ActivationCode";
            this.img_ActivationCode.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.img_ActivationCode.Size = new System.Drawing.Size(34, 28);
            this.img_ActivationCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.img_ActivationCode.TabIndex = 14;
            this.img_ActivationCode.TabStop = false;
            // 
            // img_ShowEvvetia
            // 
            this.img_ShowEvvetia.ErrorImage = null;
            this.img_ShowEvvetia.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.warning;
            this.img_ShowEvvetia.InitialImage = global::Evvetia.Voice.Client.Core.Properties.Resources.ok;
            this.img_ShowEvvetia.Location = new System.Drawing.Point(4, 398);
            this.img_ShowEvvetia.Name = "img_ShowEvvetia";
            this.img_ShowEvvetia.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.img_ShowEvvetia.Size = new System.Drawing.Size(34, 28);
            this.img_ShowEvvetia.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.img_ShowEvvetia.TabIndex = 14;
            this.img_ShowEvvetia.TabStop = false;
            // 
            // img_TestRecord
            // 
            this.img_TestRecord.ErrorImage = null;
            this.img_TestRecord.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.warning;
            this.img_TestRecord.InitialImage = global::Evvetia.Voice.Client.Core.Properties.Resources.ok;
            this.img_TestRecord.Location = new System.Drawing.Point(4, 332);
            this.img_TestRecord.Name = "img_TestRecord";
            this.img_TestRecord.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.img_TestRecord.Size = new System.Drawing.Size(34, 28);
            this.img_TestRecord.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.img_TestRecord.TabIndex = 14;
            this.img_TestRecord.TabStop = false;
            // 
            // lbl_CryptoInfo
            // 
            this.lbl_CryptoInfo.AutoSize = true;
            this.lbl_CryptoInfo.Location = new System.Drawing.Point(47, 615);
            this.lbl_CryptoInfo.Name = "lbl_CryptoInfo";
            this.lbl_CryptoInfo.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lbl_CryptoInfo.Size = new System.Drawing.Size(99, 41);
            this.lbl_CryptoInfo.TabIndex = 2;
            this.lbl_CryptoInfo.Text = "Токен члена ГЭК";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(47, 462);
            this.label5.Name = "label5";
            this.label5.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label5.Size = new System.Drawing.Size(80, 59);
            this.label5.TabIndex = 2;
            this.label5.Text = "Код активации\r\nэкзамена";
            // 
            // lbl_EvvetiaShowInfo
            // 
            this.lbl_EvvetiaShowInfo.AutoSize = true;
            this.lbl_EvvetiaShowInfo.Location = new System.Drawing.Point(47, 395);
            this.lbl_EvvetiaShowInfo.Name = "lbl_EvvetiaShowInfo";
            this.lbl_EvvetiaShowInfo.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lbl_EvvetiaShowInfo.Size = new System.Drawing.Size(108, 41);
            this.lbl_EvvetiaShowInfo.TabIndex = 2;
            this.lbl_EvvetiaShowInfo.Text = "Отображение КИМ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(47, 329);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label1.Size = new System.Drawing.Size(78, 41);
            this.label1.TabIndex = 2;
            this.label1.Text = "Тестовая запись";
            // 
            // lbl_CspStatus
            // 
            this.lbl_CspStatus.AutoSize = true;
            this.lbl_CspStatus.Location = new System.Drawing.Point(163, 615);
            this.lbl_CspStatus.Name = "lbl_CspStatus";
            this.lbl_CspStatus.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lbl_CspStatus.Size = new System.Drawing.Size(79, 23);
            this.lbl_CspStatus.TabIndex = 7;
            this.lbl_CspStatus.Text = "Ожидание";
            // 
            // lb_ActivationCodeStatus
            // 
            this.lb_ActivationCodeStatus.AutoSize = true;
            this.lb_ActivationCodeStatus.Location = new System.Drawing.Point(163, 462);
            this.lb_ActivationCodeStatus.Name = "lb_ActivationCodeStatus";
            this.lb_ActivationCodeStatus.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lb_ActivationCodeStatus.Size = new System.Drawing.Size(79, 23);
            this.lb_ActivationCodeStatus.TabIndex = 7;
            this.lb_ActivationCodeStatus.Text = "Ожидание";
            // 
            // lbl_EvvetiaShowStatus
            // 
            this.lbl_EvvetiaShowStatus.AutoSize = true;
            this.lbl_EvvetiaShowStatus.Location = new System.Drawing.Point(163, 395);
            this.lbl_EvvetiaShowStatus.Name = "lbl_EvvetiaShowStatus";
            this.lbl_EvvetiaShowStatus.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lbl_EvvetiaShowStatus.Size = new System.Drawing.Size(79, 23);
            this.lbl_EvvetiaShowStatus.TabIndex = 7;
            this.lbl_EvvetiaShowStatus.Text = "Ожидание";
            // 
            // lbl_recordStatus
            // 
            this.lbl_recordStatus.AutoSize = true;
            this.lbl_recordStatus.Location = new System.Drawing.Point(163, 329);
            this.lbl_recordStatus.Name = "lbl_recordStatus";
            this.lbl_recordStatus.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lbl_recordStatus.Size = new System.Drawing.Size(79, 23);
            this.lbl_recordStatus.TabIndex = 8;
            this.lbl_recordStatus.Text = "Ожидание";
            // 
            // lbl_AudioDeviceStatus
            // 
            this.lbl_AudioDeviceStatus.AutoSize = true;
            this.lbl_AudioDeviceStatus.Location = new System.Drawing.Point(163, 247);
            this.lbl_AudioDeviceStatus.Name = "lbl_AudioDeviceStatus";
            this.lbl_AudioDeviceStatus.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lbl_AudioDeviceStatus.Size = new System.Drawing.Size(82, 41);
            this.lbl_AudioDeviceStatus.TabIndex = 43;
            this.lbl_AudioDeviceStatus.Text = "Не выполнено";
            // 
            // _lblSystemDate
            // 
            this._lblSystemDate.AutoSize = true;
            this._lblSystemDate.Location = new System.Drawing.Point(47, 36);
            this._lblSystemDate.Name = "_lblSystemDate";
            this._lblSystemDate.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this._lblSystemDate.Size = new System.Drawing.Size(100, 41);
            this._lblSystemDate.TabIndex = 52;
            this._lblSystemDate.Text = "Системные дата и время";
            // 
            // _lblSystemDateStatus
            // 
            this._lblSystemDateStatus.AutoSize = true;
            this._lblSystemDateStatus.Location = new System.Drawing.Point(163, 36);
            this._lblSystemDateStatus.Name = "_lblSystemDateStatus";
            this._lblSystemDateStatus.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this._lblSystemDateStatus.Size = new System.Drawing.Size(79, 23);
            this._lblSystemDateStatus.TabIndex = 53;
            this._lblSystemDateStatus.Text = "Ожидание";
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this._cbSystemDate);
            this.panel9.Controls.Add(this._lblCurrentDate);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(259, 39);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(1003, 42);
            this.panel9.TabIndex = 57;
            // 
            // _cbSystemDate
            // 
            this._cbSystemDate.AutoSize = true;
            this._cbSystemDate.Dock = System.Windows.Forms.DockStyle.Top;
            this._cbSystemDate.Location = new System.Drawing.Point(0, 18);
            this._cbSystemDate.Margin = new System.Windows.Forms.Padding(3, 300, 3, 3);
            this._cbSystemDate.Name = "_cbSystemDate";
            this._cbSystemDate.Padding = new System.Windows.Forms.Padding(4, 8, 0, 0);
            this._cbSystemDate.Size = new System.Drawing.Size(1003, 30);
            this._cbSystemDate.TabIndex = 1;
            this._cbSystemDate.Text = "Системное время установлено корректно";
            this._cbSystemDate.UseVisualStyleBackColor = true;
            this._cbSystemDate.CheckedChanged += new System.EventHandler(this._cbSystemDate_CheckedChanged);
            // 
            // _lblCurrentDate
            // 
            this._lblCurrentDate.AutoSize = true;
            this._lblCurrentDate.Dock = System.Windows.Forms.DockStyle.Top;
            this._lblCurrentDate.Location = new System.Drawing.Point(0, 0);
            this._lblCurrentDate.Name = "_lblCurrentDate";
            this._lblCurrentDate.Size = new System.Drawing.Size(578, 18);
            this._lblCurrentDate.TabIndex = 0;
            this._lblCurrentDate.Text = "Подтвердите корректность текущего системного времени: DD.MM.YYY hh:mm:ss";
            // 
            // lbl_FullPackageInfo
            // 
            this.lbl_FullPackageInfo.AutoSize = true;
            this.lbl_FullPackageInfo.Location = new System.Drawing.Point(47, 181);
            this.lbl_FullPackageInfo.Name = "lbl_FullPackageInfo";
            this.lbl_FullPackageInfo.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lbl_FullPackageInfo.Size = new System.Drawing.Size(94, 23);
            this.lbl_FullPackageInfo.TabIndex = 58;
            this.lbl_FullPackageInfo.Text = "Загрузка ЭМ";
            // 
            // lbl_FullPackageStatus
            // 
            this.lbl_FullPackageStatus.AutoSize = true;
            this.lbl_FullPackageStatus.Location = new System.Drawing.Point(163, 181);
            this.lbl_FullPackageStatus.Name = "lbl_FullPackageStatus";
            this.lbl_FullPackageStatus.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lbl_FullPackageStatus.Size = new System.Drawing.Size(79, 23);
            this.lbl_FullPackageStatus.TabIndex = 59;
            this.lbl_FullPackageStatus.Text = "Ожидание";
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.rbLoadFullPackage);
            this.panel10.Controls.Add(this.lblFullPackageMessage);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel10.Location = new System.Drawing.Point(259, 184);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(1003, 59);
            this.panel10.TabIndex = 60;
            // 
            // rbLoadFullPackage
            // 
            this.rbLoadFullPackage.BackColor = System.Drawing.SystemColors.Control;
            this.rbLoadFullPackage.BorderColor = System.Drawing.Color.Red;
            this.rbLoadFullPackage.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.rbLoadFullPackage.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbLoadFullPackage.Location = new System.Drawing.Point(3, 3);
            this.rbLoadFullPackage.Name = "rbLoadFullPackage";
            this.rbLoadFullPackage.Size = new System.Drawing.Size(177, 26);
            this.rbLoadFullPackage.TabIndex = 52;
            this.rbLoadFullPackage.Text = "Загрузить";
            this.rbLoadFullPackage.UseVisualStyleBackColor = false;
            this.rbLoadFullPackage.Click += new System.EventHandler(this.rbLoadFullPackage_Click);
            // 
            // lblFullPackageMessage
            // 
            this.lblFullPackageMessage.AutoSize = true;
            this.lblFullPackageMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblFullPackageMessage.ForeColor = System.Drawing.Color.Red;
            this.lblFullPackageMessage.Location = new System.Drawing.Point(0, 31);
            this.lblFullPackageMessage.MaximumSize = new System.Drawing.Size(800, 0);
            this.lblFullPackageMessage.Name = "lblFullPackageMessage";
            this.lblFullPackageMessage.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.lblFullPackageMessage.Size = new System.Drawing.Size(0, 28);
            this.lblFullPackageMessage.TabIndex = 51;
            // 
            // lbl_CertPackageInfo
            // 
            this.lbl_CertPackageInfo.AutoSize = true;
            this.lbl_CertPackageInfo.Location = new System.Drawing.Point(47, 523);
            this.lbl_CertPackageInfo.Name = "lbl_CertPackageInfo";
            this.lbl_CertPackageInfo.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lbl_CertPackageInfo.Size = new System.Drawing.Size(106, 59);
            this.lbl_CertPackageInfo.TabIndex = 62;
            this.lbl_CertPackageInfo.Text = "Пакет сертификатов РЦОИ";
            // 
            // lbl_CertPackageStatus
            // 
            this.lbl_CertPackageStatus.AutoSize = true;
            this.lbl_CertPackageStatus.Location = new System.Drawing.Point(163, 523);
            this.lbl_CertPackageStatus.Name = "lbl_CertPackageStatus";
            this.lbl_CertPackageStatus.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lbl_CertPackageStatus.Size = new System.Drawing.Size(79, 23);
            this.lbl_CertPackageStatus.TabIndex = 63;
            this.lbl_CertPackageStatus.Text = "Ожидание";
            // 
            // certPackageCtrl
            // 
            this.certPackageCtrl.AutoSize = true;
            this.certPackageCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.certPackageCtrl.BackColor = System.Drawing.Color.Transparent;
            this.certPackageCtrl.Location = new System.Drawing.Point(260, 527);
            this.certPackageCtrl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.certPackageCtrl.Name = "certPackageCtrl";
            this.certPackageCtrl.Size = new System.Drawing.Size(304, 83);
            this.certPackageCtrl.TabIndex = 64;
            // 
            // panel18
            // 
            this.panel18.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel18.Location = new System.Drawing.Point(14, 12);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(1253, 31);
            this.panel18.TabIndex = 7;
            // 
            // TechRequirementsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.Controls.Add(this.panel5);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "TechRequirementsView";
            this.Size = new System.Drawing.Size(1283, 808);
            this.panel5.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.pnl.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tablePanel.ResumeLayout(false);
            this.tablePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_CertPackage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.img_FullPackage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgDateStatus)).EndInit();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgPassport)).EndInit();
            this.pnlCheckCD.ResumeLayout(false);
            this.pnlCheckCD.PerformLayout();
            this.pnError.ResumeLayout(false);
            this.pnError.PerformLayout();
            this.pnl_CheckCdRom.ResumeLayout(false);
            this.pnl_CheckCdRom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_CdRom)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            this.panel17.ResumeLayout(false);
            this.panel17.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_AudioDevice)).EndInit();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_Csp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.img_ActivationCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.img_ShowEvvetia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.img_TestRecord)).EndInit();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Panel pnl;
        private System.Windows.Forms.Panel panel1;
        private Evvetia.Voice.Client.Core.Wizard.Controls.TableLayoutPanelBuffered tablePanel;
        private Evvetia.Voice.Client.Core.Wizard.Controls.RedButton cmdPassport;
        private System.Windows.Forms.Label lb_Passport;
        private System.Windows.Forms.Label label7;
        private Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox imgPassport;
        private System.Windows.Forms.Panel pnlCheckCD;
        private System.Windows.Forms.Panel pnl_CheckCdRom;
        private Evvetia.Voice.Client.Core.Wizard.Controls.RedButton btn_CheckCdRom;
        private System.Windows.Forms.Label lbl_CdRomInfo;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lbl_CdRomStatus;
        private Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox img_CdRom;
        private System.Windows.Forms.Panel panel3;
        private Evvetia.Voice.Client.Core.Wizard.Controls.RedButton btn_showEvvetia;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button bt_SaveActivationCode;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Label lbl_CheckTokenNeeded;
        private System.Windows.Forms.Label lbl_SelectContainerText;
        private System.Windows.Forms.Panel panel17;
        private System.Windows.Forms.Label lbl_CheckCryptoError;
        private Evvetia.Voice.Client.Core.Wizard.Controls.RedButton btn_CheckCrypto;
        private System.Windows.Forms.Label lbl_CspMessage;
        private System.Windows.Forms.Label lbl_AudioDevice;
        private System.Windows.Forms.Panel panel2;
        private Evvetia.Voice.Client.Core.Wizard.Controls.RedButton bt_CheckRecord;
        private System.Windows.Forms.Label label3;
        private Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox img_AudioDevice;
        private System.Windows.Forms.Label lbl_AudioDeviceStatus;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Label lb_audioText;
        private Evvetia.Voice.Client.Core.Wizard.Controls.RedButton btn_AudioDevice;
        private Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox img_Csp;
        private Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox img_ActivationCode;
        private Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox img_ShowEvvetia;
        private Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox img_TestRecord;
        private System.Windows.Forms.Label lbl_CryptoInfo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbl_EvvetiaShowInfo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbl_CspStatus;
        private System.Windows.Forms.Label lb_ActivationCodeStatus;
        private System.Windows.Forms.Label lbl_EvvetiaShowStatus;
        private System.Windows.Forms.Label lbl_recordStatus;
        private System.Windows.Forms.Label lbl_AudioDeviceRecorder;
        private Evvetia.Voice.Client.Core.Wizard.Controls.Blabel txt_AudioDeviceRecorder1;
        private Evvetia.Voice.Client.Core.Wizard.Controls.Blabel lb_ActivationCode;
        private Evvetia.Voice.Client.Core.Wizard.Controls.RedComboBox comboBoxCdRom;
        private System.Windows.Forms.Label lbl_CdRomMessage;
        private System.Windows.Forms.Label lbPassportText;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel pnError;
        private System.Windows.Forms.Label lbCdRomMessageError;
        private System.Windows.Forms.Label lbl_checkRecord;
        private System.Windows.Forms.Label lbPassportMsg;
        private Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox imgDateStatus;
        private System.Windows.Forms.Label _lblSystemDate;
        private System.Windows.Forms.Label _lblSystemDateStatus;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.CheckBox _cbSystemDate;
        private System.Windows.Forms.Label _lblCurrentDate;
        private Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox img_FullPackage;
        private System.Windows.Forms.Label lbl_FullPackageInfo;
        private System.Windows.Forms.Label lbl_FullPackageStatus;
        private System.Windows.Forms.Panel panel10;
        private Evvetia.Voice.Client.Core.Wizard.Controls.RedButton rbLoadFullPackage;
        private System.Windows.Forms.Label lblFullPackageMessage;
        private System.Windows.Forms.Panel panel18;
        private global::Clients.Common.ContainerControls.ExtendControlsOgeEge extendControlsOgeEge1;
        private Evvetia.Voice.Client.Core.Wizard.Controls.CustomPictureBox img_CertPackage;
        private System.Windows.Forms.Label lbl_CertPackageInfo;
        private System.Windows.Forms.Label lbl_CertPackageStatus;
        private Evvetia.Voice.Client.Core.Wizard.Controls.CertPackageCtrl certPackageCtrl;
    }
}
