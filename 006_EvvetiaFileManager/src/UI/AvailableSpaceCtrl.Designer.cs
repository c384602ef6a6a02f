namespace Evvetia.FileManager.UI
{
    partial class AvailableSpaceCtrl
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblAvailable = new Common.Controls.HLabel();
            this.lblSystemDisk = new Common.Controls.HLabel();
            this.lblComment = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblAvailable
            // 
            this.lblAvailable.AutoScroll = true;
            this.lblAvailable.AutoSize = true;
            this.lblAvailable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblAvailable.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblAvailable.FontHeader = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblAvailable.FontMessage = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblAvailable.ForeColorHeader = System.Drawing.SystemColors.ControlText;
            this.lblAvailable.ForeColorMessage = System.Drawing.SystemColors.ControlText;
            this.lblAvailable.Header = "Доступно:    ";
            this.lblAvailable.Location = new System.Drawing.Point(0, 18);
            this.lblAvailable.Margin = new System.Windows.Forms.Padding(5);
            this.lblAvailable.Message = "label2";
            this.lblAvailable.Name = "lblAvailable";
            this.lblAvailable.Size = new System.Drawing.Size(257, 18);
            this.lblAvailable.TabIndex = 2;
            // 
            // lblSystemDisk
            // 
            this.lblSystemDisk.AutoScroll = true;
            this.lblSystemDisk.AutoSize = true;
            this.lblSystemDisk.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblSystemDisk.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSystemDisk.FontHeader = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblSystemDisk.FontMessage = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblSystemDisk.ForeColorHeader = System.Drawing.SystemColors.ControlText;
            this.lblSystemDisk.ForeColorMessage = System.Drawing.SystemColors.ControlText;
            this.lblSystemDisk.Header = "Системный диск:";
            this.lblSystemDisk.Location = new System.Drawing.Point(0, 0);
            this.lblSystemDisk.Margin = new System.Windows.Forms.Padding(5);
            this.lblSystemDisk.Message = "label2";
            this.lblSystemDisk.Name = "lblSystemDisk";
            this.lblSystemDisk.Size = new System.Drawing.Size(257, 18);
            this.lblSystemDisk.TabIndex = 0;
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new System.Drawing.Point(0, 36);
            this.lblComment.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(75, 15);
            this.lblComment.TabIndex = 3;
            this.lblComment.Text = "достаточно";
            this.lblComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblComment.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            // 
            // AvailableSpaceCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.lblAvailable);
            this.Controls.Add(this.lblSystemDisk);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "AvailableSpaceCtrl";
            this.Size = new System.Drawing.Size(257, 64);
            this.Load += new System.EventHandler(this.AvailableSpaceCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Common.Controls.HLabel lblSystemDisk;
        private Common.Controls.HLabel lblAvailable;
        private System.Windows.Forms.Label lblComment;
    }
}
