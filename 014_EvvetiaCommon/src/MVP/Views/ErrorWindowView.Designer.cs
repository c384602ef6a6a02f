namespace Evvetia.Common.MVP.Views
{
    partial class ErrorWindowView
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
            this.tb_TextError = new System.Windows.Forms.TextBox();
            this.lb_ErrorNotFoundCert = new System.Windows.Forms.LinkLabel();
            this.button1 = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lb_ErrorTextBlock = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tb_TextError
            // 
            this.tb_TextError.BackColor = System.Drawing.Color.White;
            this.tb_TextError.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_TextError.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tb_TextError.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.tb_TextError.Location = new System.Drawing.Point(5, 202);
            this.tb_TextError.Multiline = true;
            this.tb_TextError.Name = "tb_TextError";
            this.tb_TextError.ReadOnly = true;
            this.tb_TextError.Size = new System.Drawing.Size(694, 129);
            this.tb_TextError.TabIndex = 1;
            this.tb_TextError.Visible = false;
            // 
            // lb_ErrorNotFoundCert
            // 
            this.lb_ErrorNotFoundCert.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lb_ErrorNotFoundCert.LinkArea = new System.Windows.Forms.LinkArea(28, 20);
            this.lb_ErrorNotFoundCert.Location = new System.Drawing.Point(100, 115);
            this.lb_ErrorNotFoundCert.Name = "lb_ErrorNotFoundCert";
            this.lb_ErrorNotFoundCert.Size = new System.Drawing.Size(596, 44);
            this.lb_ErrorNotFoundCert.TabIndex = 2;
            this.lb_ErrorNotFoundCert.TabStop = true;
            this.lb_ErrorNotFoundCert.Text = "При необходимости вы можете сохранить сертификат для передачи в РЦОИ или в службу технической поддержки";
            this.lb_ErrorNotFoundCert.UseCompatibleTextRendering = true;
            this.lb_ErrorNotFoundCert.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lb_ErrorNotFoundCert_LinkClicked);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.White;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.button1.Image = global::Evvetia.Common.Properties.Resources.report;
            this.button1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.button1.Location = new System.Drawing.Point(571, 162);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(125, 34);
            this.button1.TabIndex = 3;
            this.button1.Text = "Подробнее...";
            this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Image = global::Evvetia.Common.Properties.Resources.Error;
            this.pictureBox1.Location = new System.Drawing.Point(0, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(79, 80);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // lb_ErrorTextBlock
            // 
            this.lb_ErrorTextBlock.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lb_ErrorTextBlock.Location = new System.Drawing.Point(97, 9);
            this.lb_ErrorTextBlock.Name = "lb_ErrorTextBlock";
            this.lb_ErrorTextBlock.Size = new System.Drawing.Size(599, 91);
            this.lb_ErrorTextBlock.TabIndex = 4;
            this.lb_ErrorTextBlock.Text = "Служба недоступна или превышено время ожидания!";
            // 
            // ErrorWindowView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lb_ErrorTextBlock);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lb_ErrorNotFoundCert);
            this.Controls.Add(this.tb_TextError);
            this.Controls.Add(this.pictureBox1);
            this.Name = "ErrorWindowView";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(704, 336);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox tb_TextError;
        private System.Windows.Forms.LinkLabel lb_ErrorNotFoundCert;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lb_ErrorTextBlock;
    }
}
