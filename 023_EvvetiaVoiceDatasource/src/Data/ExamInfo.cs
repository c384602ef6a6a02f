/*
 * Holds the station's current exam choice and preparation state as one datasource entity. The
 * choice is WaveCode, ExamGlobalId and the Subject record; the exam date, the wave name and
 * whether a participant has started are not stored. They are read on each access from the
 * IVoiceDatasourceService resolved through AutofacBuilder. IsComplete and IsValid check the choice
 * and the auditorium, and the folder-name methods build record paths from them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using Evvetia.Crypto.Infrastructure;

namespace Evvetia.Voice.Datasource.Data
{
    /// <summary>
    /// Экзамен на станции: выбранный экзамен расписания, аудитория и ход подготовки
    /// </summary>
    public class ExamInfo : DatasourceEnity
    {
        public ExamInfo()
        {
        }

        /// <summary>
        /// Other state keeps its defaults; AuditoriumInfo stays null, so IsValid is false until it
        /// is set.
        /// </summary>
        public ExamInfo(int waveCode, Subject subject, int examGlobalId)
        {
            WaveCode = waveCode;
            SubjectCode = subject;
            ExamGlobalId = examGlobalId;
        }

        public int WaveCode { get; set; }

        /// <summary>
        /// Глобальный код экзамена расписания; -1 - не выбран
        /// </summary>
        public int ExamGlobalId { get; set; } = -1;

        public Subject SubjectCode { get; set; }

        public AuditoriumInfo AuditoriumInfo { get; set; }

        public int MelodyIndex { get; set; }
        public bool MuteMelody { get; set; }
        public string ActivationCode { get; set; }
        public bool ActivatiCodeState { get; set; }
        public string AppVersion { get; set; }
        public string AudioDeviceDriver { get; set; }
        public string AudioDeviceRecorder { get; set; }
        public bool AudioDeviceSetup { get; set; }
        public string EvvetiaPackageFileName { get; set; }
        public string EvvetiaSourcePath { get; set; }
        public bool EvvetiaSourceIsAppData { get; set; }
        public string FileKeyName { get; set; }
        public bool HasTestRecord { get; set; }
        public bool IsOrganizatorStarted { get; set; }
        public bool IsPassport { get; set; }
        public bool NoWavs { get; set; }
        public bool TestEvvetiaShow { get; set; }
        public bool TestEvvetiaShowAllPages { get; set; }
        public bool? SystemDateSuccess { get; set; }
        public WizardPresenterStepEnum? CurrentWizardStep { get; set; }
        public DateTime DateTimeExportRecords { get; set; }
        public FullPackage FullPackage { get; set; }
        public FullPackage ReservePackage { get; set; }
        public DateTime? ReservePackageLoadDate { get; set; }
        public AnswerState StatePassport { get; set; }
        public List<string> LoadedEvvetia { get; set; }
        public PasswordData PasswordData { get; set; }
        public EndExamReason Reason { get; set; }
        public SelectedCspContainer SelectedCspContainer { get; set; }
        public SymmetricKeyContainer SymmetricKey { get; set; }

        /// <summary>
        /// Дата экзамена по расписанию
        /// </summary>
        public DateTime ExamDateDate =>
            AutofacBuilder.Get<IVoiceDatasourceService>().Get<Exam>(x => x.ExamGlobalId == ExamGlobalId)?.ExamDate ?? DateTime.MinValue;

        /// <summary>
        /// Subject 2 named "Физика" gives "02 - Физика"; with no subject both parts format empty,
        /// leaving " - ".
        /// </summary>
        public string SubjectCodeName => $"{SubjectCode?.SubjectCode:00} - {SubjectCode?.SubjectName}";

        /// <summary>
        /// Экзамен, этап и предмет выбраны
        /// </summary>
        public bool IsComplete => ExamGlobalId > 0 && WaveCode > 0 && SubjectCode != null && SubjectCode.SubjectCode > 0;

        /// <summary>
        /// Для экзамена уже начат хотя бы один участник
        /// </summary>
        public bool ExistStartEvvetiaInfo =>
            AutofacBuilder.Get<IVoiceDatasourceService>().Get<EvvetiaInfo>(x => x.ExamGlobalId == ExamGlobalId) != null;

        /// <summary>
        /// GetPartExamFolderName dereferences AuditoriumInfo and SubjectCode without checks, so it
        /// needs this to hold first.
        /// </summary>
        public bool IsValid() => IsComplete && AuditoriumInfo != null;

        /// <summary>
        /// The dots are literal in a custom format, so the separator does not follow the culture.
        /// </summary>
        public string CurrentDateExam() => ExamDateDate.ToString("dd.MM.yyyy");

        public string GetExamDate() => CurrentDateExam();

        /// <summary>
        /// Папка тестовой записи: дата-предмет-этап
        /// </summary>
        public string GetNameTestExam() => $"{CurrentDateExam()}-{SubjectCode?.SubjectCode}-{WaveCode}";

        public string GetWave() =>
            AutofacBuilder.Get<IVoiceDatasourceService>().Get<Wave>(x => x.WaveCode == WaveCode)?.WaveName ?? WaveCode.ToString();

        public string GetEvvetiaPackageName() => Path.GetFileName(EvvetiaPackageFileName);

        /// <summary>
        /// регион-предмет-дата-ППЭ-аудитория-место, место - номер компьютера и О (основной) или Р (резервный)
        /// </summary>
        public string GetPartExamFolderName() =>
            $"{AuditoriumInfo.RegionCode:00}-{SubjectCode.SubjectCode:00}-{ExamDateDate:yyyyMMdd}-{AuditoriumInfo.StationCode:0000}-{AuditoriumInfo.AuditoriumCode:0000}-{AuditoriumInfo.PositionNumber}-{(AuditoriumInfo.IsReserve ? "Р" : "О")}";

        /// <summary>
        /// The folder name is placed under recordPath; nothing is created on disk.
        /// </summary>
        public string GetExamFolderName(string recordPath) => Path.Combine(recordPath, GetPartExamFolderName());
    }
}
