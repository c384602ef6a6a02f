/*
 * A WinForms header that shows exam and auditorium details. Bind reads auditorium info from
 * Events.GetAuditoriumInfo and writes formatted values into labels laid out by
 * InitializeComponent. Until Bind succeeds, the labels keep their designer text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Client.Core.Core.Loggers;

namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
	public class HeaderInfoControl : UserControl
	{
		private IContainer components;
		private Panel panel2;
		private Label lbl_ExamDate;
		private Label label6;
		private Label lbl_Wave;
		private Label label5;
		private Label lbl_AuditoriumCode;
		private Panel panel3;
		private Label label3;
		private Label lbl_StationCode;
		private Label label2;
		private Label lbl_RegionCode;
		private Label label1;
		private Label lbl_SubjectCodeName;
		private Panel panel1;
		private Label lblReserv;
		private Label lblPosition;
		private Label label4;

		public  HeaderInfoControl()
		{
			this.InitializeComponent();
		}


		/// <summary>
		/// Returns false and leaves every label untouched when the info or its AuditoriumInfo is
		/// null; otherwise it fills all labels and returns true.
		/// </summary>
		public bool Bind()
		{
			var examInfo = Core.Loggers.Events.GetAuditoriumInfo();

			if (examInfo == null || examInfo.AuditoriumInfo == null)
				return false;

			// Formats zero-pad the numbers, e.g. region 1 → "01", station 45 → "0045", position 85
			// → "085"; values with more digits are shown in full.
			this.lbl_RegionCode.Text = examInfo.AuditoriumInfo.RegionCode.ToString("00");
			this.lbl_StationCode.Text = examInfo.AuditoriumInfo.StationCode.ToString("0000");
			this.lbl_AuditoriumCode.Text = examInfo.AuditoriumInfo.AuditoriumCode.ToString("0000");
			// Hidden by default in the designer, so the reserve mark appears only when IsReserve
			// is true.
			this.lblReserv.Visible = examInfo.AuditoriumInfo.IsReserve;
			this.lbl_ExamDate.Text = examInfo.GetExamDate();
			this.lbl_Wave.Text = examInfo.GetWave();
			// A subject code of -1 clears the title; otherwise the name is shown upper-cased.
			this.lbl_SubjectCodeName.Text = examInfo.SubjectCode.SubjectCode == -1 ? "" : examInfo.SubjectCodeName.ToUpper();
			this.lblPosition.Text = examInfo.AuditoriumInfo.PositionNumber.ToString("000");

			return true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.panel2 = new Panel();
			this.lblReserv = new Label();
			this.lblPosition = new Label();
			this.label4 = new Label();
			this.lbl_ExamDate = new Label();
			this.label6 = new Label();
			this.lbl_Wave = new Label();
			this.label5 = new Label();
			this.lbl_AuditoriumCode = new Label();
			this.panel3 = new Panel();
			this.label3 = new Label();
			this.lbl_StationCode = new Label();
			this.label2 = new Label();
			this.lbl_RegionCode = new Label();
			this.label1 = new Label();
			this.lbl_SubjectCodeName = new Label();
			this.panel1 = new Panel();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			this.panel2.AutoSize = true;
			this.panel2.Controls.Add((Control)this.lblReserv);
			this.panel2.Controls.Add((Control)this.lblPosition);
			this.panel2.Controls.Add((Control)this.label4);
			this.panel2.Controls.Add((Control)this.lbl_ExamDate);
			this.panel2.Controls.Add((Control)this.label6);
			this.panel2.Controls.Add((Control)this.lbl_Wave);
			this.panel2.Controls.Add((Control)this.label5);
			this.panel2.Dock = DockStyle.Fill;
			this.panel2.Font = new Font("Tahoma", 8.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
			this.panel2.Location = new Point(0, 49);
			this.panel2.MaximumSize = new Size(0, 20);
			this.panel2.MinimumSize = new Size(541, 20);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(549, 20);
			this.panel2.TabIndex = 25;
			this.lblReserv.AutoSize = true;
			this.lblReserv.Dock = DockStyle.Left;
			this.lblReserv.Font = new Font("Tahoma", 8.5f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
			this.lblReserv.Location = new Point(489, 0);
			this.lblReserv.Name = "lblReserv";
			this.lblReserv.Size = new Size(60, 14);
			this.lblReserv.TabIndex = 35;
			this.lblReserv.Text = "(Резерв)";
			this.lblReserv.Visible = false;
			this.lblPosition.AutoSize = true;
			this.lblPosition.Dock = DockStyle.Left;
			this.lblPosition.Location = new Point(461, 0);
			this.lblPosition.Name = "lblPosition";
			this.lblPosition.Size = new Size(28, 14);
			this.lblPosition.TabIndex = 37;
			this.lblPosition.Text = "085";
			this.label4.AutoSize = true;
			this.label4.Dock = DockStyle.Left;
			this.label4.Font = new Font("Tahoma", 8.3f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
			this.label4.Location = new Point(347, 0);
			this.label4.Name = "label4";
			this.label4.Padding = new Padding(5, 0, 0, 0);
			this.label4.Size = new Size(114, 14);
			this.label4.TabIndex = 36;
			this.label4.Text = "№ компьютера:";
			this.lbl_ExamDate.AutoSize = true;
			this.lbl_ExamDate.Dock = DockStyle.Left;
			this.lbl_ExamDate.Location = new Point(276, 0);
			this.lbl_ExamDate.Name = "lbl_ExamDate";
			this.lbl_ExamDate.Size = new Size(71, 14);
			this.lbl_ExamDate.TabIndex = 32;
			this.lbl_ExamDate.Text = "20.04.2014";
			this.label6.AutoSize = true;
			this.label6.Dock = DockStyle.Left;
			this.label6.Font = new Font("Tahoma", 8.3f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
			this.label6.Location = new Point(168, 0);
			this.label6.Name = "label6";
			this.label6.Padding = new Padding(5, 0, 0, 0);
			this.label6.Size = new Size(108, 14);
			this.label6.TabIndex = 31;
			this.label6.Text = "Дата экзамена:";
			this.lbl_Wave.AutoSize = true;
			this.lbl_Wave.Dock = DockStyle.Left;
			this.lbl_Wave.Location = new Point(41, 0);
			this.lbl_Wave.Name = "lbl_Wave";
			this.lbl_Wave.Size = new Size(127, 14);
			this.lbl_Wave.TabIndex = 30;
			this.lbl_Wave.Text = "ОсновОсновной этап";
			this.label5.AutoSize = true;
			this.label5.Dock = DockStyle.Left;
			this.label5.Font = new Font("Tahoma", 8.3f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
			this.label5.Location = new Point(0, 0);
			this.label5.Name = "label5";
			this.label5.Size = new Size(41, 14);
			this.label5.TabIndex = 29;
			this.label5.Text = "Этап:";
			this.lbl_AuditoriumCode.AutoSize = true;
			this.lbl_AuditoriumCode.Dock = DockStyle.Left;
			this.lbl_AuditoriumCode.Location = new Point(320, 0);
			this.lbl_AuditoriumCode.Name = "lbl_AuditoriumCode";
			this.lbl_AuditoriumCode.Size = new Size(35, 14);
			this.lbl_AuditoriumCode.TabIndex = 21;
			this.lbl_AuditoriumCode.Text = "8500";
			this.panel3.AutoSize = true;
			this.panel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.panel3.Controls.Add((Control)this.lbl_AuditoriumCode);
			this.panel3.Controls.Add((Control)this.label3);
			this.panel3.Controls.Add((Control)this.lbl_StationCode);
			this.panel3.Controls.Add((Control)this.label2);
			this.panel3.Controls.Add((Control)this.lbl_RegionCode);
			this.panel3.Controls.Add((Control)this.label1);
			this.panel3.Dock = DockStyle.Bottom;
			this.panel3.Font = new Font("Tahoma", 8.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
			this.panel3.Location = new Point(0, 67);
			this.panel3.MinimumSize = new Size(541, 24);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(549, 24);
			this.panel3.TabIndex = 26;
			this.label3.AutoSize = true;
			this.label3.Dock = DockStyle.Left;
			this.label3.Font = new Font("Tahoma", 8.3f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
			this.label3.Location = new Point(218, 0);
			this.label3.Name = "label3";
			this.label3.Padding = new Padding(5, 0, 0, 0);
			this.label3.Size = new Size(102, 14);
			this.label3.TabIndex = 20;
			this.label3.Text = "№ аудитории:";
			this.lbl_StationCode.AutoSize = true;
			this.lbl_StationCode.Dock = DockStyle.Left;
			this.lbl_StationCode.Location = new Point(183, 0);
			this.lbl_StationCode.Name = "lbl_StationCode";
			this.lbl_StationCode.Size = new Size(35, 14);
			this.lbl_StationCode.TabIndex = 19;
			this.lbl_StationCode.Text = "0045";
			this.label2.AutoSize = true;
			this.label2.Dock = DockStyle.Left;
			this.label2.Font = new Font("Tahoma", 8.3f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
			this.label2.Location = new Point(112, 0);
			this.label2.Name = "label2";
			this.label2.Padding = new Padding(5, 0, 0, 0);
			this.label2.Size = new Size(71, 14);
			this.label2.TabIndex = 18;
			this.label2.Text = "Код ППЭ:";
			this.lbl_RegionCode.AutoSize = true;
			this.lbl_RegionCode.Dock = DockStyle.Left;
			this.lbl_RegionCode.Location = new Point(91, 0);
			this.lbl_RegionCode.Name = "lbl_RegionCode";
			this.lbl_RegionCode.Size = new Size(21, 14);
			this.lbl_RegionCode.TabIndex = 17;
			this.lbl_RegionCode.Text = "01";
			this.label1.AutoSize = true;
			this.label1.Dock = DockStyle.Left;
			this.label1.Font = new Font("Tahoma", 8.3f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
			this.label1.Location = new Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(91, 14);
			this.label1.TabIndex = 13;
			this.label1.Text = "Код региона:";
			this.lbl_SubjectCodeName.AutoSize = true;
			this.lbl_SubjectCodeName.Font = new Font("Tahoma", 24f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
			this.lbl_SubjectCodeName.Location = new Point(-7, 0);
			this.lbl_SubjectCodeName.Margin = new Padding(0, 0, 3, 0);
			this.lbl_SubjectCodeName.Name = "lbl_SubjectCodeName";
			this.lbl_SubjectCodeName.Size = new Size(286, 39);
			this.lbl_SubjectCodeName.TabIndex = 20;
			this.lbl_SubjectCodeName.Text = "02 - МАТЕМАТИКА";
			this.panel1.AutoSize = true;
			this.panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.panel1.Controls.Add((Control)this.lbl_SubjectCodeName);
			this.panel1.Dock = DockStyle.Top;
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new Padding(0, 0, 0, 10);
			this.panel1.Size = new Size(549, 49);
			this.panel1.TabIndex = 24;
			this.AutoScaleDimensions = new SizeF(7f, 14f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add((Control)this.panel3);
			this.Controls.Add((Control)this.panel2);
			this.Controls.Add((Control)this.panel1);
			this.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
			this.MinimumSize = new Size(541, 91);
			this.Name = "HeaderInfoControl";
			this.Size = new Size(549, 91);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
