/*
 * Bundles the options for hosting a control in a form. The owner is fixed at construction, and the
 * size defaults to 260×140 with a fixed tool-window border.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Evvetia.Common.Helper
{
	public class FormViewerSettings
	{
		public FormViewerSettings(IWin32Window owner)
		{
			Owner = owner;
			Size = new Size(260, 140);
			BorderStype = FormBorderStyle.FixedToolWindow;
		}

		public IWin32Window Owner { get; private set; }
		public Control control { get; set; }
		public string formCaption { get; set; }
		public Point? startPosiotion { get; set; }
		public Bitmap formIcon { get; set; }
		public FormBorderStyle BorderStype { get; set; }
		public Size Size { get; set; }
	}
}
