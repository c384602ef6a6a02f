/*
 * Hosts a Foxit PDF viewer inside an outer scrolling panel and an inner sized panel, loads a
 * document from bytes, tracks the shown page and offers a Save menu. ShowPage must run first: it
 * records PageCount, CurrentPage and the initial page that DocumentDisplayed jumps to, and Show
 * later reuses CurrentPage. Viewer view changes update CurrentPage, and SetState raises
 * OnEndDocument when the view starts on the last page.
 */
using System;
using System.Drawing;
using System.Threading;
using Foxit.PDF.Viewer;
using System.Windows.Forms;
using System.Linq;
using System.Threading.Tasks;
using PdfZoom;
using Evvetia.Common.Extensions;
using Evvetia.Print.PdfHelper;

namespace Evvetia.PdfViewer
{
	public partial class PdfViewer:UserControl
	{
		public event Action OnEndDocument;
		public event Action OnPageChange;
		private readonly SaveFileDialog dlg=new SaveFileDialog();
		public bool ResizeAfterShow { get; set; } = true;

		public PdfViewer()
		{
			InitializeComponent();
			Foxit.PDF.Viewer.PdfViewer.AddLicense("YOUR_FOXIT_LICENSE_KEY");
			pdfViewer1.DocumentDisplayed += pdfViewer1_DocumentDisplayed;

			pdfViewer1.InitialZoomMode = Zoom.FitPage;
			pdfViewer1.InitialPageMode = PageDisplayMode.PageSingle;
			pdfViewer1.LinkClicked += pdfViewer1_LinkClicked;
			pdfViewer1.ZoomMode = Zoom.FitPage;
			pdfViewer1.DocumentDisplaying += pdfViewer1_DocumentDisplaying;
			pdfViewer1.ContextMenuShowing += pdfViewer1_ContextMenuShowing;
			pdfViewer1.ViewChanged += pdfViewer1_ViewChanged;
			pdfViewer1.Enabled = false;
			pdfViewer1.ContextMenuStrip = contextMenuStrip2;
			pdfViewer1.ShowThumbnailIcon = false;
			pdfViewer1.ShowBookmarkIcon = false;
			pnlInternal.Height = pnlExternal.Height;
			pdfViewer1.ShowToolbar = false;
		}

		public Color BackDocumentColor { get; set; }

		public int PageCount { get; private set; }

		public bool ShowScroll { get; set; }

		public bool FullVersion { get; set; }

		private int _currentPage;
		/// <summary>
		/// Raw bytes from the last ShowPage call; the Save menu writes them out unchanged.
		/// </summary>
		private byte[] _pdfDocument;

		public int CurrentPage
		{
			get { return _currentPage; }
			set
			{
				// Assigning the same page again raises no OnPageChange.
				if (_currentPage != value)
				{
					_currentPage = value;
					if (OnPageChange != null)
					{
						OnPageChange();
					}
				}
			}
		}

		public bool ShowToolBar
		{
			get { return pdfViewer1.ShowToolbar; }
			set { pdfViewer1.ShowToolbar = value; }
		}



		public bool PdfEnable
        {
			get { return pdfViewer1.Enabled; }
			set { pdfViewer1.Enabled = value; }
		}

		public void Scroll(bool directionUp)
        {
			
			if (directionUp)
            {
				// The getter returns the offset negated and the setter takes it positive, so Y is
				// negated: scrolled 100 down reads as -100, and setting 60 moves up 40 pixels.
				pnlExternal.AutoScrollPosition = new Point(pnlExternal.AutoScrollPosition.X, -pnlExternal.AutoScrollPosition.Y-40);
				return;
            }
			pnlExternal.AutoScrollPosition = new Point(pnlExternal.AutoScrollPosition.X, -pnlExternal.AutoScrollPosition.Y + 40);
		}


		public void ZoomMode(ZoomViewer zoom)
        {
			// Converts by number only: FitWidth, value 1, becomes the Zoom with value 1, so the
			// two enums must keep matching order.
			ZoomMode((Zoom)Enum.Parse(typeof(Zoom),((int)zoom).ToString()));
        }
		private void ZoomMode(Zoom zoom)
		{
			
			// Setting both applies the zoom to the open view and to documents opened later.
			pdfViewer1.InitialZoomMode = zoom;
			pdfViewer1.ZoomMode = zoom;
		}

		private void pdfViewer1_ViewChanged(object sender, ViewChangedEventArgs e)
		{

			CurrentPage = pdfViewer1.GetCurrentView().StartPageNumber;
			SetState();
		}

		private void pdfViewer1_ContextMenuShowing(object sender, ContextMenuShowingEventArgs e)
		{
			e.AssignedContextMenu = contextMenuStrip2;

		}

		private void pdfViewer1_DocumentDisplaying(object sender, DocumentDisplayingEventArgs e)
		{
			e.InitialVisibleNavigationPane = NavigationPane.None;
		}


		private void pdfViewer1_LinkClicked(object sender, Foxit.PDF.Viewer.LinkClickedEventArgs e)
		{
			// Links in the document are never followed.
			e.Cancel = true;
		}

