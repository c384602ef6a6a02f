namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    using System.Windows.Forms;

    public partial class CertPackageCtrl : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private RedButton btnView;
        private Label lblMessage;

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
            this.btnView = new Evvetia.Voice.Client.Core.Wizard.Controls.RedButton();
            this.lblMessage = new System.Windows.Forms.Label();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(this.btnView, 0, 0);
            tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(296, 89);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // btnView
            // 
            this.btnView.BorderColor = System.Drawing.SystemColors.Control;
            this.btnView.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.btnView.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnView.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnView.Location = new System.Drawing.Point(4, 8);
            this.btnView.Margin = new System.Windows.Forms.Padding(4, 8, 8, 8);
            this.btnView.MaximumSize = new System.Drawing.Size(270, 40);
            this.btnView.MinimumSize = new System.Drawing.Size(270, 40);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(270, 40);
            this.btnView.TabIndex = 0;
            this.btnView.Text = "Загрузить и просмотреть";
            this.btnView.UseVisualStyleBackColor = false;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMessage.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblMessage.Location = new System.Drawing.Point(0, 64);
            this.lblMessage.Margin = new System.Windows.Forms.Padding(0, 8, 4, 11);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(292, 14);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "Необходимо загрузить пакет сертификатов РЦОИ";
            // 
            // CertPackageCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "CertPackageCtrl";
            this.Size = new System.Drawing.Size(296, 89);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
