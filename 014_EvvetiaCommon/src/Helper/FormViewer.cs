using System.Drawing;
using System.Windows.Forms;

namespace Evvetia.Common.Helper
{
	/// <summary>
	/// Shows a control as the content of a modal dialog. The control is taken off the dialog when
	/// it closes, so the caller can show it again; a button of the control with a DialogResult
	/// closes the dialog with that result.
	/// </summary>
	public static class FormViewer
	{
		public static DialogResult ShowModal(IWin32Window owner, Control control, string caption, Bitmap icon = null,
			FormBorderStyle? borderStyle = null, Size size = default(Size), bool topMost = false, bool showInTaskbar = false,
			bool controlBox = true)
		{
			// the given size, no smaller than the control and what it holds (scaled to Mono's fonts, the
			// control can be smaller than its content), so the whole control shows
			var whole = new Size(System.Math.Max(control.Width, control.PreferredSize.Width), System.Math.Max(control.Height, control.PreferredSize.Height));
			var settings = new FormViewerSettings(owner)
			{
				control = control,
				formCaption = caption,
				formIcon = icon,
				Size = new Size(System.Math.Max(size.Width, whole.Width), System.Math.Max(size.Height, whole.Height))
			};
			if (borderStyle != null)
				settings.BorderStype = borderStyle.Value;

			return ShowModal(settings, topMost, showInTaskbar, controlBox);
		}

		public static DialogResult ShowModal(FormViewerSettings settings, bool topMost, bool showInTaskbar, bool controlBox)
		{
			using (var form = new Form())
			{
				form.Text = settings.formCaption;
				form.FormBorderStyle = settings.BorderStype;
				form.ClientSize = settings.Size;
				form.TopMost = topMost;
				form.ShowInTaskbar = showInTaskbar;
				form.ControlBox = controlBox;
				form.MinimizeBox = false;
				form.MaximizeBox = false;
				if (settings.formIcon != null)
					form.Icon = Icon.FromHandle(settings.formIcon.GetHicon());
				if (settings.startPosiotion != null)
				{
					form.StartPosition = FormStartPosition.Manual;
					form.Location = settings.startPosiotion.Value;
				}
				else
				{
					form.StartPosition = settings.Owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
				}

				var control = settings.control;
				control.Dock = DockStyle.Fill;
				form.Controls.Add(control);
				try
				{
					return form.ShowDialog(settings.Owner);
				}
				finally
				{
					form.Controls.Remove(control);
				}
			}
		}
	}
}
