namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts
{
    partial class AnswerPart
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnswerPart));
            this.pnlAnswer = new Evvetia.Voice.Client.Core.Wizard.Controls.TransparentPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pdfViewer1 = new Evvetia.PdfViewer.PdfViewer();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.progressBarAnswer1 = new ProgressBarAnswer();
            this.lb_newTimer = new System.Windows.Forms.Label();
            this.lblRecordingAction = new System.Windows.Forms.Label();
            this.micIndicator = new Evvetia.Voice.Client.Core.Wizard.Controls.MicIndicator();
            this.panel12 = new System.Windows.Forms.Panel();
            this.bt_endAnswer = new Evvetia.Common.Controls.ColoredButton();
            this.pnlAnswer.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel12.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlAnswer
            // 
            this.pnlAnswer.BackColor = System.Drawing.Color.FromArgb(204, 0, 0, 0);
            this.pnlAnswer.Controls.Add(this.panel1);
            this.pnlAnswer.Controls.Add(this.panel8);
            this.pnlAnswer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAnswer.Location = new System.Drawing.Point(0, 0);
            this.pnlAnswer.Margin = new System.Windows.Forms.Padding(6);
            this.pnlAnswer.Name = "pnlAnswer";
            this.pnlAnswer.Size = new System.Drawing.Size(1003, 494);
            this.pnlAnswer.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.panel1.Controls.Add(this.pdfViewer1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.panel1.Size = new System.Drawing.Size(1003, 397);
            this.panel1.TabIndex = 18;
            // 
            // pdfViewer1
            // 
            this.pdfViewer1.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.pdfViewer1.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.pdfViewer1.BackDocumentColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.pdfViewer1.CurrentPage = 0;
            this.pdfViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdfViewer1.FullVersion = false;
            this.pdfViewer1.Location = new System.Drawing.Point(20, 20);
            this.pdfViewer1.Name = "pdfViewer1";
            this.pdfViewer1.PdfEnable = false;
            this.pdfViewer1.ShowToolBar = false;
            this.pdfViewer1.Size = new System.Drawing.Size(963, 367);
            this.pdfViewer1.TabIndex = 0;
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.FromArgb(204, 0, 0, 0);
            this.panel8.Controls.Add(this.panel3);
            this.panel8.Controls.Add(this.micIndicator);
            this.panel8.Controls.Add(this.panel12);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel8.Location = new System.Drawing.Point(0, 397);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(1003, 97);
            this.panel8.TabIndex = 17;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.panel3.Controls.Add(this.panel7);
            this.panel3.Controls.Add(this.lb_newTimer);
            this.panel3.Controls.Add(this.lblRecordingAction);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(65, 0);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(0, 20, 5, 10);
            this.panel3.Size = new System.Drawing.Size(648, 97);
            this.panel3.TabIndex = 16;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.progressBarAnswer1);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(242, 20);
            this.panel7.Name = "panel7";
            this.panel7.Padding = new System.Windows.Forms.Padding(0, 32, 0, 32);
            this.panel7.Size = new System.Drawing.Size(201, 67);
            this.panel7.TabIndex = 13;
            // 
            // progressBarAnswer1
            // 
            this.progressBarAnswer1.BackColor = System.Drawing.Color.Transparent;
            this.progressBarAnswer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBarAnswer1.Location = new System.Drawing.Point(0, 32);
            this.progressBarAnswer1.Name = "progressBarAnswer1";
            this.progressBarAnswer1.Size = new System.Drawing.Size(201, 3);
            this.progressBarAnswer1.TabIndex = 9;
            // 
            // lb_newTimer
            // 
            this.lb_newTimer.AutoSize = true;
            this.lb_newTimer.Dock = System.Windows.Forms.DockStyle.Right;
            this.lb_newTimer.Font = new System.Drawing.Font("Segoe UI Light", 50F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lb_newTimer.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.lb_newTimer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lb_newTimer.Location = new System.Drawing.Point(443, 20);
            this.lb_newTimer.MaximumSize = new System.Drawing.Size(200, 67);
            this.lb_newTimer.MinimumSize = new System.Drawing.Size(200, 67);
            this.lb_newTimer.Name = "lb_newTimer";
            this.lb_newTimer.Size = new System.Drawing.Size(200, 67);
            this.lb_newTimer.TabIndex = 18;
            this.lb_newTimer.Text = "-00:00";
            this.lb_newTimer.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblRecordingAction
            // 
            this.lblRecordingAction.AutoSize = true;
            this.lblRecordingAction.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblRecordingAction.Font = new System.Drawing.Font("Segoe UI Light", 50F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblRecordingAction.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.lblRecordingAction.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRecordingAction.Location = new System.Drawing.Point(0, 20);
            this.lblRecordingAction.Name = "lblRecordingAction";
            this.lblRecordingAction.Size = new System.Drawing.Size(242, 67);
            this.lblRecordingAction.TabIndex = 16;
            this.lblRecordingAction.Text = "Recording";
            this.lblRecordingAction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // micIndicator
            // 
            this.micIndicator.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.micIndicator.ColorSchema = Evvetia.Voice.Client.Core.Wizard.Controls.MicIndicator.ColorSchemaEnum.White;
            this.micIndicator.Dock = System.Windows.Forms.DockStyle.Left;
            this.micIndicator.Location = new System.Drawing.Point(0, 0);
            this.micIndicator.Name = "micIndicator";
            this.micIndicator.Size = new System.Drawing.Size(65, 97);
            this.micIndicator.TabIndex = 14;
            this.micIndicator.Value = null;
            // 
            // panel12
            // 
            this.panel12.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.panel12.Controls.Add(this.bt_endAnswer);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel12.Location = new System.Drawing.Point(713, 0);
            this.panel12.Name = "panel12";
            this.panel12.Padding = new System.Windows.Forms.Padding(0, 25, 20, 20);
            this.panel12.Size = new System.Drawing.Size(290, 97);
            this.panel12.TabIndex = 18;
            // 
            // bt_endAnswer
            // 
            this.bt_endAnswer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bt_endAnswer.BackgroundImage")));
            this.bt_endAnswer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bt_endAnswer.ColorSchema = default(Evvetia.Common.Controls.ColoredButton.ButtonColorEnum);
            this.bt_endAnswer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bt_endAnswer.FlatAppearance.BorderSize = 0;
            this.bt_endAnswer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_endAnswer.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.bt_endAnswer.ForeColor = System.Drawing.Color.White;
            this.bt_endAnswer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.bt_endAnswer.Location = new System.Drawing.Point(0, 25);
            this.bt_endAnswer.Name = "bt_endAnswer";
            this.bt_endAnswer.Size = new System.Drawing.Size(270, 52);
            this.bt_endAnswer.TabIndex = 12;
            this.bt_endAnswer.Text = "Aufgabe beenden";
            this.bt_endAnswer.UseVisualStyleBackColor = true;
            this.bt_endAnswer.Click += new System.EventHandler(this.bt_endAnswer_Click);
            // 
            // AnswerPart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlAnswer);
            this.Name = "AnswerPart";
            this.Size = new System.Drawing.Size(1003, 494);
            this.pnlAnswer.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Evvetia.Voice.Client.Core.Wizard.Controls.TransparentPanel pnlAnswer;
        private Evvetia.PdfViewer.PdfViewer pdfViewer1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Label lb_newTimer;
        private System.Windows.Forms.Label lblRecordingAction;
        private Evvetia.Voice.Client.Core.Wizard.Controls.MicIndicator micIndicator;
        private System.Windows.Forms.Panel panel12;
        private Evvetia.Common.Controls.ColoredButton bt_endAnswer;
        private ProgressBarAnswer progressBarAnswer1;
    }
}