		public void ShowPage(byte[] pdfDocument, int? initialPage = null)
		{
			try
			{
				// Stored before parsing, so Save still has these bytes if building the PdfDocument
				// throws.
				_pdfDocument = pdfDocument;
				ShowPage(new PdfDocument(pdfDocument), initialPage);
			}
			catch (Exception e)
			{
				Action s=() =>
                {
					MessageBox.Show(e.Message);
	
				};
				// Invoke shows the message on the UI thread when ShowPage runs on a worker.
				Invoke(s);
			}
			
		}

		private void ShowPage(PdfDocument pdfDocument, int? initialPage = null)
        {
			pnlInternal.BackColor = BackColor;
			pnlExternal.BackColor = BackColor;
			pdfViewer1.BackColor = BackColor;
			this.PageCount = pdfDocument.PageCount;
			// Null, zero or negative pages become 1; values past PageCount are kept.
			this.CurrentPage = Math.Max(initialPage ?? 1, 1);
			pdfViewer1.InitialPage = CurrentPage;
			SuspendLayout();
			try
			{
				
				// Hidden while opening and shown again in finally, even if Open throws.
				pdfViewer1.Visible = false;
				pdfViewer1.Open(pdfDocument);

				this.HideScrollBars();
				SetHeight();

				// Without scrolling, the panels and control grow to fit the content instead.
				if (!ShowScroll)
				{
					pnlExternal.AutoScroll = false;
					pnlExternal.AutoSize = true;
					base.AutoSize = true;
					
				}
			}
			finally
			{
				pdfViewer1.Visible = true;
				this.ResumeLayout();
			}
			
			pnlInternal.Refresh();
			SetState();
			if (OnPageChange != null)
			{
				OnPageChange();
			}
		}

		private void SetHeight()
        {
			if (pdfViewer1.ZoomMode == Zoom.FitWidth)
			{
				var v = pdfViewer1.GetCurrentView();

				if (v != null)
				{
					PageVisibleArea[] areas = pdfViewer1.GetPageVisibleArea(v);
					// Uses the first visible page area: top 10 and bottom 850 give an inner panel
					// 840 pixels high.
					var n = (int)areas[0].PixelBottom - (int)areas[0].PixelTop;
					pnlInternal.Size = new Size(pnlInternal.Size.Width, n);
					pnlInternal.Select();
				}
			}
			else
            {
				// In other zoom modes the inner panel simply matches the outer panel.
				pnlInternal.Size=new Size(pnlExternal.Size.Width, pnlExternal.Size.Height);
			}

			
		}

		private void pdfViewer1_DocumentDisplayed(object sender, DocumentDisplayedEventArgs e)
		{
			// InitialPage is non-null here because ShowPage sets it before Open.
			pdfViewer1.GoTo(pdfViewer1.InitialPage.Value);
		}

		private void HideScrollBars()
		{
			if (this.FullVersion)
			{
				return;
			}

			// ToArray snapshots the children so removing them does not disturb the loop; every
			// child but the page control is removed.
			foreach (var c in ((Control)pdfViewer1).Controls.Cast<Control>().ToArray())
			{
				if (c.Name == "PdfPageControl")
				{
					c.BackColor = this.BackColor;
					c.Dock = DockStyle.Fill;
				}
				else
				{
					pdfViewer1.Controls.Remove(c);
				}
			}
		}


		private void SetState()
		{
			// Fires on each view change while the view starts on the last page, so it can repeat.
			if (this.PageCount == pdfViewer1.GetCurrentView().StartPageNumber)
			{
				if (OnEndDocument != null)
				{
					OnEndDocument();
				}
			}
		}

		public void Clear()
		{
			Action a = () => { pdfViewer1.Close(); };
			this.Invoke(a);
		}

		public void Show()
		{
			try
			{
				Action a = () =>
				{
					pdfViewer1.GoTo(CurrentPage);
					SetHeight();

					// Refreshes five times at 200 ms intervals, about one second, marshalled back
					// through DoInvoke without blocking the UI thread.
					Task.Factory.StartNew(() =>
					{
						int n = 0;
						while (n < 5)
						{
							n++;
							Thread.Sleep(200);
							this.DoInvoke(() =>
							{
								pdfViewer1.Refresh();
								pnlExternal.Refresh();
							});
							
						}

						return;
					});
					if (OnPageChange != null)
					{
						OnPageChange();
					}
				};

				this.Invoke(a);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				throw;
			}

		}

		private void contextMenuStrip2_Click(object sender, EventArgs e)
		{
			// The handler is on the whole strip, so any click on it opens the Save dialog.
			if(_pdfDocument ==null)
            {
				MessageBox.Show(this,"Нет документа");
				return;
            }

			dlg.Filter = "Evvetia (*.pdf)|*.pdf";

			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				using (var s = dlg.OpenFile())
				{
					s.Write(_pdfDocument, 0, _pdfDocument.Length);
				}
			}
		}



        private void pnlExternal_SizeChanged(object sender, EventArgs e)
        {
            // When false, resizing the outer panel leaves the inner panel's height unchanged.
            if (ResizeAfterShow)
            {
				SetHeight();
			}
			
		}
    }
}
