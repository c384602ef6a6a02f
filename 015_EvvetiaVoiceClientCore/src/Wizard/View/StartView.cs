/*
 * The wizard's start screen. Clicking btn_Start opens ActiveCodeForm modally. Only an OK result
 * goes on to register the keyboard hook for the application owner, disable the button, focus the
 * parent and raise Next. The button is re-enabled on every visibility change, so it becomes
 * clickable again when the view is shown again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Evvetia.Common.AutofacImpl;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;

namespace Evvetia.Voice.Client.Core.Wizard.View
{
	public class StartView : WizardViewBase, IStartView, IWizardView, IWin32Window, IAutoRegystry<IStartView>
	{
		private IContainer components;

		private Panel panel5;

		private Panel panel10;

		private global::Evvetia.Common.Controls.ColoredButton btn_Start;

		private Panel panel4;

		private Panel pn_registrationDataContainer;

		private Panel panel1;

		private Panel panel6;

		private Panel panel7;

		private Label label1;

		public event Action Next = delegate
		{
		};

		public StartView()
		{
			InitializeComponent();
			// Set after InitializeComponent so that this docking replaces whatever the resource
			// file applied to btn_Start.
			btn_Start.Dock = DockStyle.Left;
			btn_Start.VisibleChanged += btn_Start_VisibleChanged;
		}

		private void btn_Start_VisibleChanged(object sender, EventArgs e)
		{
			Button button = sender as Button;
			if (button != null)
			{
				button.Enabled = true;
			}
		}

		private void btn_Start_Click(object sender, EventArgs e)
		{
			BeginExam();
		}

		private void BeginExam()
		{
			// Any result other than OK leaves the view as it is and does not raise Next.
			DialogResult dialogResult = new ActiveCodeForm().ShowDialog(this);
			if (dialogResult == DialogResult.OK)
			{
				if (AppManager.Instance.Owner != null)
				{
					CoreConfigurator.KeyboardHook.RegisterKeyPress(AppManager.Instance.Owner);
				}
				if (btn_Start != null)
				{
					// Disabled so a second click cannot start another code dialog before the
					// wizard moves on. btn_Start_VisibleChanged undoes this.
					btn_Start.Enabled = false;
				}
				if (btn_Start != null)
				{
					Parent.Focus();
				}
				if (this.Next != null)
				{
					this.Next();
				}
			}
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
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(StartView));
			panel5 = new System.Windows.Forms.Panel();
			label1 = new System.Windows.Forms.Label();
			panel10 = new System.Windows.Forms.Panel();
			btn_Start = new Evvetia.Common.Controls.ColoredButton();
			panel4 = new System.Windows.Forms.Panel();
			pn_registrationDataContainer = new System.Windows.Forms.Panel();
			panel1 = new System.Windows.Forms.Panel();
			panel6 = new System.Windows.Forms.Panel();
			panel7 = new System.Windows.Forms.Panel();
			panel5.SuspendLayout();
			panel10.SuspendLayout();
			panel4.SuspendLayout();
			pn_registrationDataContainer.SuspendLayout();
			panel6.SuspendLayout();
			panel7.SuspendLayout();
			SuspendLayout();
			componentResourceManager.ApplyResources(panel5, "panel5");
			panel5.Controls.Add(label1);
			panel5.Name = "panel5";
			componentResourceManager.ApplyResources(label1, "label1");
			label1.Name = "label1";
			componentResourceManager.ApplyResources(panel10, "panel10");
			panel10.Controls.Add(btn_Start);
			panel10.Name = "panel10";
			componentResourceManager.ApplyResources(btn_Start, "btn_Start");
			btn_Start.ColorSchema = Evvetia.Common.Controls.ColoredButton.ButtonColorEnum.green;
			btn_Start.DialogResult = System.Windows.Forms.DialogResult.OK;
			btn_Start.FlatAppearance.BorderSize = 0;
			btn_Start.ForeColor = System.Drawing.Color.White;
			btn_Start.Name = "btn_Start";
			btn_Start.UseVisualStyleBackColor = false;
			btn_Start.Click += new System.EventHandler(btn_Start_Click);
			componentResourceManager.ApplyResources(panel4, "panel4");
			panel4.Controls.Add(panel5);
			panel4.Name = "panel4";
			componentResourceManager.ApplyResources(pn_registrationDataContainer, "pn_registrationDataContainer");
			pn_registrationDataContainer.Controls.Add(panel4);
			pn_registrationDataContainer.Controls.Add(panel1);
			pn_registrationDataContainer.Controls.Add(panel6);
			pn_registrationDataContainer.Name = "pn_registrationDataContainer";
			componentResourceManager.ApplyResources(panel1, "panel1");
			panel1.Name = "panel1";
			componentResourceManager.ApplyResources(panel6, "panel6");
			panel6.Controls.Add(panel7);
			panel6.Name = "panel6";
			componentResourceManager.ApplyResources(panel7, "panel7");
			panel7.Controls.Add(panel10);
			panel7.Name = "panel7";
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
			base.Controls.Add(pn_registrationDataContainer);
			base.Name = "StartView";
			panel5.ResumeLayout(false);
			panel10.ResumeLayout(false);
			panel4.ResumeLayout(false);
			pn_registrationDataContainer.ResumeLayout(false);
			panel6.ResumeLayout(false);
			panel7.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
