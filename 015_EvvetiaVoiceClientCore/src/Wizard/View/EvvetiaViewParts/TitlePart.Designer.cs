namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts
{
    partial class TitlePart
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
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblTask = new System.Windows.Forms.Label();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.lblPreparation = new System.Windows.Forms.Label();
            this.lblAnswer = new System.Windows.Forms.Label();
            this.gradientPanel1 = new Evvetia.Voice.Client.Core.Wizard.Controls.GradientPanel();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lblTitleTop = new System.Windows.Forms.Label();
            this.lblTitleBottom = new System.Windows.Forms.Label();
            this.lblTitleCount = new System.Windows.Forms.Label();
            this.pnlHeader.SuspendLayout();
            this.panel10.SuspendLayout();
            this.pnlTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlHeader.Controls.Add(this.lblTask);
            this.pnlHeader.Controls.Add(this.panel9);
            this.pnlHeader.Controls.Add(this.panel10);
            this.pnlHeader.Controls.Add(this.gradientPanel1);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.pnlHeader.Size = new System.Drawing.Size(1012, 70);
            this.pnlHeader.TabIndex = 7;
            // 
            // lblTask
            // 
            this.lblTask.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTask.Font = new System.Drawing.Font("Segoe UI Light", 50F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTask.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.lblTask.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTask.Location = new System.Drawing.Point(40, 0);
            this.lblTask.Margin = new System.Windows.Forms.Padding(0);
            this.lblTask.Name = "lblTask";
            this.lblTask.Size = new System.Drawing.Size(280, 67);
            this.lblTask.TabIndex = 23;
            this.lblTask.Text = "Task";
            // 
            // panel9
            // 
            this.panel9.BackgroundImage = Evvetia.Voice.Client.Core.Properties.Resources.clock;
            this.panel9.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel9.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel9.Location = new System.Drawing.Point(672, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(67, 67);
            this.panel9.TabIndex = 25;
            // 
            // panel10
            // 
            this.panel10.AutoSize = true;
            this.panel10.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel10.Controls.Add(this.lblPreparation);
            this.panel10.Controls.Add(this.lblAnswer);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel10.Location = new System.Drawing.Point(739, 0);
            this.panel10.Name = "panel10";
            this.panel10.Padding = new System.Windows.Forms.Padding(0, 2, 0, 3);
            this.panel10.Size = new System.Drawing.Size(273, 67);
            this.panel10.TabIndex = 27;
            // 
            // lblPreparation
            // 
            this.lblPreparation.AutoSize = true;
            this.lblPreparation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPreparation.Font = new System.Drawing.Font("Segoe UI", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPreparation.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.lblPreparation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPreparation.Location = new System.Drawing.Point(0, 2);
            this.lblPreparation.Name = "lblPreparation";
            this.lblPreparation.Size = new System.Drawing.Size(273, 32);
            this.lblPreparation.TabIndex = 0;
            this.lblPreparation.Text = "Vorbereitungszeit: 00:00";
            // 
            // lblAnswer
            // 
            this.lblAnswer.AutoSize = true;
            this.lblAnswer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblAnswer.Font = new System.Drawing.Font("Segoe UI", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblAnswer.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.lblAnswer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAnswer.Location = new System.Drawing.Point(0, 32);
            this.lblAnswer.Name = "lblAnswer";
            this.lblAnswer.Size = new System.Drawing.Size(161, 32);
            this.lblAnswer.TabIndex = 26;
            this.lblAnswer.Text = "Answer: 00:00";
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gradientPanel1.Location = new System.Drawing.Point(40, 67);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.Size = new System.Drawing.Size(972, 3);
            this.gradientPanel1.TabIndex = 24;
            // 
            // pnlTitle
            // 
            this.pnlTitle.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlTitle.Controls.Add(this.lblTitleTop);
            this.pnlTitle.Controls.Add(this.lblTitleBottom);
            this.pnlTitle.Controls.Add(this.lblTitleCount);
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTitle.Location = new System.Drawing.Point(0, 70);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.pnlTitle.Size = new System.Drawing.Size(1012, 441);
            this.pnlTitle.TabIndex = 10;
            // 
            // lblTitleTop
            // 
            this.lblTitleTop.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblTitleTop.Font = new System.Drawing.Font("Segoe UI Light", 50F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitleTop.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.lblTitleTop.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTitleTop.Location = new System.Drawing.Point(0, 59);
            this.lblTitleTop.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitleTop.Name = "lblTitleTop";
            this.lblTitleTop.Size = new System.Drawing.Size(1012, 89);
            this.lblTitleTop.TabIndex = 24;
            this.lblTitleTop.Text = "Be ready for the next task in";
            this.lblTitleTop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTitleBottom
            // 
            this.lblTitleBottom.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblTitleBottom.Font = new System.Drawing.Font("Segoe UI Light", 50F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitleBottom.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.lblTitleBottom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTitleBottom.Location = new System.Drawing.Point(0, 282);
            this.lblTitleBottom.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitleBottom.Name = "lblTitleBottom";
            this.lblTitleBottom.Size = new System.Drawing.Size(1012, 89);
            this.lblTitleBottom.TabIndex = 26;
            this.lblTitleBottom.Text = "seconds";
            this.lblTitleBottom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTitleCount
            // 
            this.lblTitleCount.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblTitleCount.Font = new System.Drawing.Font("Segoe UI Light", 184F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitleCount.ForeColor = System.Drawing.Color.FromArgb(41, 162, 192);
            this.lblTitleCount.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTitleCount.Location = new System.Drawing.Point(0, 83);
            this.lblTitleCount.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitleCount.Name = "lblTitleCount";
            this.lblTitleCount.Size = new System.Drawing.Size(1012, 244);
            this.lblTitleCount.TabIndex = 25;
            this.lblTitleCount.Text = "05";
            this.lblTitleCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TitlePart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlTitle);
            this.Controls.Add(this.pnlHeader);
            this.Name = "TitlePart";
            this.Size = new System.Drawing.Size(1012, 511);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.pnlTitle.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblTask;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Label lblPreparation;
        private System.Windows.Forms.Label lblAnswer;
        private Evvetia.Voice.Client.Core.Wizard.Controls.GradientPanel gradientPanel1;
        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.Label lblTitleTop;
        private System.Windows.Forms.Label lblTitleBottom;
        private System.Windows.Forms.Label lblTitleCount;
    }
}
