/*
 * Extends the PDF viewer control so it opens documents from raw bytes and strips away every child
 * control except the page control and the two scroll bars. Each scroll bar is shown only when the
 * first visible page area is larger than the client area along its axis. PrepareControls docks the
 * horizontal bar at the bottom and removes the other extra controls, then runs the same visibility
 * check once. WndProc repeats that check on every window message and keeps the page control's
 * background white before the base class handles the message.
 */
using Foxit.PDF.Viewer;
using System.Linq;
using System.Windows.Forms;

namespace Evvetia.PdfViewer
{
    public class CustomPdfViewer : Foxit.PDF.Viewer.PdfViewer
    {
        /// <summary>
        /// Wraps the bytes in a PdfDocument and passes it to the base Open overload.
        /// </summary>
        public void Open(byte[] pdf)
        {
            Open(new PdfDocument(pdf));
        }

        void HideScrollBars()
        {
            foreach (Control con in this.Controls.Cast<Control>().ToArray())
            {
                if (con is VScrollBar)
                {
                    var vscroll = con as VScrollBar;
                    vscroll.Visible = IsVertiacalScrollVisible();
                    if (!IsHorizontalScrollVisible())
                    {
                        // With no horizontal bar below it, the vertical bar is docked to the right
                        // edge so it spans the full height.
                        vscroll.Dock = DockStyle.Right;
                    }
                }
                else if (con is HScrollBar)
                {
                    var hscroll = con as HScrollBar;
                    hscroll.Visible = IsHorizontalScrollVisible();
                }
            }
        }

        bool IsVertiacalScrollVisible()
        {
            if (GetCurrentView() == null)
            {
                return false;
            }
            // Only the first entry's pixel bounds are measured; e.g. PixelTop 10 and PixelBottom
            // 1210 give 1200, so the bar shows in an 800 pixel high client area.
            var pageRect = GetPageVisibleArea(GetCurrentView()) as PageVisibleArea[];
            int realpageHeight = (int)(pageRect[0].PixelBottom - pageRect[0].PixelTop);
            int viewportHeight = this.ClientSize.Height;
            if (realpageHeight > viewportHeight)
            {
                return true;
            }
            return false;
        }

        bool IsHorizontalScrollVisible()
        {
            if (GetCurrentView() == null)
            {
                return false;
            }
            var pageRect = GetPageVisibleArea(GetCurrentView()) as PageVisibleArea[];
            // Same test on the horizontal axis: page pixel width against client width.
            int realpageHeight = (int)(pageRect[0].PixelRight - pageRect[0].PixelLeft);
            int viewportHeight = this.ClientSize.Width;
            if (realpageHeight > viewportHeight)
            {
                return true;
            }
            return false;
        }

        public void PrepareControls()
        {
            // ToArray snapshots the collection because controls are removed from it inside the
            // loop, which a live enumerator would not allow.
            foreach (Control con in this.Controls.Cast<Control>().ToArray())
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
                    var scroll = con as HScrollBar;
                    scroll.Dock = DockStyle.Bottom;
                    scroll.Padding = new Padding(0, 0, 5, 0);
                }
                else
                {
                    // Anything that is not the page control or a scroll bar is removed from the
                    // viewer.
                    this.Controls.Remove(con);
                }
            }
            HideScrollBars();
        }

        protected override void WndProc(ref Message m)
        {
            // Runs on every message, so the page background and the scroll bar visibility are
            // recomputed before each base handling.
            if (this.Controls.Cast<Control>().Any(x => x.Name == "PdfPageControl"))
            {
                foreach (Control con in this.Controls.Cast<Control>())
                {
                    if (con.Name == "PdfPageControl")
                    {
                        con.BackColor = System.Drawing.Color.White;
                        break;
                    }
                }
            }
            foreach (Control con in this.Controls.Cast<Control>())
            {
                if (con is VScrollBar)
                {
                    con.Visible = IsVertiacalScrollVisible();
                }
                else if (con is HScrollBar)
                {
                    con.Visible = IsHorizontalScrollVisible();
                }
            }

            base.WndProc(ref m);

        }
    }
}
