/*
 * Splits a PDF byte array into single-page documents, keeps each in a container keyed by its
 * 1-based page number, and shows one page's viewer control at a time. LoadPdf fills the dictionary
 * with containers that have no view yet. Setting CurrentPage hides every viewer, schedules the
 * previously shown viewer to be removed and closed, then builds and opens the target page. Zoom
 * state (_zoomMode and ZoomPercent) is shared by all pages and re-applied whenever a page's
 * document is displayed. RefreshClick rebuilds the current page in fit-width mode on a background
 * task, guarded by a flag and a static lock.
 */
using Foxit.PDF.Viewer;
using Evvetia.Common.Extensions;
using Evvetia.Print.PdfHelper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Evvetia.PdfViewer
{
    public partial class PdfViewerMultiPage : UserControl
    {
        /// <summary>
        /// Applied when views are created; in ZoomPercent mode the displayed handler forces the
        /// stored percentage onto each page.
        /// </summary>
        PdfZoom.ZoomViewer _zoomMode;
        /// <summary>
        /// Set while a refresh is pending, so repeated RefreshClick calls return at once until the
        /// task's finally clears it.
        /// </summary>
        bool _clicked = false;
        /// <summary>
        /// Copied into each container when it is created, so it must be set before LoadPdf to reach
        /// those pages.
        /// </summary>
        IntPtr? _redirecthotKeyTo = null;
        public event Action OnPageChange;
        public event Action OnDocumentDisplayed;
        public event Action<float> OnRefreshComplete;
        /// <summary>
        /// Int32.MinValue after construction and 0 after LoadPdf are not dictionary keys, so the
        /// first CurrentPage assignment shows a page without closing another.
        /// </summary>
        int _currentPage = 1;
        public bool ResizeAfterShow { get; set; } = true;
        /// <summary>
        /// Static, so refreshes in every instance of this control are serialized on the same lock.
        /// </summary>
        static object _monitor = new object();


        /// <summary>
        /// Page collection
        /// index starts from 1
        /// </summary>
        Dictionary<int, CustomPdfViewerContainer> _pageCollection = new Dictionary<int, CustomPdfViewerContainer>();

        public PdfViewerMultiPage()
        {
            InitializeComponent();
            Foxit.PDF.Viewer.PdfViewer.AddLicense("YOUR_FOXIT_LICENSE_KEY");
            _currentPage = Int32.MinValue;
            _pageCollection.Clear();
            this.Controls.Clear();
        }

        /// <summary>
        /// Overwrites any container already stored under pdfNumber. MustReOpen makes CurrentPage
        /// build the viewer on first display.
        /// </summary>
        void PreInitEmptyPages(int pdfNumber, byte[] content)
        {
            CustomPdfViewerContainer resultControl = new CustomPdfViewerContainer(pdfNumber, content) { MustReOpen = true, RedirecthotKeyTo = _redirecthotKeyTo };
            _pageCollection[pdfNumber] = resultControl;
            resultControl.OnDocumentDisplayed += (viwer) =>
            {
                var v = viwer as CustomPdfViewer;
                // In FitWidth mode the viewer keeps its own zoom, and only the event is raised.
                if (v != null && _zoomMode == PdfZoom.ZoomViewer.ZoomPercent)
                {
                    if (v.ZoomPercent != ZoomPercent)
                    {
                        if (ZoomPercent != null)
                        {
                            v.ZoomMode = Zoom.ZoomPercent;
                            v.ZoomPercent = (float)ZoomPercent;
                        }
                    }
                }
                OnDocumentDisplayed?.Invoke();
            };
        }

        /// <summary>
        /// Creates the container's viewer with the shared zoom state and adds it to this control.
        /// The document itself is opened later by CurrentPage or RefreshClick.
        /// </summary>
        void ReopenPagePages(CustomPdfViewerContainer page)
        {

            page.CreateView(_zoomMode, ZoomPercent);
            page.Viwer.Height = 200;
            this.Controls.Add(page.Viwer);
        }

        public Color BackDocumentColor { get; set; }

        public int PageCount { get; private set; }

        public bool ShowScroll { get; set; }

        public bool FullVersion { get; set; }
        float? ZoomPercent { get; set; }
        public bool ShowToolBar { get; set; }

        [DefaultValue(1)]
        public int CurrentPage
        {
            get { return _currentPage; }
            set
            {
                // Negative values become 1. A number with no entry or no content leaves the setter
                // without changing anything.
                if (value < 0)
                {
                    value = 1;
                }
                if (_currentPage != value)
                {
                    if (_pageCollection?.ContainsKey(value) == false || _pageCollection[value].Content == null)
                    {
                        return;
                    }
                    // Hides every viewer first, so only the target page is visible afterwards.
                    foreach (var con in _pageCollection)
                    {
                        if (con.Value?.Viwer != null)
                            con.Value.Viwer.Visible = false;
                    }
                    if (_pageCollection.ContainsKey(_currentPage))
                    {
                        if (_pageCollection[_currentPage]?.Viwer?.GetCurrentView() != null)
                        {
                            // The old page number is passed as task state because _currentPage is
                            // reassigned below before the task runs. The close happens on the
                            // viewer's thread through DoInvoke.
                            Task.Factory.StartNew(e =>
                            {
                                if (e is int)
                                {
                                    int page = (int)e;
                                    _pageCollection[page].Viwer.DoInvoke(() =>
                                    {
                                        try
                                        {
                                            this.Controls.RemoveByKey(_pageCollection[page].Viwer.Name);
                                            _pageCollection[page].Close();
                                        }
                                        catch (Exception)
                                        {

                                        }
                                        finally
                                        {
                                            // Runs even if removal or close throws, so revisiting
                                            // the page always rebuilds its viewer.
                                            _pageCollection[page].MustReOpen = true;
                                        }
                                    }); ;

                                }
                            }, _currentPage);
                        }
                    }
                    if (_pageCollection[value].MustReOpen)
                    {
                        ReopenPagePages(_pageCollection[value]);

                    }
                    // A freshly created viewer has no view, so the page's bytes are opened here.
                    if (_pageCollection[value].Viwer.GetCurrentView() == null)
                    {
                        Foxit.PDF.Viewer.PdfDocument doc = new Foxit.PDF.Viewer.PdfDocument(_pageCollection[value].Content);
                        _pageCollection[value].Viwer.Open(doc);
                    }
                    _pageCollection[value].Viwer.ClearViewHistory();
                    _pageCollection[value].Viwer.Visible = true;

                    _currentPage = value;
                    _pageCollection[value].Viwer.PrepareControls();
                    _pageCollection[_currentPage].Viwer.NavigateToPreviousView();
                    OnPageChange?.Invoke();
                    // Keys run from 1 to Count, so this fires when the last page is shown.
                    if (_currentPage == _pageCollection.Count)
                    {
                        OnEndDocument?.Invoke();
                    }
                }
            }
        }

        /// <summary>
        /// Switching to FitWidth discards the stored percentage, so the displayed handler stops
        /// overriding zoom.
        /// </summary>
        public void ZoomMode(PdfZoom.ZoomViewer zoom)
        {
            _zoomMode = zoom;
            if (zoom == PdfZoom.ZoomViewer.FitWidth)
            {
                ZoomPercent = null;
            }
        }

      
        public event Action OnEndDocument;
        /// <summary>
        /// Resets zoom to FitWidth and leaves no page shown; the caller must set CurrentPage (e.g.
        /// 1) to display anything. For a 3-page document, keys 1–3 are created and PageCount is 3.
        /// Old viewer controls are hidden, not removed.
        /// </summary>
        public void LoadPdf(byte[] pdfDocument)
        {
            try
            {
                ZoomMode(PdfZoom.ZoomViewer.FitWidth);
                _currentPage = 0;
                _pageCollection.Clear();
                var listPdf = PdfHelper.SplitPdf(pdfDocument)
               .Select((content, index) => new { Index = index + 1, Content = content }).ToList();
                PageCount = listPdf.Count();
                foreach (var pdfPage in listPdf)
                {
                    PreInitEmptyPages(pdfPage.Index, pdfPage.Content);
                }
                foreach (var con in Controls)
                {
                    ((Control)con).Visible = false;
                }
            }
            catch (Exception ex)
            {
                Action action = () =>
                {
                    MessageBox.Show(ex.Message);
                };
                // Invoke marshals the message box to this control's thread.
                this.Invoke(action);
            }
        }

        /// <summary>
        /// Only removes controls; the page dictionary is kept.
        /// </summary>
        public void Clear()
        {
            this.Controls.Clear();
        }

        public void RefreshClick()
        {
            if (_clicked)
            {
                return;
            }

            _clicked = true;
            ZoomMode(PdfZoom.ZoomViewer.FitWidth);
            // Removes the current viewer, recreates it with fit-width zoom, reopens the page
            // content, and reports the resulting zoom through OnRefreshComplete.
            Task.Factory.StartNew(() =>
            {
                if (Monitor.TryEnter(_monitor, TimeSpan.FromSeconds(4)))
                {
                    try
                    {
                        this.DoInvoke(() =>
                        {
                            this.Controls.RemoveByKey(_pageCollection[_currentPage].Viwer.Name);
                            _pageCollection[_currentPage].Viwer.ClearViewHistory();
                            ReopenPagePages(_pageCollection[_currentPage]);
                            _pageCollection[_currentPage].Viwer.Visible = true;
                            _pageCollection[_currentPage].Viwer.Open(new Foxit.PDF.Viewer.PdfDocument(_pageCollection[_currentPage].Content));

                            _pageCollection[_currentPage].Viwer.ClearViewHistory();
                            OnRefreshComplete?.Invoke(_pageCollection[_currentPage].Viwer.ZoomPercent);
                        });
                    }
                    finally
                    {
                        // The lock and the _clicked flag are held for two more seconds after the
                        // DoInvoke call returns, which spaces consecutive refreshes apart.
                        Thread.Sleep(2000);
                        Monitor.Exit(_monitor);
                        _clicked = false;
                    }
                }
            });
        }

        /// <summary>
        /// Stores the new value in ZoomPercent as well, so pages displayed later take the same
        /// zoom. The viewer's value after PrepareControls is returned.
        /// </summary>
        public float SetZoomIncrement(ZoomArgument arg)
        {
            ZoomMode(PdfZoom.ZoomViewer.ZoomPercent);

            float newZoom = GetNewZoomValue(arg);
            ZoomPercent = _pageCollection[_currentPage].Viwer.ZoomPercent = newZoom;
            _pageCollection[_currentPage].Viwer.PrepareControls();
            return _pageCollection[_currentPage].Viwer.ZoomPercent;
        }

        /// <summary>
        /// Snaps the current zoom to a whole number of factors, steps up or down, then clamps.
        /// Example: zoom 100 with factor 10 gives count 10 and step 4; an increase yields (10+4)*10
        /// = 140, and a decrease yields 60. The 0.01 floor keeps the division meaningful for zero
        /// zoom.
        /// </summary>
        float GetNewZoomValue(ZoomArgument arg)
        {
            float res = Math.Max(_pageCollection[_currentPage].Viwer.ZoomPercent, 0.01f);
            int currentFactorCount = (int)(res / arg.ZoomFactor);
            res = (currentFactorCount + GetAdditionalFactorCount(currentFactorCount) * (arg.IsIncrease ? 1 : -1)) * arg.ZoomFactor;
            if (res < arg.MinZoom)
            {
                return arg.MinZoom;
            }

            if (res > arg.MaxZoom)
            {
                return arg.MaxZoom;
            }
            return res;
        }

        /// <summary>
        /// Step is a quarter of the next power of two at or above the count, minimum 1. Count 3
        /// gives 4/4 = 1, count 6 gives 8/4 = 2, and count 10 gives 16/4 = 4. For count 0, Log is
        /// negative infinity and Pow gives 0, so 1 is returned.
        /// </summary>
        private int GetAdditionalFactorCount(int currentFactorCount)
        {
            var res = ((int)Math.Pow(2, Math.Ceiling(Math.Log(currentFactorCount, 2)))) / 4;
            return res == 0 ? 1 : res;
        }

        /// <summary>
        /// Returns 0 when no page is shown, for example right after LoadPdf.
        /// </summary>
        public float ZoomValueDisplay()
        {
            if (_pageCollection.TryGetValue(_currentPage, out CustomPdfViewerContainer c))
            {
                return c?.Viwer.ZoomPercent ?? 0;
            }
            return 0;
        }

        /// <summary>
        /// Only containers created after this call receive the handle.
        /// </summary>
        public void RedirecthotKeyTo(IntPtr handle)
        {
            _redirecthotKeyTo = handle;
        }
    }
}
