using Evvetia.Common.Controls;
using Evvetia.Voice.Client.Core.Wizard.Controls;

namespace Evvetia.Voice.Client.Core.Wizard.View
{
    partial class RegistrationNumberView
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationNumberView));
            this.pn_registrationDataContainer = new System.Windows.Forms.Panel();
            this.panelBody = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.btn_Start = new Evvetia.Common.Controls.ColoredButton();
            this.label1 = new System.Windows.Forms.Label();
            this.parentPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.gradientPanel1 = new Evvetia.Voice.Client.Core.Wizard.Controls.GradientPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.linkLabel1 = new System.Windows.Forms.Label();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.tb_Number3 = new Evvetia.Common.Controls.NumericTextBox();
            this.lb_error = new System.Windows.Forms.Label();
            this.tb_Number1 = new Evvetia.Common.Controls.NumericTextBox();
            this.tb_Number2 = new Evvetia.Common.Controls.NumericTextBox();
            this.pn_registrationDataContainer.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.panel7.SuspendLayout();
            this.parentPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pn_registrationDataContainer
            // 
            this.pn_registrationDataContainer.BackColor = System.Drawing.Color.Transparent;
            this.pn_registrationDataContainer.Controls.Add(this.panelBody);
            this.pn_registrationDataContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pn_registrationDataContainer.Location = new System.Drawing.Point(0, 0);
            this.pn_registrationDataContainer.Name = "pn_registrationDataContainer";
            this.pn_registrationDataContainer.Padding = new System.Windows.Forms.Padding(10);
            this.pn_registrationDataContainer.Size = new System.Drawing.Size(1280, 696);
            this.pn_registrationDataContainer.TabIndex = 1;
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.panel7);
            this.panelBody.Controls.Add(this.parentPanel);
            this.panelBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBody.Location = new System.Drawing.Point(10, 10);
            this.panelBody.Margin = new System.Windows.Forms.Padding(0);
            this.panelBody.Name = "panelBody";
            this.panelBody.Padding = new System.Windows.Forms.Padding(6);
            this.panelBody.Size = new System.Drawing.Size(1260, 676);
            this.panelBody.TabIndex = 9;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.btn_Start);
            this.panel7.Controls.Add(this.label1);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel7.Location = new System.Drawing.Point(6, 630);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(1248, 40);
            this.panel7.TabIndex = 1;
            // 
            // btn_Start
            // 
            this.btn_Start.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Start.BackgroundImage")));
            this.btn_Start.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Start.ColorSchema = default(Evvetia.Common.Controls.ColoredButton.ButtonColorEnum);
            this.btn_Start.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Start.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_Start.FlatAppearance.BorderSize = 0;
            this.btn_Start.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Start.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
            this.btn_Start.ForeColor = System.Drawing.Color.White;
            this.btn_Start.Location = new System.Drawing.Point(1090, 0);
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.btn_Start.Size = new System.Drawing.Size(158, 40);
            this.btn_Start.TabIndex = 9;
            this.btn_Start.Text = "Далее";
            this.btn_Start.UseVisualStyleBackColor = false;
            this.btn_Start.Visible = false;
            this.btn_Start.Click += new System.EventHandler(this.btn_Start_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(149)))), ((int)(((byte)(179)))));
            this.label1.Location = new System.Drawing.Point(3, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 19);
            this.label1.TabIndex = 81;
            this.label1.TabStop = true;
            this.label1.Text = "Завершить экзамен";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // parentPanel
            // 
            this.parentPanel.BackColor = System.Drawing.Color.Transparent;
            this.parentPanel.Controls.Add(this.panel1);
            this.parentPanel.Controls.Add(this.panel2);
            this.parentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.parentPanel.Location = new System.Drawing.Point(6, 6);
            this.parentPanel.Name = "parentPanel";
            this.parentPanel.Padding = new System.Windows.Forms.Padding(3);
            this.parentPanel.Size = new System.Drawing.Size(1248, 664);
            this.parentPanel.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Controls.Add(this.gradientPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1242, 80);
            this.panel1.TabIndex = 13;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Segoe UI Light", 50F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.lblTitle.Size = new System.Drawing.Size(1124, 77);
            this.lblTitle.TabIndex = 26;
            this.lblTitle.Text = "Единый государственный экзамен по предмету {0}";
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gradientPanel1.Location = new System.Drawing.Point(0, 77);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.Size = new System.Drawing.Size(1242, 3);
            this.gradientPanel1.TabIndex = 27;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.linkLabel1);
            this.panel2.Controls.Add(this.lbl_Title);
            this.panel2.Controls.Add(this.tb_Number3);
            this.panel2.Controls.Add(this.lb_error);
            this.panel2.Controls.Add(this.tb_Number1);
            this.panel2.Controls.Add(this.tb_Number2);
            this.panel2.Location = new System.Drawing.Point(233, 224);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(783, 264);
            this.panel2.TabIndex = 9;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkLabel1.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.linkLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(149)))), ((int)(((byte)(179)))));
            this.linkLabel1.Location = new System.Drawing.Point(156, 155);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(220, 19);
            this.linkLabel1.TabIndex = 80;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Расположение номера на бланке";
            this.linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
            // 
            // lbl_Title
            // 
            this.lbl_Title.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lbl_Title.AutoSize = true;
            this.lbl_Title.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
            this.lbl_Title.Location = new System.Drawing.Point(143, 27);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new System.Drawing.Size(414, 28);
            this.lbl_Title.TabIndex = 2;
            this.lbl_Title.Text = "Введите номер вашего бланка регистрации";
            // 
            // tb_Number3
            // 
            this.tb_Number3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tb_Number3.BackColor = System.Drawing.Color.White;
            this.tb_Number3.Font = new System.Drawing.Font("Segoe UI Light", 56F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tb_Number3.Location = new System.Drawing.Point(426, 63);
            this.tb_Number3.MaxLength = 6;
            this.tb_Number3.MaxValue = 0;
            this.tb_Number3.Name = "tb_Number3";
            this.tb_Number3.NullValue = null;
            this.tb_Number3.Pattern = null;
            this.tb_Number3.Size = new System.Drawing.Size(213, 82);
            this.tb_Number3.TabIndex = 6;
            this.tb_Number3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tb_Number3.Value = 0;
            // 
            // lb_error
            // 
            this.lb_error.AutoSize = true;
            this.lb_error.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lb_error.Font = new System.Drawing.Font("Segoe UI", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lb_error.ForeColor = System.Drawing.Color.Red;
            this.lb_error.Location = new System.Drawing.Point(0, 223);
            this.lb_error.Name = "lb_error";
            this.lb_error.Size = new System.Drawing.Size(97, 41);
            this.lb_error.TabIndex = 12;
            this.lb_error.Text = "label2";
            this.lb_error.Visible = false;
            // 
            // tb_Number1
            // 
            this.tb_Number1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tb_Number1.BackColor = System.Drawing.Color.White;
            this.tb_Number1.Font = new System.Drawing.Font("Segoe UI Light", 56F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tb_Number1.Location = new System.Drawing.Point(148, 63);
            this.tb_Number1.MaxLength = 1;
            this.tb_Number1.MaxValue = 0;
            this.tb_Number1.Name = "tb_Number1";
            this.tb_Number1.NullValue = null;
            this.tb_Number1.Pattern = null;
            this.tb_Number1.Size = new System.Drawing.Size(53, 82);
            this.tb_Number1.TabIndex = 4;
            this.tb_Number1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tb_Number1.Value = 0;
            this.tb_Number1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tb_Number1_KeyUp);
            // 
            // tb_Number2
            // 
            this.tb_Number2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tb_Number2.BackColor = System.Drawing.Color.White;
            this.tb_Number2.Font = new System.Drawing.Font("Segoe UI Light", 56F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tb_Number2.Location = new System.Drawing.Point(207, 63);
            this.tb_Number2.MaxLength = 6;
            this.tb_Number2.MaxValue = 0;
            this.tb_Number2.Name = "tb_Number2";
            this.tb_Number2.NullValue = null;
            this.tb_Number2.Pattern = null;
            this.tb_Number2.Size = new System.Drawing.Size(213, 82);
            this.tb_Number2.TabIndex = 5;
            this.tb_Number2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tb_Number2.Value = 0;
            // 
            // RegistrationNumberView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.Controls.Add(this.pn_registrationDataContainer);
            this.Name = "RegistrationNumberView";
            this.Size = new System.Drawing.Size(1280, 696);
            this.pn_registrationDataContainer.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.parentPanel.ResumeLayout(false);
            this.parentPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pn_registrationDataContainer;
        private System.Windows.Forms.Label lbl_Title;
        private NumericTextBox tb_Number3;
        private NumericTextBox tb_Number2;
        private NumericTextBox tb_Number1;
        private System.Windows.Forms.Panel panel7;
        private ColoredButton btn_Start;
        private System.Windows.Forms.Panel panelBody;
        private System.Windows.Forms.Panel parentPanel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label linkLabel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lb_error;
        private System.Windows.Forms.Panel panel1;
    }
}
