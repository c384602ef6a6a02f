/*
 * Builds a journal of a voice exam's audio recordings and writes it as one serialized report file.
 * Export creates the region, station and date folder through the base class, then fills the report
 * header from the exam, auditorium, machine and configuration data. It adds one participant for
 * each person in the audio set, with that person's recordings and, when a matching entry is found,
 * timings and audio settings. The file name comes from the report itself, while CreateNameFile
 * gives this service's own naming pattern to the base class.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Reflection;
using Files.Core;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Configurations;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Entities;
using Evvetia.Common.WMI;
using Evvetia.Serializer.Serializer;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.ProtocolEntities.Enums;
using Evvetia.ProtocolEntities.Extensions;
using Evvetia.ProtocolEntities.Items;
using Evvetia.ProtocolEntities.Protocols;
using VoiceApi;
using BaseReport = Evvetia.ProtocolEntities.BaseReport;

namespace Evvetia.Voice.Client.Core.Services.ExportJournals
{
    /// <summary>
    /// Exam-journal exporter; the folder path comes from the base class, and the report is
    /// assembled here.
    /// </summary>
    public class ExportJournalService : ExportJournalsBaseService, IExportJournalService, IAutoRegystry<IExportJournalService>
    {
        private readonly ILogger _logger;
        private readonly IBSerializer _serializer;
        private readonly IVoiceDatasourceService _datasourceService;
        private readonly IBackGroundMelodyConfiguration _backGroundMelodyConfiguration;
        private readonly IWmiService _wmiService;

        public ExportJournalService(ILogger logger, IBSerializer serializer, IVersionConfiguration versionConfiguration,
            IVoiceDatasourceService datasourceService, IBackGroundMelodyConfiguration backGroundMelodyConfiguration,
            IWmiService wmiService)
            : base(versionConfiguration)
        {
            _logger = logger;
            _serializer = serializer;
            _datasourceService = datasourceService;
            _backGroundMelodyConfiguration = backGroundMelodyConfiguration;
            _wmiService = wmiService;
        }

        public async System.Threading.Tasks.Task Export(IExam audio, ExamInfo examInfo, IEnumerable<EvvetiaInfo> evvetiaInfos, string folder)
        {
            // The folder is created, if missing, before any report data is gathered.
            var fullFilePath = CreateFolderPath(folder, examInfo);
            var reservePackages = _datasourceService.GetAll<ReservePackage>(p => p.ExamKey == examInfo.Key);

            // The out value and the hash returned with it are both stored in the report, so they
            // travel together.
            var computerUniqueHash = WmiUtility.GetNewUniqueHash(out var computerUniqueValue);

            // If the online branch runs with no reserve package on the exam, this stays null and
            // the report carries no reserve list.
            List<ReservePack> reservePacks = null;
            if (!Events.IsInternet())
            {
                // In the offline branch, every stored package for this exam key is listed by file
                // name and load time.
                reservePacks = reservePackages.Select(p => new ReservePack()
                {
                    LoadDate = p.LoadDateTime,
                    Name = Path.GetFileName(p.FullFileName),
                }).ToList();
            }
            else if (Events.IsInternet() && examInfo.ReservePackage != null)
            {
                reservePacks = new List<ReservePack>()
                {
                    new ReservePack()
                    {
                        // In the online branch, only the exam's current reserve package is listed;
                        // a missing load date becomes the SQL Server minimum datetime value.
                        Name = Path.GetFileName(examInfo.ReservePackage.FullPackageFileName),
                        LoadDate = examInfo.ReservePackageLoadDate ?? SqlDateTime.MinValue.Value,
                    }
                };
            }

            var report = new ProtocolVoiceReport
            {
                ComputerInfo = await _wmiService.GetComputerInfo(),
                StationVersion = VersionConfiguration.IsOvz ? StationVersion.ОВЗ : StationVersion.Основа,
                DateTimeExportRecords = examInfo.DateTimeExportRecords,
                AudioDevice = examInfo.AudioDeviceRecorder,
                AuditoryCode = examInfo.AuditoriumInfo.AuditoriumCode,
                RegionCode = examInfo.AuditoriumInfo.RegionCode,
                SubjectCode = examInfo.SubjectCode.SubjectCode,
                SubjectName = examInfo.SubjectCode.SubjectName,
                WaveCode = examInfo.WaveCode,
                StationCode = examInfo.AuditoriumInfo.StationCode,
                ExamDate = examInfo.ExamDateDate,
                SoftVersion = VersionHelper.ApplicationVersionFull(Assembly.GetEntryAssembly()),
                Place = $"{examInfo.AuditoriumInfo.PositionNumber:000}",
                KeyUploadDate = Events.GetKeyUploadTime,
                ComputerUniqueValue = computerUniqueValue,
                ComputerUniqueHash = computerUniqueHash,
                ReservePacks = reservePacks,
                IsReserve = examInfo.AuditoriumInfo.IsReserve,
                PositionNumber = examInfo.AuditoriumInfo.PositionNumber,
                ExamType = ConfigurationService.ConfigurationItem.ExamType,
                Reason = examInfo.Reason
            };

            foreach (var person in audio)
            {
                var participant = new Participant
                {
                    EvvetiaNumber = person.Evvetia,
                    RecordCount = person.Count,
                };

                if (evvetiaInfos != null)
                {
                    // Only the first entry with the same number is used; a person with no entry
                    // keeps just the number and the record count.
                    var ki = evvetiaInfos.FirstOrDefault(x => x.EvvetiaNumber == person.Evvetia);
                    if (ki != null)
                    {
                        participant.DateTimeInputRegisterNumber = ki.DateTimeInputRegisterNumber;
                        // A begin time of DateTime.MinValue counts as unset and falls back to the
                        // registration time.
                        participant.DateTimeBeginExam = ki.DateTimeBeginExam == DateTime.MinValue ? ki.DateTimeInputRegisterNumber : ki.DateTimeBeginExam;
                        // An unset completion time is filled with the current time of this export.
                        participant.DateTimeCompleteExam = ki.DateTimeCompleteExam == DateTime.MinValue ? DateTime.Now : ki.DateTimeCompleteExam;
                        participant.DeviceAudio = ki.DeviceName;
                        participant.IsSaveDrive = ki.IsExported;
                        participant.Melody = ki.MelodyIndex;
                        participant.VolumeEvvetia = ki.EvvetiaVolume;
                        participant.VolumeMelody = ki.Volume;
                    }
                }

                foreach (var record in person)
                {
                    // Every record carries the person's number, and its duration is stored as the
                    // TimeSpan's text.
                    var r = new Record
                    {
                        Number = person.Evvetia,
                        StartRecord = record.Value.StartTime,
                        Duration = record.Value.Duration.ToString(),
                        IsFail = record.Value.HasErrors
                    };
                    participant.Records.Add(r);
                }

                report.Participants.Add(participant);
            }

            try
            {
                // The name comes from the report, not from CreateNameFile; the serialized report
                // is written into the folder made above.
                global::Files.Core.FileManager.SaveFile(Path.Combine(fullFilePath, report.GetReportName()), _serializer.Serialize(report), true, false, true);
            }
            catch (Exception e)
            {
                // Save errors are logged and not rethrown, so the caller sees a normal completion
                // even if no file was written.
                _logger.Error(e, true);
            }
        }

        public override string CreateNameFile(ExamInfo ai)
        {
            // Region is padded to 2 digits, station and auditorium to 4, position to 3, and the
            // exam date is written as yyyyMMdd; a reserve auditorium adds the "_Резерв" suffix
            // before ".dat".
            return $"END_VOICE_{ai.AuditoriumInfo.RegionCode:00}_{ai.AuditoriumInfo.StationCode:0000}_{ai.ExamDateDate.Date:yyyyMMdd}_{ai.SubjectCode.SubjectCode}_{ai.SubjectCode.SubjectName}_{ai.AuditoriumInfo.AuditoriumCode:0000}_{ai.AuditoriumInfo.PositionNumber:000}_{ai.AuditoriumInfo.PositionNumber:000}{(ai.AuditoriumInfo.IsReserve ? "_Резерв" : "")}.dat";
        }
    }
}
