namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ
{

partial class ViewHeaderOvz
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
      this.gradientPanel1 = new Evvetia.Voice.Client.Core.Wizard.Controls.GradientPanel();
      this.pnlHeader.SuspendLayout();
      this.SuspendLayout();
      //
      // pnlHeader
      //
      this.pnlHeader.Controls.Add(this.lblTask);
      this.pnlHeader.Controls.Add(this.gradientPanel1);
      this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlHeader.Location = new System.Drawing.Point(0, 0);
      this.pnlHeader.Name = "pnlHeader";
      this.pnlHeader.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
      this.pnlHeader.Size = new System.Drawing.Size(1172, 80);
      this.pnlHeader.TabIndex = 8;
      //
      // lblTask
      //
      this.lblTask.AutoSize = true;
      this.lblTask.Font = new System.Drawing.Font("Segoe UI Light", 50F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.lblTask.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
      this.lblTask.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblTask.Location = new System.Drawing.Point(40, 5);
      this.lblTask.Margin = new System.Windows.Forms.Padding(0);
      this.lblTask.Name = "lblTask";
      this.lblTask.Size = new System.Drawing.Size(121, 67);
      this.lblTask.TabIndex = 23;
      this.lblTask.Text = "Task";
      //
      // gradientPanel1
      //
      this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.gradientPanel1.Location = new System.Drawing.Point(40, 77);
      this.gradientPanel1.Name = "gradientPanel1";
      this.gradientPanel1.Size = new System.Drawing.Size(1132, 3);
      this.gradientPanel1.TabIndex = 24;
      //
      // ViewHeaderOvz
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.WhiteSmoke;
      this.Controls.Add(this.pnlHeader);
      this.Name = "ViewHeaderOvz";
      this.Size = new System.Drawing.Size(1172, 83);
      this.pnlHeader.ResumeLayout(false);
      this.pnlHeader.PerformLayout();
      this.ResumeLayout(false);
   }

   private System.Windows.Forms.Panel pnlHeader;
   private System.Windows.Forms.Label lblTask;
   private Evvetia.Voice.Client.Core.Wizard.Controls.GradientPanel gradientPanel1;
}
}
