namespace Evvetia.Voice.Client.Core.Wizard.View
{
    partial class CheckTokenLiteView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckTokenLiteView));
            this.panel8 = new System.Windows.Forms.Panel();
            this.pnlPackageInfo = new System.Windows.Forms.Panel();
            this.lnkDelPackage = new System.Windows.Forms.LinkLabel();
            this.lblPackageInfo = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.btn_Print = new Evvetia.Common.Controls.ColoredButton();
            this._flpEvvetiaErrors = new System.Windows.Forms.FlowLayoutPanel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this._btnReadKims = new System.Windows.Forms.Button();
            this.pn_status = new System.Windows.Forms.FlowLayoutPanel();
            this.tokenValidationControl1 = new Evvetia.Voice.Client.Core.Wizard.Controls.TokenValidationControl();
            this.pnl_Additional = new System.Windows.Forms.Panel();
            this.panel8.SuspendLayout();
            this.pnlPackageInfo.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Controls.Add(this.pnlPackageInfo);
            this.panel8.Controls.Add(this.panel7);
            this.panel8.Controls.Add(this._flpEvvetiaErrors);
            this.panel8.Controls.Add(this.panel9);
            this.panel8.Controls.Add(this.panel3);
            this.panel8.Controls.Add(this.pn_status);
            this.panel8.Controls.Add(this.tokenValidationControl1);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Padding = new System.Windows.Forms.Padding(12, 11, 12, 11);
            this.panel8.Size = new System.Drawing.Size(1242, 645);
            this.panel8.TabIndex = 20;
            // 
            // pnlPackageInfo
            // 
            this.pnlPackageInfo.Controls.Add(this.lnkDelPackage);
            this.pnlPackageInfo.Controls.Add(this.lblPackageInfo);
            this.pnlPackageInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlPackageInfo.Location = new System.Drawing.Point(12, 594);
            this.pnlPackageInfo.Name = "pnlPackageInfo";
            this.pnlPackageInfo.Size = new System.Drawing.Size(1216, 38);
            this.pnlPackageInfo.TabIndex = 29;
            this.pnlPackageInfo.Visible = false;
            // 
            // lnkDelPackage
            // 
            this.lnkDelPackage.AutoSize = true;
            this.lnkDelPackage.Dock = System.Windows.Forms.DockStyle.Left;
            this.lnkDelPackage.Location = new System.Drawing.Point(105, 0);
            this.lnkDelPackage.Name = "lnkDelPackage";
            this.lnkDelPackage.Size = new System.Drawing.Size(53, 14);
            this.lnkDelPackage.TabIndex = 1;
            this.lnkDelPackage.TabStop = true;
            this.lnkDelPackage.Text = "Удалить";
            this.lnkDelPackage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDelPackage_LinkClicked);
            // 
            // lblPackageInfo
            // 
            this.lblPackageInfo.AutoSize = true;
            this.lblPackageInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblPackageInfo.Location = new System.Drawing.Point(0, 0);
            this.lblPackageInfo.Name = "lblPackageInfo";
            this.lblPackageInfo.Size = new System.Drawing.Size(105, 14);
            this.lblPackageInfo.TabIndex = 0;
            this.lblPackageInfo.Text = "[EvvetiaPackage info]";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.btn_Print);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(12, 286);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(1216, 55);
            this.panel7.TabIndex = 18;
            // 
            // btn_Print
            // 
            this.btn_Print.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btn_Print.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btn_Print.BackColor = System.Drawing.Color.Red;
            this.btn_Print.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Print.BackgroundImage")));
            this.btn_Print.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Print.ColorSchema = Evvetia.Common.Controls.ColoredButton.ButtonColorEnum.Red;
            this.btn_Print.FlatAppearance.BorderSize = 0;
            this.btn_Print.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Print.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
            this.btn_Print.ForeColor = System.Drawing.Color.White;
            this.btn_Print.Location = new System.Drawing.Point(434, 11);
            this.btn_Print.Margin = new System.Windows.Forms.Padding(8);
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.Padding = new System.Windows.Forms.Padding(9, 2, 9, 2);
            this.btn_Print.Size = new System.Drawing.Size(226, 34);
            this.btn_Print.TabIndex = 23;
            this.btn_Print.Text = "Перейти к сдаче экзамена";
            this.btn_Print.UseVisualStyleBackColor = false;
            this.btn_Print.Visible = false;
            this.btn_Print.Click += new System.EventHandler(this.btn_Print_Click);
            // 
            // _flpEvvetiaErrors
            // 
            this._flpEvvetiaErrors.AutoScroll = true;
            this._flpEvvetiaErrors.BackColor = System.Drawing.Color.White;
            this._flpEvvetiaErrors.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._flpEvvetiaErrors.Dock = System.Windows.Forms.DockStyle.Top;
            this._flpEvvetiaErrors.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._flpEvvetiaErrors.Location = new System.Drawing.Point(12, 191);
            this._flpEvvetiaErrors.Name = "_flpEvvetiaErrors";
            this._flpEvvetiaErrors.Size = new System.Drawing.Size(1216, 95);
            this._flpEvvetiaErrors.TabIndex = 28;
            this._flpEvvetiaErrors.Visible = false;
            this._flpEvvetiaErrors.WrapContents = false;
            // 
            // panel9
            // 
            this.panel9.AutoSize = true;
            this.panel9.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel9.Location = new System.Drawing.Point(12, 191);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(1216, 0);
            this.panel9.TabIndex = 6;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this._btnReadKims);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(12, 146);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.panel3.Size = new System.Drawing.Size(1216, 45);
            this.panel3.TabIndex = 27;
            // 
            // _btnReadKims
            // 
            this._btnReadKims.Dock = System.Windows.Forms.DockStyle.Left;
            this._btnReadKims.Location = new System.Drawing.Point(0, 5);
            this._btnReadKims.Name = "_btnReadKims";
            this._btnReadKims.Size = new System.Drawing.Size(214, 35);
            this._btnReadKims.TabIndex = 25;
            this._btnReadKims.Text = "Прочитать КИМ";
            this._btnReadKims.UseVisualStyleBackColor = true;
            this._btnReadKims.Visible = false;
            this._btnReadKims.Click += new System.EventHandler(this._btnReadKims_Click);
            // 
            // pn_status
            // 
            this.pn_status.AutoScroll = true;
            this.pn_status.AutoSize = true;
            this.pn_status.BackColor = System.Drawing.Color.White;
            this.pn_status.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pn_status.Dock = System.Windows.Forms.DockStyle.Top;
            this.pn_status.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pn_status.Location = new System.Drawing.Point(12, 51);
            this.pn_status.MinimumSize = new System.Drawing.Size(2, 95);
            this.pn_status.Name = "pn_status";
            this.pn_status.Size = new System.Drawing.Size(1216, 95);
            this.pn_status.TabIndex = 24;
            this.pn_status.WrapContents = false;
            // 
            // tokenValidationControl1
            // 
            this.tokenValidationControl1.BackColor = System.Drawing.Color.Transparent;
            this.tokenValidationControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tokenValidationControl1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tokenValidationControl1.IgnoreKey = false;
            this.tokenValidationControl1.Location = new System.Drawing.Point(12, 11);
            this.tokenValidationControl1.Name = "tokenValidationControl1";
            this.tokenValidationControl1.Size = new System.Drawing.Size(1216, 40);
            this.tokenValidationControl1.TabIndex = 20;
            // 
            // pnl_Additional
            // 
            this.pnl_Additional.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_Additional.Location = new System.Drawing.Point(12, 688);
            this.pnl_Additional.Name = "pnl_Additional";
            this.pnl_Additional.Size = new System.Drawing.Size(1074, 100);
            this.pnl_Additional.TabIndex = 9;
            // 
            // CheckTokenLiteView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel8);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "CheckTokenLiteView";
            this.Size = new System.Drawing.Size(1242, 645);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.pnlPackageInfo.ResumeLayout(false);
            this.pnlPackageInfo.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel pnl_Additional;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel9;
        private Evvetia.Voice.Client.Core.Wizard.Controls.TokenValidationControl tokenValidationControl1;
        private Evvetia.Common.Controls.ColoredButton btn_Print;
        private System.Windows.Forms.FlowLayoutPanel pn_status;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button _btnReadKims;
        private System.Windows.Forms.FlowLayoutPanel _flpEvvetiaErrors;
        private System.Windows.Forms.Panel pnlPackageInfo;
        private System.Windows.Forms.LinkLabel lnkDelPackage;
        private System.Windows.Forms.Label lblPackageInfo;
    }
}
