namespace Evvetia.Voice.Client.Core.Wizard.View.Moscow
{
    partial class OrganisatorReadEvvetiaZipStartupView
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
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btn_KeyUpload;
        private System.Windows.Forms.Label lb_errorMessage;
        private System.Windows.Forms.Button bt_BackToPassword;
        private System.Windows.Forms.Label lbProcess;
        private System.Windows.Forms.TreeView treeErrorMessage;


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel11 = new System.Windows.Forms.Panel();
            this.treeErrorMessage = new System.Windows.Forms.TreeView();
            this.lbProcess = new System.Windows.Forms.Label();
            this.bt_BackToPassword = new System.Windows.Forms.Button();
            this.btn_KeyUpload = new System.Windows.Forms.Button();
            this.lb_errorMessage = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.panel11.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.Color.Transparent;
            this.panel11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel11.Controls.Add(this.treeErrorMessage);
            this.panel11.Controls.Add(this.lbProcess);
            this.panel11.Controls.Add(this.bt_BackToPassword);
            this.panel11.Controls.Add(this.btn_KeyUpload);
            this.panel11.Controls.Add(this.lb_errorMessage);
            this.panel11.Controls.Add(this.lblMessage);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel11.Location = new System.Drawing.Point(0, 0);
            this.panel11.Name = "panel11";
            this.panel11.Padding = new System.Windows.Forms.Padding(12, 11, 12, 11);
            this.panel11.Size = new System.Drawing.Size(1192, 702);
            this.panel11.TabIndex = 10;
            // 
            // treeErrorMessage
            // 
            this.treeErrorMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.treeErrorMessage.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.treeErrorMessage.ForeColor = System.Drawing.Color.OrangeRed;
            this.treeErrorMessage.FullRowSelect = true;
            this.treeErrorMessage.ItemHeight = 19;
            this.treeErrorMessage.Location = new System.Drawing.Point(12, 562);
            this.treeErrorMessage.Name = "treeErrorMessage";
            this.treeErrorMessage.ShowLines = false;
            this.treeErrorMessage.ShowPlusMinus = false;
            this.treeErrorMessage.ShowRootLines = false;
            this.treeErrorMessage.Size = new System.Drawing.Size(1166, 127);
            this.treeErrorMessage.TabIndex = 27;
            // 
            // lbProcess
            // 
            this.lbProcess.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lbProcess.BackColor = System.Drawing.Color.LimeGreen;
            this.lbProcess.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbProcess.ForeColor = System.Drawing.SystemColors.Window;
            this.lbProcess.Location = new System.Drawing.Point(431, 396);
            this.lbProcess.Name = "lbProcess";
            this.lbProcess.Size = new System.Drawing.Size(327, 18);
            this.lbProcess.TabIndex = 26;
            this.lbProcess.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bt_BackToPassword
            // 
            this.bt_BackToPassword.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.bt_BackToPassword.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.bt_BackToPassword.BackColor = System.Drawing.Color.White;
            this.bt_BackToPassword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_BackToPassword.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.bt_BackToPassword.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.back_481;
            this.bt_BackToPassword.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_BackToPassword.Location = new System.Drawing.Point(431, 467);
            this.bt_BackToPassword.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.bt_BackToPassword.MinimumSize = new System.Drawing.Size(300, 0);
            this.bt_BackToPassword.Name = "bt_BackToPassword";
            this.bt_BackToPassword.Size = new System.Drawing.Size(327, 56);
            this.bt_BackToPassword.TabIndex = 25;
            this.bt_BackToPassword.Text = "       Изменить пароль/ключ доступа к ЭМ";
            this.bt_BackToPassword.UseVisualStyleBackColor = false;
            this.bt_BackToPassword.Visible = false;
            this.bt_BackToPassword.Click += new System.EventHandler(this.bt_BackToPassword_Click);
            // 
            // btn_KeyUpload
            // 
            this.btn_KeyUpload.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_KeyUpload.AutoSize = true;
            this.btn_KeyUpload.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btn_KeyUpload.BackColor = System.Drawing.Color.White;
            this.btn_KeyUpload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_KeyUpload.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.btn_KeyUpload.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_KeyUpload.Location = new System.Drawing.Point(431, 324);
            this.btn_KeyUpload.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.btn_KeyUpload.MaximumSize = new System.Drawing.Size(327, 57);
            this.btn_KeyUpload.MinimumSize = new System.Drawing.Size(327, 57);
            this.btn_KeyUpload.Name = "btn_KeyUpload";
            this.btn_KeyUpload.Size = new System.Drawing.Size(327, 57);
            this.btn_KeyUpload.TabIndex = 25;
            this.btn_KeyUpload.Text = "Перейти к сдаче экзамена";
            this.btn_KeyUpload.UseVisualStyleBackColor = false;
            this.btn_KeyUpload.Click += new System.EventHandler(this.btn_KeyUpload_Click);
            // 
            // lb_errorMessage
            // 
            this.lb_errorMessage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lb_errorMessage.AutoSize = true;
            this.lb_errorMessage.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lb_errorMessage.ForeColor = System.Drawing.Color.Red;
            this.lb_errorMessage.Location = new System.Drawing.Point(427, 430);
            this.lb_errorMessage.Name = "lb_errorMessage";
            this.lb_errorMessage.Size = new System.Drawing.Size(45, 21);
            this.lb_errorMessage.TabIndex = 8;
            this.lb_errorMessage.Text = "error";
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblMessage.AutoSize = true;
            this.lblMessage.Font = new System.Drawing.Font("Segoe UI Semibold", 18F);
            this.lblMessage.Location = new System.Drawing.Point(431, 263);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(252, 32);
            this.lblMessage.TabIndex = 8;
            this.lblMessage.Text = "Вставьте диск с КИМ";
            this.lblMessage.Visible = false;
            // 
            // OrganisatorReadEvvetiaZipStartupView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel11);
            this.Name = "OrganisatorReadEvvetiaZipStartupView";
            this.Size = new System.Drawing.Size(1192, 702);
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
