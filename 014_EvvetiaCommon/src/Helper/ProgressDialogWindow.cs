/*
 * Borderless progress indicator, shown modally through FormViewer.ShowModal, with a message label
 * and a row of small panels animated as a chasing light. ShowDlg sets the message, starts an
 * optional auto-hide timer and launches the RunProgress background animation before showing the
 * form. Close stops the animation through _isRunning, releases the auto-hide wait and closes the
 * form, while SlowClose fades the form out first.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Evvetia.Common.Extensions;
using Evvetia.Common.Services;

namespace Evvetia.Common.Helper
{
	public class ProgressDialogWindow : UserControl
	{
		#region Поля
		private readonly EventHandleLock _handleLock = new EventHandleLock();

		private volatile bool _isRunning = true;
		private bool isClose;

		private System.ComponentModel.IContainer components;
		private Label lb_message;
		private Panel panel6;
		private Panel panel5;
		private Panel panel2;
		private Panel panel3;
		private Panel panel4;
		private Panel panel1;

		#endregion

		#region Конструкторы и деструкторы
		public ProgressDialogWindow()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion

		#region Методы

		public void RunProgress()
		{
			var i = 0;
			// Keeps the child controls whose Tag parses as an integer and orders them by it. The
			// panels tagged 0 to 5 sit at x = 65, 115, 165, 215, 265 and 315, so the animation
			// runs left to right.
			var ff = Controls.Cast<Control>()
							 .Where(x => x.Tag != null && int.TryParse(x.Tag.ToString(), out i))
							 .OrderBy(x => int.Parse(x.Tag.ToString()))
							 .ToArray();

			TaskPool.WorkItem(state =>
						{
				var tt = state as Control[];

							// Each sweep toggles every panel between blue and light gray, 150 ms
							// apart, or 900 ms for six panels. The first toggle turns the
							// initially system-colored panels blue.
							while (_isRunning)
							{
					if (tt != null)
					{
						foreach (var _c in tt)
						{
							this.DoInvoke(() =>
												{
													_c.BackColor = _c.BackColor == Color.FromArgb(37, 147, 229)
													? Color.FromArgb(240, 240, 240)
													: Color.FromArgb(37, 147, 229);
												});

							Thread.Sleep(150);
						}
					}
				}

				// After the loop stops, every panel is left blue.
				if (tt != null)
				{
					foreach (var _c in tt)
					{
						this.DoInvoke(() => { _c.BackColor = Color.FromArgb(37, 147, 229); });
					}
				}
			},
				ff);
		}

		public void ShowDlg(IWin32Window owner, string message, TimeSpan? autoHide = null)
		{
			Message = message;
			AutoHide(autoHide);
			RunProgress();
			FormViewer.ShowModal(owner, this, "", null, FormBorderStyle.None, Size, true, false, false);
		}

		#endregion

		#region Вспомогательные методы

		private void AutoHide(TimeSpan? autoHide)
		{
			if (autoHide.HasValue && autoHide.Value != TimeSpan.Zero)
			{
				TaskPool.WorkItem(() =>
				{
					_handleLock.WaitEvent(autoHide.Value);
					SlowClose();
				});
			}
		}

		#endregion

		#region Свойства

		public string Message
		{
			set
			{
				lb_message.Text = value;
			}
		}
		#endregion

		#region Вспомогательные методы

		private void SlowClose()
		{
			if (isClose)
			{
				return;
			}

			var frm = FindForm();
			if (frm == null)
			{
				return;
			}

			do
			{
				this.DoInvoke(() => { frm.Opacity -= 0.25; });
				Thread.Sleep(500);
			} while (frm.Opacity > 0);

			this.DoInvoke(Close);
		}

		/// <summary>
		/// Clearing _isRunning ends the animation only after its current sweep, because the loop
		/// condition is checked between sweeps.
		/// </summary>
		public void Close()
		{
			if (isClose)
			{
				return;
			}

			var frm = FindForm();
			_handleLock.Set();
			_isRunning = false;
			frm?.Close();

			isClose = true;
		}
		#endregion

		#region Разметка

		private void InitializeComponent()
		{
			lb_message = new Label();
			panel6 = new Panel();
			panel5 = new Panel();
			panel2 = new Panel();
			panel3 = new Panel();
			panel4 = new Panel();
			panel1 = new Panel();
			SuspendLayout();

			lb_message.Dock = DockStyle.Top;
			lb_message.Font = new Font("Segoe UI", 10f);
			lb_message.ForeColor = Color.RoyalBlue;
			lb_message.Location = new Point(0, 0);
			lb_message.Name = "lb_message";
			lb_message.Size = new Size(397, 83);
			lb_message.TabIndex = 21;
			lb_message.Text = "Отчет успешно сформирован";
			lb_message.TextAlign = ContentAlignment.MiddleCenter;

			panel6.BackColor = SystemColors.Control;
			panel6.BorderStyle = BorderStyle.FixedSingle;
			panel6.Location = new Point(265, 86);
			panel6.Name = "panel6";
			panel6.Size = new Size(8, 8);
			panel6.TabIndex = 27;
			panel6.Tag = "4";

			panel5.BackColor = SystemColors.Control;
			panel5.BorderStyle = BorderStyle.FixedSingle;
			panel5.Location = new Point(315, 86);
			panel5.Name = "panel5";
			panel5.Size = new Size(8, 8);
			panel5.TabIndex = 26;
			panel5.Tag = "5";

			panel2.BackColor = SystemColors.Control;
			panel2.BorderStyle = BorderStyle.FixedSingle;
			panel2.Location = new Point(165, 86);
			panel2.Name = "panel2";
			panel2.Size = new Size(8, 8);
			panel2.TabIndex = 23;
			panel2.Tag = "2";

			panel3.BackColor = SystemColors.Control;
			panel3.BorderStyle = BorderStyle.FixedSingle;
			panel3.Location = new Point(215, 86);
			panel3.Name = "panel3";
			panel3.Size = new Size(8, 8);
			panel3.TabIndex = 24;
			panel3.Tag = "3";

			panel4.BackColor = SystemColors.Control;
			panel4.BorderStyle = BorderStyle.FixedSingle;
			panel4.Location = new Point(115, 86);
			panel4.Name = "panel4";
			panel4.Size = new Size(8, 8);
			panel4.TabIndex = 25;
			panel4.Tag = "1";

			panel1.BackColor = SystemColors.Control;
			panel1.BorderStyle = BorderStyle.FixedSingle;
			panel1.Location = new Point(65, 86);
			panel1.Name = "panel1";
			panel1.Size = new Size(8, 8);
			panel1.TabIndex = 22;
			panel1.Tag = "0";

			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.White;
			BorderStyle = BorderStyle.FixedSingle;
			Controls.Add(panel6);
			Controls.Add(panel5);
			Controls.Add(panel2);
			Controls.Add(panel3);
			Controls.Add(panel4);
			Controls.Add(panel1);
			Controls.Add(lb_message);
			Name = "ProgressDialogWindow";
			Size = new Size(397, 133);
			ResumeLayout(false);
		}

		#endregion
	}
}
