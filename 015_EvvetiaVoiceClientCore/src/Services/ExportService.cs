/*
 * Base for exporting an exam's saved answer works from a drive. Export runs Prepare, which gathers
 * saved and broken works under the drive root, lists earlier export files and asks the caller's
 * confirmation delegate. Export then deletes those earlier files and starts CreatePackages, which
 * a derived class supplies, on a background task. CheckWorks starts a disk check through
 * IExportRecords, whose progress and completion events are re-raised with this service as sender.
 * CreateBlanks lets derived classes write one voice blank per region, station and date.
 */
using Evvetia.Common.CommonConstants;
using Evvetia.Common.Infrastructure;
using Evvetia.Crypto.Domain;
using Evvetia.Crypto.Interfaces;
using Evvetia.Serializer.Serializer;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Client.Core.Core.ExportEventArgs;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Dto;
using Evvetia.Voice.Client.Core.Services.Reports;
using Evvetia.Voice.Client.Core.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Data.Transfer.Enities;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Services
{
    public abstract class ExportService : IExportService
    {
        protected readonly ICommonConstants CommonConstants;
        protected readonly IReportService ReportService;
        protected readonly IVoiceDatasourceService Datasource;
        protected readonly IVersionConfiguration VersionConfiguration;
        protected readonly ILogger Logger;
        protected readonly IBSerializer Serializer;
        protected readonly IDataPackageSerialiser DataPackageSerialiser;
        protected readonly IExportRecords ExportRecords;
        /// <summary>
        /// Set by each Export call and read by Prepare, so it holds the delegate of the latest
        /// export.
        /// </summary>
        protected Func<DateTime, List<Station>, bool, ExportConfirmationResult> ExportConfirmation;

        public event EventHandler<CheckDiskProgressEventArgs> CheckProgressChanged;

        public event EventHandler<Core.Loggers.CheckStateEventArgs> CheckCompleted;

        public abstract event EventHandler<ExportCompletedEventArgs> ExportCompleted;

        public abstract event EventHandler<Core.ExportEventArgs.ProgressChangedEventArgs> ProgressChanged;

        public ExportService(ICommonConstants commonConstants, ICertificatePackageService certificatePackageService, ICryptoService cryptoService, IReportService reportService, IVoiceDatasourceService datasource, IVersionConfiguration versionConfiguration, ILogger logger, IBSerializer serializer, IDataPackageSerialiser dataPackageSerialiser, IExportRecords exportRecords)
        {
            CommonConstants = commonConstants;
            ReportService = reportService;
            Datasource = datasource;
            VersionConfiguration = versionConfiguration;
            Logger = logger;
            Serializer = serializer;
            DataPackageSerialiser = dataPackageSerialiser;
            ExportRecords = exportRecords;
            ExportRecords.OnProgressChanged += _exportRecords_OnProgressChanged;
            ExportRecords.OnCheckCompleted += _exportRecords_OnCheckCompleted;
        }

        /// <summary>
        /// Re-raised with this service as sender, so listeners subscribe to the service instead of
        /// to ExportRecords.
        /// </summary>
        private void _exportRecords_OnCheckCompleted(object sender, Core.Loggers.CheckStateEventArgs e)
        {
            CheckCompleted?.Invoke(this, e);
        }

        private void _exportRecords_OnProgressChanged(object sender, CheckDiskProgressEventArgs e)
        {
            CheckProgressChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Preparation and the deletion of earlier export files run on the caller's thread and may
        /// throw. Package creation runs afterwards on a task that Export does not wait for, so
        /// results reach callers only through the derived class's events.
        /// </summary>
        public void Export(ExportParams exportParams)
        {
            this.ExportConfirmation = exportParams.ExportConfirmation;
            var exportData = this.Prepare(exportParams.Exam, exportParams.Drive);

            // A null result from an overriding Prepare ends the export quietly; the base Prepare
            // throws instead of returning null.
            if (exportData == null)
            {
                return;
            }

            // The base Prepare already rejects an empty list, so this guards overrides.
            if (exportData.ForExport == null || !exportData.ForExport.Any())
            {
                throw new InvalidOperationException("Нет данных для экспорта.");
            }

            if (exportData.ForDelete != null && exportData.ForDelete.Any())
            {
                // Earlier export items are removed before packaging begins, and directory items
                // are removed together with their contents.
                exportData.ForDelete.ForEach(i =>
                {
                    if (i.IsDirectory && Directory.Exists(i.FullFileName))
                    {
                        Directory.Delete(i.FullFileName, true);
                    }
                    else
                    {
                        System.IO.File.Delete(i.FullFileName);
                    }
                });
            }

            Task.Factory.StartNew(() =>
            {
                var createPackageParams = new CreatePackageParams(
                exportData.ForExport,
                exportData.Broken,
                exportParams.Exam.AuditoriumInfo.PositionNumber,
                exportParams.Drive,
                exportParams.Handle,
                exportData.ZipToArchive);

                this.CreatePackages(createPackageParams);
            });

        }
        /// <summary>
        /// The date is formatted as eight-digit yyyyMMdd text before it goes to the string
        /// overload.
        /// </summary>
        public virtual string GetExportFolderFullPath(
          DriveInfo drive, int region, int ppe, DateTime examDate)
        {
            return this.GetExportFolderFullPath(drive, region, ppe, string.Format("{0:yyyyMMdd}", examDate));
        }

        /// <summary>
        /// The base path ignores region, station and date and is the answers folder at the drive
        /// root, such as E:\ followed by ExportAnswersFolderName; overrides may use the other
        /// arguments.
        /// </summary>
        public virtual string GetExportFolderFullPath(
          DriveInfo drive, int region, int ppe, string examDate)
        {
            return Path.Combine(this.GetRoot(drive), this.CommonConstants.ExportAnswersFolderName);
        }

        /// <summary>
        /// The saved and broken answer folders both sit directly under the drive root.
        /// </summary>
        protected virtual string GetAnswerFolderFullPath(DriveInfo drive)
        {
            return Path.Combine(this.GetRoot(drive), FileParser.SavedAnswerFolder);
        }

        protected virtual string GetBrokenFolderFullPath(DriveInfo drive)
        {
            return Path.Combine(this.GetRoot(drive), FileParser.SavedBrokenAnswerFolder);
        }

        /// <summary>
        /// Packages are grouped by region, station and exam date, and each group becomes one blank
        /// file named by FileParser inside the export folder. The names are returned in group
        /// order, so packages from two stations on one date give two blanks.
        /// </summary>
        protected List<string> CreateBlanks(
          Dictionary<string, DataPackage> collection, DriveInfo drive)
        {
            var invariantCulture = CultureInfo.InvariantCulture;
            List<string> stringList = new List<string>();
            foreach (var source in collection.GroupBy(p => new
            {
                RegionCode = (int?)p.Value.RegionCode,
                StationCode = (int?)p.Value.StationCode,
                ExamDate = p.Value.ExamDate
            }, p => p))
            {
                var year = source.Key.ExamDate;
                // ExamDate is text in dd.MM.yyyy form, parsed with the invariant culture; text in
                // any other form throws FormatException.
                DateTime examDate = DateTime.ParseExact(year, "dd.MM.yyyy", invariantCulture);
                string blankFileName = FileParser.GetBlankFileName(this.GetExportFolderFullPath(drive, source.Key.RegionCode.Value, source.Key.StationCode.Value, examDate), source.Key.RegionCode.Value, source.Key.StationCode.Value, DateTime.ParseExact(source.Key.ExamDate, "dd.MM.yyyy", CultureInfo.InvariantCulture), this.VersionConfiguration.ConfigurationName);
                var directoryName = Path.GetDirectoryName(blankFileName);
                if (!Directory.Exists(directoryName))
                {
                    // GetDirectoryName gives null for a root path, and that case is turned into an
                    // explicit error.
                    Directory.CreateDirectory(directoryName ?? throw new InvalidOperationException("Не удалось определить директорию из пути " + blankFileName));
                }
                // The group is turned back into a dictionary so the report service receives only
                // this group's packages.
                this.ReportService.GenerateVoiceBlank(source.ToList().ToDictionary(i => i.Key, i => i.Value), blankFileName);
                stringList.Add(blankFileName);
            }
            return stringList;
        }

        /// <summary>
        /// Throws when no saved works are found, and throws OperationCanceledException when the
        /// confirmation is declined, so Export stops before anything is deleted. ExportConfirmation
        /// must be set first, which Export does.
        /// </summary>
        protected virtual ExportData Prepare(ExamInfo exam, DriveInfo drive)
        {
            var savedWorks1 = FileParser.GetSavedWorks(Path.Combine(GetRoot(drive), FileParser.SavedAnswerFolder), exam).ToList();
            if (!savedWorks1.Any())
            {
                throw new InvalidOperationException("Нет данных для экспорта. ");
            }
            var exportFolderFullPath = this.GetExportFolderFullPath(drive, exam.AuditoriumInfo.RegionCode, exam.AuditoriumInfo.StationCode, exam.ExamDateDate);
            // Broken works may be empty; only the saved answer folder must contain works.
            var savedWorks2 = FileParser.GetSavedWorks(Path.Combine(GetRoot(drive), FileParser.SavedBrokenAnswerFolder), exam).ToList();
            var exportItemList = new List<ExportItem>();
            // Earlier files from GetKbnkFiles and GetBlank that match this exam's date, region and
            // station are collected. They become ForDelete, and whether any exist is passed to the
            // confirmation.
            exportItemList.AddRange(FileParser.GetKbnkFiles(exportFolderFullPath, new DateTime?(exam.ExamDateDate), new int?(exam.AuditoriumInfo.RegionCode), new int?(exam.AuditoriumInfo.StationCode)));
            exportItemList.AddRange(FileParser.GetBlank(exportFolderFullPath, new DateTime?(exam.ExamDateDate), new int?(exam.AuditoriumInfo.RegionCode), new int?(exam.AuditoriumInfo.StationCode)));
            var confirmation = this.ExportConfirmation(exam.ExamDateDate, savedWorks1, exportItemList.Any());
            if (!confirmation.Result)
            {
                throw new OperationCanceledException("Операция отменена.");
            }

            return new ExportData
            {
                ForDelete = exportItemList,
                ForExport = savedWorks1,
                Broken = savedWorks2,
                ZipToArchive = confirmation.ZipToArchive
            };
        }


        /// <summary>
        /// Called on the background task from Export with the saved works, the broken works, the
        /// position number and the archive choice.
        /// </summary>
        protected abstract void CreatePackages(CreatePackageParams createPackageParams);

        /// <summary>
        /// When the drive holds no saved works, CheckCompleted is raised at once with an Error
        /// state, the exception and an empty result, and no disk check starts. Otherwise the check
        /// runs in ExportRecords and reports back through the forwarded events.
        /// </summary>
        public void CheckWorks(ExamInfo exam, DriveInfo drive)
        {
            if (!FileParser.GetSavedWorks(Path.Combine(GetRoot(drive), FileParser.SavedAnswerFolder), exam).ToList()
                .Any())
            {
                var checkInfo = new CheckStateEventArgs()
                {
                    CheckingDisk = drive,
                    CheckState = CheckState.Error,
                    Exception = new InvalidOperationException("Нет данных для экспорта. "),
                    Result = new List<KeyValuePair<Tuple<string, string, string>, bool>>()
                };
                CheckCompleted?.Invoke(this, checkInfo);
                return;
            }
            ExportRecords.BeginCheckDisk(drive);
        }

        /// <summary>
        /// Gives the drive's root path, such as E:\, which every folder path in this class builds
        /// on.
        /// </summary>
        protected string GetRoot(DriveInfo drive)
        {
            return drive.RootDirectory.FullName;
        }
        #region Nested classes

        /// <summary>
        /// Carries Prepare's results and the export parameters into CreatePackages.
        /// </summary>
        protected class CreatePackageParams
        {
            public CreatePackageParams(List<Station> forExport, List<Station> brokens, int positionNumber, DriveInfo drive, IntPtr handle, bool zipToArchive = false)
            {
                ForExport = forExport;
                Brokens = brokens;
                PositionNumber = positionNumber;
                Drive = drive;
                Handle = handle;
                ZipToArchive = zipToArchive;
            }

            public List<Station> ForExport { get; private set; }
            public List<Station> Brokens { get; private set; }

            public int PositionNumber { get; private set; }

            public DriveInfo Drive { get; private set; }

            public IntPtr Handle { get; private set; }

            /// <summary>
            /// Prepare sets ExportData.ZipToArchive from the user's choice in the export
            /// confirmation, and Export passes it on here.
            /// </summary>
            public bool ZipToArchive { get; set; }
        }

        #endregion
    }
    /// <summary>
    /// Result of Prepare: earlier export items to delete, saved and broken works, and the archive
    /// choice.
    /// </summary>
    public class ExportData
    {
        public List<ExportItem> ForDelete { get; set; }

        public List<Station> ForExport { get; set; }

        public List<Station> Broken { get; set; }

        public bool ZipToArchive { get; set; }
    }

    /// <summary>
    /// Inputs of one export. The confirmation delegate receives the exam date, the saved works and
    /// whether earlier export files exist, and returns the decision.
    /// </summary>
    public class ExportParams
    {
        public ExportParams(ExamInfo exam, System.IO.DriveInfo drive, IntPtr handle, Func<DateTime, List<Station>, bool, ExportConfirmationResult> exportConfirmation)
        {
            this.Exam = exam;
            this.Drive = drive;
            this.Handle = handle;
            ExportConfirmation = exportConfirmation;
        }
        public ExamInfo Exam { get; private set; }

        public DriveInfo Drive { get; private set; }

        public IntPtr Handle { get; private set; }

        public Func<DateTime, List<Station>, bool, ExportConfirmationResult> ExportConfirmation { get; private set; }
    }

    /// <summary>
    /// Result tells whether to proceed, and ZipToArchive is carried on to package creation.
    /// </summary>
    public class ExportConfirmationResult
    {
        public bool Result { get; set; }

        public bool ZipToArchive { get; set; }
    }
}
