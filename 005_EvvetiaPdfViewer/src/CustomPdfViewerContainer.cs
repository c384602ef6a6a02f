/*
 * Holds one page's PDF bytes and builds a locked-down viewer control for it. CreateView keeps the
 * current viewer when the requested zoom already matches it; otherwise it tears the old viewer
 * down and builds a new, initially hidden one with a grab cursor, the requested zoom, the handlers
 * below and, unless FullVersion is set, only the page control and scroll bars. The handlers cancel
 * link clicks and text selection, replace the context menu with an empty one and force the grab
 * cursor back whenever it changes. Each time a document is displayed, the viewer is registered
 * with HotKeyFilter, which forwards key messages to RedirecthotKeyTo.
 */
using Foxit.PDF.Viewer;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace Evvetia.PdfViewer
{
    public class CustomPdfViewerContainer : Control, IPdfPageContainer
    {
        /// <summary>
        /// Only used to build the unique Name of each viewer.
        /// </summary>
        private readonly int _pageNumber;

        public CustomPdfViewerContainer(int pageNumber, byte[] content)
        {
            _pageNumber = pageNumber;
            Content = content;
        }

        public bool FullVersion { get; set; }

        public byte[] Content { get; private set; }

        /// <summary>
        /// Raised with the displaying viewer as argument each time that viewer fires
        /// DocumentDisplayed.
        /// </summary>
        public event Action<object> OnDocumentDisplayed;

        public CustomPdfViewer Viwer { get; private set; }

        public bool MustReOpen { get; set; }

        /// <summary>
        /// Window handle that HotKeyFilter forwards key messages to; null means keys are only
        /// swallowed.
        /// </summary>
        public IntPtr? RedirecthotKeyTo { get; set; }

        public void CreateView(PdfZoom.ZoomViewer zoomMode, float? zoom)
        {

            // The lookup throws for any mode that is not a key of InnerZoom.Value.
            Zoom zoomModeRoTaste = InnerZoom.Value[zoomMode];
            // For fit and actual-size modes, an unchanged mode means there is nothing to rebuild.
            if (Viwer != null && zoomMode != PdfZoom.ZoomViewer.ZoomPercent && Viwer.ZoomMode == zoomModeRoTaste)
            {
                return;
            }
            // Percent zooms are compared rounded to two decimals: an installed 1.004 and a
            // requested 1.0 both give 1.00, so the viewer is kept; a missing zoom counts as 1.
            double installedZoom = Math.Round(Viwer?.ZoomPercent ?? 0,2);
            double requestedZoom =Math.Round(zoom??1,2);
            if (Viwer != null && installedZoom.Equals(requestedZoom) && Viwer.ZoomMode == zoomModeRoTaste){
                return;
            }
            // The old viewer is cleared, closed and disposed before DetachEvent, which still reads
            // Viwer and so must run before it is set to null.
            if (Viwer != null)
            {
                Viwer.ClearViewHistory();
                Viwer.Close();
                Viwer.Dispose();
                DetachEvent();
                Viwer = null;
                GC.Collect();
            }

            // The Guid makes each rebuilt viewer's name unique even for the same page.
            CustomPdfViewer newView = new CustomPdfViewer
            {
                Name = $"Page{_pageNumber}_{Guid.NewGuid()}",
                Dock = DockStyle.Fill,
                BackColor = Color.White,
                InitialPageMode = PageDisplayMode.single,
                InitialVisibleNavigationPane = NavigationPane.none,
                PageColor = Color.White,
                ShowBookmarkIcon = false,
                ShowThumbnailIcon = false,
                ShowToolbar = false,
                Visible = false,
                CursorMode = CursorMode.Grab,
            };
            newView.DocumentDisplayed += (s, e) => {
                OnDocumentDisplayed?.Invoke(s);
            };

            // Percent mode requires a non-null zoom; zoom.Value throws otherwise.
            if (zoomMode == PdfZoom.ZoomViewer.ZoomPercent)
            {
                newView.ZoomPercent = zoom.Value;
                newView.InitialZoomPercent = zoom;
                newView.ZoomMode = Zoom.ZoomPercent;
                newView.InitialZoomMode = Zoom.ZoomPercent;
            }
            else
            {
                newView.InitialZoomMode = zoomModeRoTaste;
                newView.ZoomMode = zoomModeRoTaste;
            }
            // Handlers are wired and extra controls stripped before the viewer becomes visible
            // through Viwer.
            AttachEvent(newView);
            RemoveUnusedControls(newView);
            Viwer = newView;
        }

        public void AttachEvent(CustomPdfViewer viewer)
        {
            viewer.DocumentDisplaying += pdfViewer1_DocumentDisplaying;
            viewer.LinkClicked += pdfViewer1_LinkClicked;
            viewer.ContextMenuShowing += pdfViewer1_ContextMenuShowing;
            viewer.CursorModeChanged += Viewer_CursorModeChanged;
            viewer.PdfViewerMouseMove += Viewer_PdfViewerMouseMove;
            viewer.TextSelecting += Viewer_TextSelecting;
            viewer.DocumentDisplayed += Viewer_DocumentDisplayed;
        }

        private void DetachEvent()
        {
            Viwer.DocumentDisplaying -= pdfViewer1_DocumentDisplaying;
            Viwer.LinkClicked -= pdfViewer1_LinkClicked;
            Viwer.ContextMenuShowing -= pdfViewer1_ContextMenuShowing;
            Viwer.CursorModeChanged -= Viewer_CursorModeChanged;
            Viwer.PdfViewerMouseMove -= Viewer_PdfViewerMouseMove;
            Viwer.TextSelecting -= Viewer_TextSelecting;
            Viwer.DocumentDisplayed -= Viewer_DocumentDisplayed;
            HotKeyFilter.Detach(Viwer);
        }

        /// <summary>
        /// Forces the grab cursor and sets the bookmarks pane as the initial navigation pane of the
        /// document being displayed.
        /// </summary>
        private void pdfViewer1_DocumentDisplaying(object sender, DocumentDisplayingEventArgs e)
        {
            (sender as Foxit.PDF.Viewer.PdfViewer).CursorMode = CursorMode.Grab;
            e.InitialVisibleNavigationPane = NavigationPane.bookmarks;
        }

        private void Viewer_DocumentDisplayed(object sender, DocumentDisplayedEventArgs e)
        {
            // Registration happens on every display, using whatever RedirecthotKeyTo holds at that
            // moment.
            HotKeyFilter.Attach(sender as System.Windows.Forms.Control, RedirecthotKeyTo);
        }

        private void pdfViewer1_LinkClicked(object sender, Foxit.PDF.Viewer.LinkClickedEventArgs e)
        {
            // Links never navigate.
            e.Cancel = true;
        }

        private void Viewer_TextSelecting(object sender, TextSelectingEventArgs e)
        {
            // Selection is always cancelled, so no text can be selected.
            e.Cancel = true;
        }

        private void Viewer_PdfViewerMouseMove(object sender, PdfViewerMouseEventArgs e)
        {
            (sender as Foxit.PDF.Viewer.PdfViewer).CursorMode = CursorMode.Grab;
        }

        /// <summary>
        /// Any switch away from Grab is reverted at once, so the cursor mode cannot be changed.
        /// </summary>
        private void Viewer_CursorModeChanged(object sender, CursorModeChangedEventArgs e)
        {
            if (e.CursorMode != CursorMode.Grab)
            {
                (sender as Foxit.PDF.Viewer.PdfViewer).CursorMode = CursorMode.Grab;
            }
        }

        private void pdfViewer1_ContextMenuShowing(object sender, ContextMenuShowingEventArgs e)
        {
            // An empty strip replaces the viewer's own menu, so right-click shows no items.
            e.AssignedContextMenu = new ContextMenuStrip();
        }

        private void RemoveUnusedControls(Foxit.PDF.Viewer.PdfViewer viewver)
        {
            // FullVersion keeps all child controls; unlike PrepareControls, scroll bars are left
            // undocked here.
            if (FullVersion)
                return;
            foreach (System.Windows.Forms.Control con in viewver.Controls.Cast<System.Windows.Forms.Control>().ToArray())
            {
                if (con.Name == "PdfPageControl")
                {
                    continue;
                }
                if (con is VScrollBar)
                {
                    continue;
                }
                if (con is HScrollBar)
                {
                    continue;
                }
                else
                {
                    viewver.Controls.Remove(con);
                }
            }
        }

        public void Close()
        {

        }

        public Color PdfBackColor { get; set; }
    }
}
