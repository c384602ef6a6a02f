/*
 * Tests shared parts of the station on real files under the temp folder: DeleteFileManager
 * clearing older database versions and stale logs, CertificateManager.Parse refusing packages of
 * another region or that are too old, PdfHelper splitting a document into single pages, WmiService
 * reading the computer's facts, and FormViewer.ShowModal sizing a dialog to its control. The tests
 * that write files give them fresh temp names and remove them in a finally block, so a failed
 * assertion leaves nothing behind. QuietLogger fills the ILogger parameters these parts take.
 */
using System;
using System.IO;
using System.Linq;
using Evvetia.Common.Exceptions;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.FileManager;
using Evvetia.Print.PdfHelper;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

namespace Evvetia.Tests
{
    public class CommonPartsTests
    {
        [Fact]
        public void DeleteFileManagerDeletesOlderDatabaseVersionsAndLogsAndKeepsTheCurrent()
        {
            var root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                var oldDb = Path.Combine(root, "Voice_DB_1.05");
                var currentDb = Path.Combine(root, "Voice_DB_1.10");
                foreach (var file in new[] { oldDb, currentDb })
                    File.WriteAllText(file, "data");
                var logs = Directory.CreateDirectory(Path.Combine(root, "Logs")).FullName;
                var oldLog = Path.Combine(logs, "voice.log.1");
                var newLog = Path.Combine(logs, "voice.log");
                foreach (var file in new[] { oldLog, newLog })
                    File.WriteAllText(file, "log");
                // Older than the DeleteOlder date of the shipped settings
                File.SetLastWriteTime(oldLog, new DateTime(2026, 1, 1));

                // The program runs from its folder, where DeleteFileSettings.xml ships.
                Directory.SetCurrentDirectory(Path.GetDirectoryName(typeof(DeleteFileManager).Assembly.Location));
                // Both repositories are added before Delete. The assertions check that each
                // repository removed only its stale file: the 1.05 database and the back-dated
                // log, and not the 1.10 database or the log written just now.
                var manager = new DeleteFileManager(new QuietLogger());
                manager.AddRepository(new DeletableDbVerRepository { RootDirectory = root, CurrentVersion = "1.10" });
                manager.AddRepository(new DeletableLogRepository { RootDirectory = logs });
                manager.Delete();

                Assert.False(File.Exists(oldDb));
                Assert.True(File.Exists(currentDb));
                Assert.False(File.Exists(oldLog));
                Assert.True(File.Exists(newLog));
            }
            finally
            {
                // Recursive, so the Logs folder and any file the manager left are removed too.
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void CertificatePackageOfAnotherRegionOrOlderThanAYearRefused()
        {
            var file = Path.GetTempFileName();
            try
            {
                // A package for region 77 dated yesterday parses to no certificates when 77 is
                // asked for, and is refused with WrongRegionException when 50 is asked for.
                WritePackage(file, 77, DateTime.Now.AddDays(-1));
                Assert.Empty(CertificateManager.Parse(file, 77, out var region, out var date));
                Assert.Throws<WrongRegionException>(() => CertificateManager.Parse(file, 50, out region, out date));

                // One year and one day old, so it is past the one-year limit and even the right
                // region gets CertificatePackageFormatException; the same file is overwritten.
                WritePackage(file, 77, DateTime.Now.AddYears(-1).AddDays(-1));
                Assert.Throws<CertificatePackageFormatException>(() => CertificateManager.Parse(file, 77, out region, out date));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SplitPdfGivesOneDocumentAPage()
        {
            byte[] pdf;
            using (var output = new MemoryStream())
            {
                var document = new Document(PageSize.A4);
                PdfWriter.GetInstance(document, output);
                document.Open();
                for (var page = 1; page <= 3; page++)
                {
                    document.Add(new Paragraph("page " + page));
                    // The NewPage after the third paragraph adds no fourth page, because
                    // iTextSharp skips an empty page; the count of 3 asserted below rests on this.
                    document.NewPage();
                }
                document.Close();
                // Read after document.Close, which finishes the PDF; MemoryStream.ToArray still
                // works once the stream is closed.
                pdf = output.ToArray();
            }

            var pages = PdfHelper.SplitPdf(pdf).ToList();

            Assert.Equal(3, PdfHelper.PdfPageCount(pdf));
            Assert.Equal(3, pages.Count);
            Assert.All(pages, page => Assert.Equal(1, PdfHelper.PdfPageCount(page)));
        }

        /// <summary>
        /// "Технические требования" and the station passport show the computer's facts; where WMI is
        /// absent they are read from the machine
        /// </summary>
        [Fact]
        public void ComputerFactsReadFromTheMachineWhereWmiIsAbsent()
        {
            var info = new Evvetia.Common.WMI.WmiService(new QuietLogger()).GetComputerInfo().Result;

            Assert.False(string.IsNullOrEmpty(info.Processor));
            // Free memory must be at least 1 and no more than the total.
            Assert.InRange(info.PhysicalMemoryFree, 1, info.Memory);
            Assert.Equal(Environment.OSVersion.ToString(), info.Os);
            Assert.Equal(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size, new System.Drawing.Size(info.ScreenWidth, info.ScreenHeight));
        }

        /// <summary>
        /// A view shown in a dialog of a smaller given size ("Подготовка к проверке ЭМ") shows all it holds
        /// </summary>
        [Fact]
        public void DialogOfASmallerGivenSizeShowsItsWholeControl()
        {
            var view = new Evvetia.Common.MVP.Views.PrepareForCheckEMView();
            var shown = System.Drawing.Size.Empty;
            // ShowModal below blocks in the dialog's message loop, where this WinForms timer still
            // ticks. The tick stops the timer first so that it runs once, then records the client
            // size after 300 ms and closes the form, which lets ShowModal return.
            using (var timer = new System.Windows.Forms.Timer { Interval = 300 })
            {
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    shown = view.FindForm().ClientSize;
                    view.FindForm().Close();
                };
                timer.Start();
                FormViewer.ShowModal(null, view, "Подготовка к проверке ЭМ", null, System.Windows.Forms.FormBorderStyle.FixedDialog, new System.Drawing.Size(600, 400));
            }
            // The upper bound of int.MaxValue makes this "at least the view's preferred size",
            // although 600 by 400 was asked for.
            Assert.InRange(shown.Width, view.PreferredSize.Width, int.MaxValue);
            Assert.InRange(shown.Height, view.PreferredSize.Height, int.MaxValue);
        }

        /// <summary>
        /// Writes the region as a 4-byte int, the date's ticks as 8 bytes and then a 4-byte zero,
        /// which is the layout fed to CertificateManager.Parse above.
        /// </summary>
        private static void WritePackage(string file, int region, DateTime date)
        {
            using (var writer = new BinaryWriter(File.Create(file)))
            {
                writer.Write(region);
                writer.Write(date.Ticks);
                writer.Write(0);
            }
        }
    }

    /// <summary>
    /// A logger that writes nothing, for the parts that take one.
    /// </summary>
    internal class QuietLogger : ILogger
    {
        /// <summary>
        /// Never raised. GetLogPath gives the temp folder, so parts that build paths from it get a
        /// real directory.
        /// </summary>
        public event Action<string> ErrorUI;
        public void Error(Exception exception, bool displayOnUI = true) { }
        public void Error(string message, Exception twainException) { }
        public void Error(string message, bool showStack = true) { }
        public void LoggerState(Exception exe) { }
        public void LoggerState(object sender, string item, bool result) { }
        public void LoggerState(string sender, string item, bool result) { }
        public void LoggerState(object sender, string item, bool result, string message) { }
        public void Debug(string format, params object[] args) { }
        public void Info(string message) { }
        public void Info(string message, params object[] param) { }
        public void Debug(Exception format) { }
        public void Debug(string format) { }
        public void Debug(object format) { }
        public string GetLogPath() => Path.GetTempPath();
    }
}
