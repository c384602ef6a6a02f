using Evvetia.Print.PdfHelper;

namespace Evvetia.Voice.Client.Core.Services.Evvetia
{
    /// <summary>
    /// Holds the document for the current EVVETIA demo. Each call to Instance replaces the previous
    /// one.
    /// </summary>
    public class EvvetiaDemoService
    {
        private readonly byte[] _evvetiaPdf;

        private int _currentNumber;

        private static EvvetiaDemoService _instance;

        private EvvetiaDemoService(byte[] evvetiaPdf)
        {
            _currentNumber = 0;
            _evvetiaPdf = evvetiaPdf;
        }

        /// <summary>
        /// Parses the PDF again on each read.
        /// </summary>
        public int PageCount => PdfHelper.PdfPageCount(_evvetiaPdf);

        /// <summary>
        /// One-based; _currentNumber is never changed here, so this is always 1.
        /// </summary>
        public int CurrentPageNumber => _currentNumber + 1;

        public byte[] GetDocument()
        {
            return _evvetiaPdf;
        }

        public static EvvetiaDemoService Instance(byte[] evvetia)
        {
            _instance = new EvvetiaDemoService(evvetia);
            return _instance;
        }
    }
}
