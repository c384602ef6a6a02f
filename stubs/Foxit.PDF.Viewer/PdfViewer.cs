// Stand-in for the Foxit PDF viewer control (a commercial renderer not served here): it opens a
// document, knows its page count and current page and draws a plain page with its number. It has
// no licensing of its own; AddLicense accepts the caller's key and checks nothing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Foxit.PDF.Viewer
{
    public enum Zoom { ActualSize, FitHeight, FitPage, FitWidth, ZoomPercent }

    public enum PageDisplayMode { PageSingle, single = PageSingle }

    public enum NavigationPane { None, none = None, bookmarks, Thumbnails }

    public enum CursorMode { Select, Grab }

    public enum PageOrientation { Portrait, Landscape }

    public class PdfDocument
    {
        public PdfDocument(byte[] data)
        {
            Data = data;
            using (var reader = new iTextSharp.text.pdf.PdfReader(data))
                PageCount = reader.NumberOfPages;
        }

        public byte[] Data { get; }

        public int PageCount { get; }
    }

    /// <summary>
    /// The view of the shown document; pages are numbered from 1.
    /// </summary>
    public class PdfView
    {
        public int StartPageNumber { get; internal set; }
    }

    public class PageVisibleArea
    {
        public float PixelTop { get; set; }
        public float PixelBottom { get; set; }
        public float PixelLeft { get; set; }
        public float PixelRight { get; set; }
    }

    public class DocumentDisplayingEventArgs : EventArgs
    {
        public NavigationPane InitialVisibleNavigationPane { get; set; }
    }

    public class DocumentDisplayedEventArgs : EventArgs
    {
    }

    public class ViewChangedEventArgs : EventArgs
    {
    }

    public class LinkClickedEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class TextSelectingEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class ContextMenuShowingEventArgs : EventArgs
    {
        public ContextMenuStrip AssignedContextMenu { get; set; }
    }

    public class CursorModeChangedEventArgs : EventArgs
    {
        public CursorMode CursorMode { get; set; }
    }

    public class PdfViewerMouseEventArgs : EventArgs
    {
        public Point Location { get; set; }
    }

    public class PdfViewer : UserControl
    {
        private PdfDocument _document;
        private PdfView _view;
        private CursorMode _cursorMode;

        public PdfViewer()
        {
            DoubleBuffered = true;
            BackColor = Color.Gray;
            PageColor = Color.White;
        }

        public static void AddLicense(string key)
        {
        }

        public event EventHandler<DocumentDisplayingEventArgs> DocumentDisplaying;
        public event EventHandler<DocumentDisplayedEventArgs> DocumentDisplayed;
        public event EventHandler<ViewChangedEventArgs> ViewChanged;
        public event EventHandler<LinkClickedEventArgs> LinkClicked;
        public event EventHandler<TextSelectingEventArgs> TextSelecting;
        public event EventHandler<ContextMenuShowingEventArgs> ContextMenuShowing;
        public event EventHandler<CursorModeChangedEventArgs> CursorModeChanged;
        public event EventHandler<PdfViewerMouseEventArgs> PdfViewerMouseMove;

        /// <summary>
        /// Zoom mode, zoom percent and initial orientation are only stored, and the page is always
        /// drawn as an A4 portrait fitted to the control; the real viewer scales and turns the
        /// rendered pages by them.
        /// </summary>
        public Zoom ZoomMode { get; set; }
        public Zoom InitialZoomMode { get; set; }
        public float ZoomPercent { get; set; } = 100;
        public float? InitialZoomPercent { get; set; }
        public int? InitialPage { get; set; }
        public PageDisplayMode InitialPageMode { get; set; }
        public NavigationPane InitialVisibleNavigationPane { get; set; }
        public PageOrientation? InitialOrientation { get; set; }
        public Color PageColor { get; set; }
        public int NavigationPanelWidth { get; set; }
        public bool ShowToolbar { get; set; }
        public bool ShowBookmarkIcon { get; set; }
        public bool ShowThumbnailIcon { get; set; }

        public CursorMode CursorMode
        {
            get => _cursorMode;
            set
            {
                _cursorMode = value;
                CursorModeChanged?.Invoke(this, new CursorModeChangedEventArgs { CursorMode = value });
            }
        }

        public void Open(PdfDocument document)
        {
            var displaying = new DocumentDisplayingEventArgs { InitialVisibleNavigationPane = InitialVisibleNavigationPane };
            DocumentDisplaying?.Invoke(this, displaying);
            _document = document;
            ZoomMode = InitialZoomMode;
            if (InitialZoomPercent != null)
                ZoomPercent = InitialZoomPercent.Value;
            _view = new PdfView { StartPageNumber = Math.Max(1, Math.Min(InitialPage ?? 1, document.PageCount)) };
            Invalidate();
            DocumentDisplayed?.Invoke(this, new DocumentDisplayedEventArgs());
        }

        public void Close()
        {
            _document = null;
            _view = null;
            Invalidate();
        }

        public void GoTo(int page)
        {
            if (_document == null || page < 1 || page > _document.PageCount)
                return;
            _view.StartPageNumber = page;
            Invalidate();
            ViewChanged?.Invoke(this, new ViewChangedEventArgs());
        }

        public PdfView GetCurrentView() => _view;

        /// <summary>
        /// The view argument is ignored and one area, the drawn page rectangle, is always returned,
        /// where the real viewer reports the visible part of each page in the given view.
        /// </summary>
        public PageVisibleArea[] GetPageVisibleArea(PdfView view)
        {
            var page = PageRectangle();
            return new[] { new PageVisibleArea { PixelLeft = page.Left, PixelTop = page.Top, PixelRight = page.Right, PixelBottom = page.Bottom } };
        }

        /// <summary>
        /// ClearViewHistory and NavigateToPreviousView have empty bodies because this stub keeps no
        /// history of views, so going back leaves the page as it is, unlike the real viewer, which
        /// returns to the earlier view.
        /// </summary>
        public void ClearViewHistory()
        {
        }

        public void NavigateToPreviousView()
        {
        }

        /// <summary>
        /// An A4 page, fitted to the control.
        /// </summary>
        private Rectangle PageRectangle()
        {
            var height = Math.Max(1, ClientSize.Height - 20);
            var width = Math.Min(ClientSize.Width - 20, height * 210 / 297);
            height = width * 297 / Math.Max(1, 210);
            return new Rectangle((ClientSize.Width - width) / 2, (ClientSize.Height - height) / 2, Math.Max(1, width), Math.Max(1, height));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_document == null)
                return;
            var page = PageRectangle();
            using (var brush = new SolidBrush(PageColor))
                e.Graphics.FillRectangle(brush, page);
            e.Graphics.DrawRectangle(Pens.Black, page);
            TextRenderer.DrawText(e.Graphics, $"Страница {_view.StartPageNumber} из {_document.PageCount}", Font, page, Color.Black,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        /// <summary>
        /// A click on the lower half of the page turns to the next page, on the upper half to the
        /// previous one, where the real viewer scrolls through them
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (_view != null)
                GoTo(_view.StartPageNumber + (e.Y > ClientSize.Height / 2 ? 1 : -1));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            PdfViewerMouseMove?.Invoke(this, new PdfViewerMouseEventArgs { Location = e.Location });
        }
    }
}
