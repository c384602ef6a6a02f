namespace Evvetia.Voice.Client.Core.Wizard.Dialogs
{
    partial class CdForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbHeader = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.lbError = new System.Windows.Forms.Label();
            this.pnProgress = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // lbHeader
            // 
            this.lbHeader.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbHeader.Location = new System.Drawing.Point(12, 9);
            this.lbHeader.Name = "lbHeader";
            this.lbHeader.Size = new System.Drawing.Size(456, 37);
            this.lbHeader.TabIndex = 0;
            this.lbHeader.Text = "Проверка работоспособности привода CD-ROM";
            this.lbHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(345, 226);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(123, 28);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "ОК";
            this.cmdOK.UseVisualStyleBackColor = false;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // lbError
            // 
            this.lbError.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbError.ForeColor = System.Drawing.Color.Red;
            this.lbError.Location = new System.Drawing.Point(11, 89);
            this.lbError.Name = "lbError";
            this.lbError.Size = new System.Drawing.Size(457, 134);
            this.lbError.TabIndex = 3;
            this.lbError.Text = "В приводе CD-ROM <Буква выбранного привода> отсутствует компакт-диск. Вставьте лю" +
    "бой непустой компакт-диск и повторите проверку»";
            // 
            // pnProgress
            // 
            this.pnProgress.BackColor = System.Drawing.Color.LimeGreen;
            this.pnProgress.Location = new System.Drawing.Point(11, 68);
            this.pnProgress.Name = "pnProgress";
            this.pnProgress.Size = new System.Drawing.Size(457, 13);
            this.pnProgress.TabIndex = 4;
            // 
            // CdForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 266);
            this.Controls.Add(this.pnProgress);
            this.Controls.Add(this.lbError);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.lbHeader);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CdForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Проверка привода CD-ROM";
            this.ResumeLayout(false);

        }

        #endregion
        
        private System.Windows.Forms.Label lbHeader;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Label lbError;
        private System.Windows.Forms.Panel pnProgress;
    }
}
