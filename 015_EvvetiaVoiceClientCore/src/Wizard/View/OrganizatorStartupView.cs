/*
 * A start screen for one wizard step. It shows a panel with two labels and a single button, and
 * clicking that button raises OnStart. The button is named btn_Print, but its Click is wired to
 * btn_Start_Click.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.View
{
	public class OrganizatorStartupView : WizardViewBase, IOrganizatorStartupView, IWizardView, IWin32Window
	{
		private IContainer components;

		private Panel panel11;

		private Label label4;

		private Label label3;

		private global::Evvetia.Common.Controls.ColoredButton btn_Print;

		/// <summary>
		/// Starts with an empty delegate, so OnStart() can be invoked without a null check even
		/// when no presenter has subscribed.
		/// </summary>
		public event Action OnStart = delegate
		{
		};

		public OrganizatorStartupView()
		{
			InitializeComponent();
		}

		private void btn_Start_Click(object sender, EventArgs e)
		{
			OnStart();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(OrganizatorStartupView));
			panel11 = new System.Windows.Forms.Panel();
			label3 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			btn_Print = new Evvetia.Common.Controls.ColoredButton();
			panel11.SuspendLayout();
			SuspendLayout();
			panel11.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
			panel11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panel11.Controls.Add(btn_Print);
			panel11.Controls.Add(label3);
			panel11.Controls.Add(label4);
			panel11.Dock = System.Windows.Forms.DockStyle.Fill;
			panel11.Location = new System.Drawing.Point(0, 0);
			panel11.Name = "panel11";
			panel11.Padding = new System.Windows.Forms.Padding(12, 11, 12, 11);
			panel11.Size = new System.Drawing.Size(505, 267);
			panel11.TabIndex = 9;
			label3.Anchor = System.Windows.Forms.AnchorStyles.None;
			label3.AutoSize = true;
			label3.Font = new System.Drawing.Font("Tahoma", 18f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			label3.Location = new System.Drawing.Point(59, 46);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(391, 29);
			label3.TabIndex = 8;
			label3.Text = "Станция записи в аудитории ППЭ";
			label4.Anchor = System.Windows.Forms.AnchorStyles.None;
			label4.AutoSize = true;
			label4.Font = new System.Drawing.Font("Tahoma", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			label4.Location = new System.Drawing.Point(55, 93);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(413, 23);
			label4.TabIndex = 9;
			label4.Text = "Для начала работы нажмите кнопку \"Начать\"";
			btn_Print.Anchor = System.Windows.Forms.AnchorStyles.None;
			btn_Print.AutoEllipsis = true;
			btn_Print.AutoSize = true;
			btn_Print.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			btn_Print.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
			btn_Print.BackgroundImage = (System.Drawing.Image)componentResourceManager.GetObject("btn_Print.BackgroundImage");
			btn_Print.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			btn_Print.ColorSchema = Evvetia.Common.Controls.ColoredButton.ButtonColorEnum.blue;
			btn_Print.FlatAppearance.BorderSize = 0;
			btn_Print.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btn_Print.Font = new System.Drawing.Font("Segoe UI", 20f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 204);
			btn_Print.ForeColor = System.Drawing.Color.White;
			btn_Print.Location = new System.Drawing.Point(160, 152);
			btn_Print.Margin = new System.Windows.Forms.Padding(8);
			btn_Print.Name = "btn_Print";
			btn_Print.Padding = new System.Windows.Forms.Padding(40, 5, 40, 5);
			btn_Print.Size = new System.Drawing.Size(171, 48);
			btn_Print.TabIndex = 24;
			btn_Print.Text = "Начать";
			btn_Print.UseVisualStyleBackColor = false;
			btn_Print.Click += new System.EventHandler(btn_Start_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.Transparent;
			base.Controls.Add(panel11);
			DoubleBuffered = true;
			Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			base.Name = "OrganizatorStartupView";
			base.Size = new System.Drawing.Size(505, 267);
			panel11.ResumeLayout(false);
			panel11.PerformLayout();
			ResumeLayout(false);
		}
	}
}
