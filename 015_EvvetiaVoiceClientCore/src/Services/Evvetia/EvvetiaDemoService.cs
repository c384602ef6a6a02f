using System;
using System.IO;
using Evvetia.Print.PdfHelper;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;

namespace Evvetia.Voice.Client.Core.Services.Evvetia
{
    /// <summary>
    /// Holds the document for the current EVVETIA demo. Each call to Instance replaces the previous
    /// one.
    /// </summary>
    public class EvvetiaDemoService : IDemoEvvetiaService
    {
        private readonly byte[] _evvetiaPdf;

        private int _currentNumber;

        private static EvvetiaDemoService _instance;

        private EvvetiaDemoService(byte[] evvetiaPdf)
        {
            _currentNumber = 0;
            _evvetiaPdf = evvetiaPdf;
        }

        private readonly IVersionConfiguration _versionConfiguration;

        /// <summary>
        /// The service of test KIMs and instructions: PDF files per subject in the instruction
        /// folder beside the program, <c>SS_demo.pdf</c> and <c>SS_instruction.pdf</c>
        /// </summary>
        public EvvetiaDemoService(IVersionConfiguration versionConfiguration)
        {
            _versionConfiguration = versionConfiguration;
        }

        public byte[] GetDemoEvvetia(int subjectCode) => ReadSubjectFile(subjectCode, "demo");

        public byte[] GetInstruction(int subjectCode) => ReadSubjectFile(subjectCode, "instruction");

        private byte[] ReadSubjectFile(int subjectCode, string kind)
        {
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _versionConfiguration.InstructionPath, $"{subjectCode:00}_{kind}.pdf");
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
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
