/*
 * Borderless message dialog built as a UserControl and shown modally through FormViewer.ShowModal,
 * with button captions and layout chosen by a CustomDialogResult mode. ShowDlg sets the text, the
 * buttons and an optional auto-hide timer, then maps the form's DialogResult back to Yes or No
 * only in YesNo mode. Close releases _handleLock so a pending auto-hide worker stops waiting,
 * while SlowClose fades the form out first. In ContinueSkip and SaveLocalRemote modes the buttons
 * instead record a choice and release _waitHandleLock, so another thread can read the choice
 * through WaitAction.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Evvetia.Common.Extensions;
using Evvetia.Common.Properties;
using Evvetia.Common.Services;

namespace Evvetia.Common.Helper
{
	public class DialogWindow : UserControl
	{
		#region Поля
		private readonly EventHandleLock _handleLock = new EventHandleLock();
		private bool handleCreated;
		private CustomDialogResult _buttons;
		private bool isClose;
		private readonly EventHandleLock _waitHandleLock = new EventHandleLock();
		private object locker = new object();
		private CustomDialogResult WaitActionResult;
		private Action actionOnLoad;
		private Func<Task> actionOnLoadAsync;

		private System.ComponentModel.IContainer components;
		private Label lb_message;
		private Button bt_No;
		private Panel centerPanel;
		private Button bt_Yes;

		#endregion

		#region Конструкторы и деструкторы
		public DialogWindow()
		{
			InitializeComponent();
			// Runs the actions stored by DoAction and DoActionAsync when the control loads, the
			// synchronous one first, so they must be assigned before the dialog is shown.
			Load += async (s, e) =>
			{
				if (actionOnLoad != null)
				{
					actionOnLoad();
				}

				if (actionOnLoadAsync != null)
				{
					await actionOnLoadAsync();
				}
			};

			HandleCreated += DialogWindow_HandleCreated;
		}

		void DialogWindow_HandleCreated(object sender, EventArgs e)
		{
			handleCreated = true;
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

		public CustomDialogResult ShowDlg(IWin32Window owner, string message, CustomDialogResult buttons, TimeSpan? autoHide = null,
										  ContentAlignment? messageAlignment = null)
		{
			if (messageAlignment != null)
			{
				lb_message.TextAlign = messageAlignment.Value;	
			}
			
			_buttons = buttons;
			Message = message;
			SetUpButtons(buttons);
			AutoHide(autoHide);

			// A dialog that is already closed, for example by Close before display, returns No
			// without being shown.
			if (isClose)
			{
				return CustomDialogResult.No;
			}

			var res = FormViewer.ShowModal(owner, this, "", null, FormBorderStyle.None, Size, true, false, false);

			if (buttons == CustomDialogResult.YesNo)
			{
				switch (res)
				{
					case DialogResult.Yes: return CustomDialogResult.Yes;
					case DialogResult.No: return CustomDialogResult.No;
				}
			}

			// Every mode except YesNo returns Ok, so in ContinueSkip and SaveLocalRemote the
			// actual choice is available only from WaitAction.
			return CustomDialogResult.Ok;
		}

		public static CustomDialogResult Show(IWin32Window owner, string message, CustomDialogResult buttons, TimeSpan? autoHide = null, 
			Size? size = null, ContentAlignment? messageAlignment = null)
		{
			var dlg = new DialogWindow();
			if (size != null)
			{
				dlg.Size = size.Value;
			}

			return dlg.ShowDlg(owner, message, buttons, autoHide, messageAlignment);
		}

		#endregion

		#region Вспомогательные методы

		/// <summary>
		/// A null or zero delay disables auto-hide. Otherwise a pooled worker waits on _handleLock
		/// up to the delay, which Close can cut short, and then calls SlowClose, which does nothing
		/// once the dialog is closed.
		/// </summary>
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

		private void SetUpButtons(CustomDialogResult buttons)
		{
			if (buttons == CustomDialogResult.YesNo)
			{
				bt_No.Text = "Нет";
				bt_Yes.Text = "Да";
			}
			else
			{
				bt_No.Visible = false;
				bt_Yes.Visible = true;
				bt_Yes.Dock = DockStyle.None;
				bt_Yes.Text = "Закрыть";

				// In single-button modes the visible button has no Dock, so it is centered again
				// on load and on every resize.
				Load += (a, b) =>
				{
					ChangeSize();
				};

				SizeChanged += (a, b) =>
				{
					ChangeSize();
				};
			}

			if (buttons == CustomDialogResult.Close)
			{
				bt_Yes.Text = "Закрыть";
			}

			if (buttons == CustomDialogResult.Cancel)
			{
				bt_No.Dock = DockStyle.None;
				bt_No.Text = "Отмена";
				bt_No.Visible = true;
				bt_Yes.Visible = false;
			}

			if (buttons == CustomDialogResult.Info)
			{
				bt_Yes.Visible = bt_No.Visible = false;
			}

			if (buttons == CustomDialogResult.Halt)
			{
				bt_No.Visible = false;
				bt_Yes.Visible = true;
				bt_Yes.Text = "Прервать";
			}

			if (buttons == CustomDialogResult.ContinueSkip)
			{
				bt_No.Visible = bt_Yes.Visible = true;
				// Both buttons close the modal form with No; the choice itself goes through the
				// handlers attached below.
				bt_No.DialogResult = bt_Yes.DialogResult = DialogResult.No;

				bt_No.Text = "Пропустить";
				bt_No.Dock = DockStyle.Left;

				bt_Yes.Dock = DockStyle.Right;
				bt_Yes.Text = "Продолжить";

				// The default handlers are removed so that a click no longer sets Yes or No and no
				// longer calls Close directly.
				bt_No.Click -= bt_No_Click;
				bt_Yes.Click -= bt_Yes_Click;

				bt_No.Click += OnBtNoOnClick;
				bt_Yes.Click += OnBtYesOnClick;
			}

			if (buttons == CustomDialogResult.SaveLocalRemote)
			{
				bt_No.Visible = bt_Yes.Visible = true;

				bt_No.Text = "Загрузить";
				bt_No.Dock = DockStyle.Left;

				bt_Yes.Dock = DockStyle.Right;
				bt_Yes.Text = "Сохр на сервере";

				bt_No.Click -= bt_No_Click;
				bt_Yes.Click -= bt_Yes_Click;

				bt_No.Click += OnLoadOnClick;
				bt_Yes.Click += OnsaveLocalClick;
			}
		}

		/// <summary>
		/// Bound to bt_No ("Загрузить") and records SaveLocal, then releases _waitHandleLock.
		/// </summary>
		private void OnLoadOnClick(object s, EventArgs e)
		{
			WaitActionResult = CustomDialogResult.SaveLocal;
			_waitHandleLock.Set();
			bt_No.Click -= OnLoadOnClick;
		}

		/// <summary>
		/// Bound to bt_Yes in SaveLocalRemote mode; it records SaveRemote, releases a waiting
		/// WaitAction caller and unsubscribes itself, so only the first click counts.
		/// </summary>
		private void OnsaveLocalClick(object s, EventArgs e)
		{
			WaitActionResult = CustomDialogResult.SaveRemote;
			_waitHandleLock.Set();
			bt_Yes.Click -= OnsaveLocalClick;
		}

		/// <summary>
		/// ContinueSkip handler on bt_No; it records Skip, releases a waiting WaitAction caller and
		/// detaches after one click.
		/// </summary>
		private void OnBtNoOnClick(object s, EventArgs e)
		{
			WaitActionResult = CustomDialogResult.Skip;
			_waitHandleLock.Set();
			bt_No.Click -= OnBtNoOnClick;
		}

		/// <summary>
		/// ContinueSkip handler on bt_Yes; it records Continue, releases the waiter and detaches
		/// after one click.
		/// </summary>
		private void OnBtYesOnClick(object s, EventArgs e)
		{
			WaitActionResult = CustomDialogResult.Continue;
			_waitHandleLock.Set();
			bt_Yes.Click -= OnBtYesOnClick;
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

		public CustomDialogResult Buttons
		{
			set
			{
				_buttons = value;
				SetUpButtons(_buttons);
			}
		}
		#endregion

		#region Вспомогательные методы

		/// <summary>
		/// Centers each button horizontally in centerPanel. With the default panel width 397 and
		/// button width 134, x = 198 - 67 = 131.
		/// </summary>
		private void ChangeSize()
		{
			bt_Yes.Location = new Point(centerPanel.Width / 2 - bt_Yes.Size.Width / 2, 0);
			bt_Yes.Anchor = AnchorStyles.None;

			bt_No.Location = new Point(centerPanel.Width / 2 - bt_No.Size.Width / 2, 0);
			bt_No.Anchor = AnchorStyles.None;
		}

		/// <summary>
		/// Lowers the opacity by 0.25 every 500 ms, so a fully opaque form fades in four steps,
		/// about two seconds, before Close runs through DoInvoke.
		/// </summary>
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
				System.Threading.Thread.Sleep(500);
			} while (frm.Opacity > 0);

			this.DoInvoke(Close);
		}

		/// <summary>
		/// The isClose flag turns repeated calls into no-ops, and _handleLock.Set wakes an
		/// auto-hide worker that is still waiting.
		/// </summary>
		public void Close()
		{
			if (isClose)
			{
				return;
			}

			var frm = FindForm();
			_handleLock.Set();
			frm?.Close();

			isClose = true;
		}
		#endregion

		#region UI events

		public event Action YesButtonClicked;

		void bt_Yes_Click(object sender, EventArgs e)
		{
			// The form result is set before Close so that ShowDlg sees Yes; YesButtonClicked is
			// raised only after closing.
			FindForm().DialogResult = DialogResult.Yes;

			Close();

			if (YesButtonClicked != null)
			{
				YesButtonClicked();
			}
		}

		void bt_No_Click(object sender, EventArgs e)
		{
			FindForm().DialogResult = DialogResult.No;

			Close();
		}

		/// <summary>
		/// Blocks the caller until a ContinueSkip or SaveLocalRemote button is clicked. If called
		/// on the UI thread, no click can ever be handled. A click made before the call is dropped.
		/// </summary>
		public CustomDialogResult WaitAction()
		{
			_waitHandleLock.WaitEvent();

			return WaitActionResult;
		}

		public void DoAction(Action action)
		{
			// Only the latest action is kept, and it runs from the Load handler.
			actionOnLoad = action;			
		}

		public void DoActionAsync(Func<Task> action)
		{
			actionOnLoadAsync = action;
		}

		#endregion

		#region Разметка

		private void InitializeComponent()
		{
			lb_message = new Label();
			bt_No = new Button();
			centerPanel = new Panel();
			bt_Yes = new Button();
			centerPanel.SuspendLayout();
			SuspendLayout();

			lb_message.Dock = DockStyle.Fill;
			lb_message.Font = new Font("Segoe UI", 10f);
			lb_message.ForeColor = Color.RoyalBlue;
			lb_message.Location = new Point(0, 0);
			lb_message.Margin = new Padding(0);
			lb_message.Name = "lb_message";
			lb_message.Padding = new Padding(6, 0, 10, 0);
			lb_message.Size = new Size(397, 79);
			lb_message.TabIndex = 21;
			lb_message.Text = "Отчет успешно сформирован";
			lb_message.TextAlign = ContentAlignment.MiddleCenter;

			bt_No.BackColor = Color.White;
			bt_No.DialogResult = DialogResult.OK;
			bt_No.Dock = DockStyle.Right;
			bt_No.FlatStyle = FlatStyle.Flat;
			bt_No.Image = Resources.redCross_24;
			bt_No.ImageAlign = ContentAlignment.MiddleLeft;
			bt_No.Location = new Point(253, 10);
			bt_No.Name = "bt_No";
			bt_No.Size = new Size(134, 34);
			bt_No.TabIndex = 22;
			bt_No.Text = "Закрыть";
			bt_No.UseVisualStyleBackColor = false;
			bt_No.Click += bt_No_Click;

			centerPanel.Controls.Add(bt_Yes);
			centerPanel.Controls.Add(bt_No);
			centerPanel.Dock = DockStyle.Bottom;
			centerPanel.Location = new Point(0, 79);
			centerPanel.Name = "centerPanel";
			centerPanel.Padding = new Padding(10);
			centerPanel.Size = new Size(397, 54);
			centerPanel.TabIndex = 23;

			bt_Yes.BackColor = Color.White;
			bt_Yes.DialogResult = DialogResult.OK;
			bt_Yes.Dock = DockStyle.Left;
			bt_Yes.FlatStyle = FlatStyle.Flat;
			bt_Yes.Image = Resources.Ok_24;
			bt_Yes.ImageAlign = ContentAlignment.MiddleLeft;
			bt_Yes.Location = new Point(10, 10);
			bt_Yes.Name = "bt_Yes";
			bt_Yes.Size = new Size(134, 34);
			bt_Yes.TabIndex = 23;
			bt_Yes.Text = "Закрыть";
			bt_Yes.UseVisualStyleBackColor = false;
			bt_Yes.Click += bt_Yes_Click;

			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.White;
			BorderStyle = BorderStyle.FixedSingle;
			Controls.Add(lb_message);
			Controls.Add(centerPanel);
			Name = "DialogWindow";
			Size = new Size(397, 133);
			centerPanel.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion
	}
}
