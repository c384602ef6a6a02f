/*
 * Keeps the exam being worked on, the linked EVVETIA info and the chosen key container in static
 * fields shared by every caller. Changes are persisted through the voice datasource resolved from
 * the application container. SaveAuditoriumInfo is the member that sets the current exam, so
 * members that dereference _currentExam without a null check need it called first. Reserve
 * packages are soft-deleted: the file is removed and the record gets a DeleteDateTime. The master
 * AuditoriumInfo, the single token and the CD drive journal entries are stored as records of their
 * own beside the exams.
 */
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using Evvetia.Common.StationLogic;
using Evvetia.Crypto.Infrastructure;
using Evvetia.Voice.Client.Core.Core.Common.AppEnvironments;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Loggers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace Evvetia.Voice.Client.Core.Core.Loggers
{
    /// <summary>
    /// Static holder for the current exam, its EVVETIA info and selected key container; most members
    /// read or write _currentExam and save it straight to the datasource.
    /// </summary>
    public class Events
    {
        /// <summary>
        /// The datasource is resolved from the container on every access rather than cached in a
        /// field.
        /// </summary>
        private static IVoiceDatasourceService Database => VoiceApplicationContainer.Instance.Datasource;

        /// <summary>
        /// Set only by SaveAuditoriumInfo; read by most members below.
        /// </summary>
        private static ExamInfo _currentExam;
        private static EvvetiaInfo _currentEvvetia;
        /// <summary>
        /// In-memory key container choice that is written to the exam only by SaveCspContainer.
        /// </summary>
        private static SelectedCspContainer _containerSelected;

        /// <summary>
        /// The active package is the first one for the exam that has no DeleteDateTime; the result
        /// is null when there is none.
        /// </summary>
        public static ReservePackage GetActivePackage(Guid examKey) =>
            Database.GetAll<ReservePackage>(p => p.ExamKey == examKey && !p.DeleteDateTime.HasValue)
                .FirstOrDefault();

        public static void SavePackage(ReservePackage package) => Database.Save(package);

        /// <summary>
        /// Deletes the file first, then stamps DeleteDateTime so that GetActivePackage no longer
        /// returns the record, while GetReservePackages still does.
        /// </summary>
        public static void RemovePackage(ReservePackage package)
        {
            RemovePackage(package.FullFileName);
            package.DeleteDateTime = DateTime.Now;
            Database.Save(package);
        }

        public static void RemovePackage(ExamInfo examInfo)
        {
            var package = GetActivePackage(examInfo.Key);

            if (package != null)
            {
                RemovePackage(package);
            }
        }

        /// <summary>
        /// A missing file is a no-op, and any exception from the delete is caught and dropped, so
        /// callers get no failure signal.
        /// </summary>
        public static void RemovePackage(string packPath)
        {
            try
            {
                if (File.Exists(packPath))
                {
                    File.Delete(packPath);
                }
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Unlike GetActivePackage, this also returns packages already marked deleted.
        /// </summary>
        public static IEnumerable<ReservePackage> GetReservePackages(Guid examKey) =>
            Database.GetAll<ReservePackage>(p => p.ExamKey == examKey);

        public static ExamInfo GetAuditoriumInfo()
        {
            return _currentExam;
        }

        /// <summary>
        /// Needs a current exam. It also raises the environment's RecordChange flag before saving.
        /// </summary>
        public static void TestRecordComplete(bool complete)
        {
            AutofacBuilder.Get<IAppEnvironment>().RecordChange = true;
            _currentExam.HasTestRecord = complete;
            Database.Save(_currentExam);
        }

        public static void TestEvvetiaShowAllPages(bool complete)
        {
            _currentExam.TestEvvetiaShowAllPages = complete;
            Database.Save(_currentExam);
        }

        public static void TestEvvetiaShowComplete(bool complete)
        {
            _currentExam.TestEvvetiaShow = complete;
            Database.Save(_currentExam);
        }

        /// <summary>
        /// Returns catalogue exams whose ExamGlobalId has no stored ExamInfo yet.
        /// </summary>
        public static IEnumerable<Exam> GetAvalibleExam()
        {
            var existexam = Database.GetAll<ExamInfo>().Select(x => x.ExamGlobalId);
            return Database.GetAll<Exam>().Where(x => !existexam.Contains(x.ExamGlobalId));
        }

        public static void SaveAuditoriumInfo(ExamInfo info)
        {
            // The exam becomes current before the checks below, so an info with ExamGlobalId -1 or
            // failing IsValid is still current but is not persisted.
            _currentExam = info;

            if (info.ExamGlobalId == -1) return;
            if (info.IsValid() == false) return;

            AutofacBuilder.Get<IVoiceDatasourceService>().SaveJournalActiveExam(info);

            Database.Save(info);

            if (info.AuditoriumInfo != null)
            {
                // A master record is created only once, when none exists and the codes are usable
                // (region 0 or more, station and position above 0); later calls leave it
                // unchanged.
                if (GetMaster() == null && info.AuditoriumInfo.RegionCode >= 0 && info.AuditoriumInfo.StationCode > 0 && info.AuditoriumInfo.PositionNumber > 0)
                    SaveMaster(info.AuditoriumInfo.RegionCode, info.AuditoriumInfo.StationCode, info.AuditoriumInfo.PositionNumber);
                // The auditorium is saved as a record of its own after the exam.
                Database.Save(info.AuditoriumInfo);
            }
        }

        /// <summary>
        /// Clears the stored selection on every exam; the cached _containerSelected is not touched.
        /// </summary>
        public static void ClearCspChecked()
        {
            foreach (ExamInfo item in Database.GetAll<ExamInfo>())
            {
                item.SelectedCspContainer = null;
                Database.Save(item);
            }
        }

        public static void SaveCurrentWizardStep(WizardPresenterStepEnum? typeName)
        {
            if (_currentExam != null)
            {
                _currentExam.CurrentWizardStep = typeName;
                // The step is still set in memory when the exam is invalid; only the save is
                // skipped.
                if (_currentExam.IsValid() == false) return;
                Database.Save(_currentExam);
            }
        }

        public static IEnumerable<ExamInfo> GetAllExamsInfo()
        {
            return Database.GetAll<ExamInfo>();
        }

        public static ExamInfo GetLastAuditoriumInfo()
        {
            // Picks the exam whose AuditoriumInfo has the latest Date; exams without an auditorium
            // are ignored, and the result is null if none qualify.
            return Database.GetAll<ExamInfo>(x => x.AuditoriumInfo != null)
                .Select(x => new {A = x.AuditoriumInfo, E = x})
                    .OrderByDescending(c => c.A.Date).Select(x => x.E).FirstOrDefault();
        }

        public static SymmetricKeyContainer GetSymmetricKeyContainer()
        {
            return _currentExam?.SymmetricKey;
        }

        public static string GetSymmetricKeyFileName()
        {
            // Gives null with no current exam, and an empty string when FileKeyName is null, since
            // Path.GetFileName of "" is "".
            return _currentExam != null ? Path.GetFileName(_currentExam.FileKeyName ?? "") : null;
        }

        public static void SaveSymmetricKeyContainer(SymmetricKeyContainer key, string fileName = null)
        {
            if (_currentExam != null)
            {
                _currentExam.SymmetricKey = key;
                // Only the file name part of the path is stored, without the directory.
                _currentExam.FileKeyName = Path.GetFileName(fileName);
            }
            
            Database.Save(_currentExam);

            // The journal action depends only on whether a file name was passed: with none it logs
            // LoadKeyExamSuccess, otherwise LoadKeyPassExamSuccess.
            if (fileName == null)
            {
                AutofacBuilder.Get<IVoiceDatasourceService>().SaveJournal(
                   LoggerLournalExtensions.Set(ActionEnum.LoadKeyExamSuccess, $"Успешно загружен ключ для эксамена {_currentExam}\n Имя файла ключа {fileName} "));
            }
            else
            {
                AutofacBuilder.Get<IVoiceDatasourceService>().SaveJournal(
                    LoggerLournalExtensions.Set(ActionEnum.LoadKeyPassExamSuccess, $"Успешно загружен пароль ключа для эксамена {_currentExam}"));
            }
        }

        public static bool ExistsEvvetiaInfoByExamInfo(ExamInfo info)
        {
            return Database.Get<EvvetiaInfo>(x => x.ExamGlobalId == info.ExamGlobalId) != null;
        }

        public static bool IsTORNETORExam()
        {
            // With no current exam the lifted comparison gives false; WaveCode 901 gives true and
            // 900 gives false.
            return _currentExam?.WaveCode > 900;
        }

        public static bool IsUsb()
        {
            // False when there is no current exam or it has no AuditoriumInfo; IsCd and IsInternet
            // follow the same rule.
            return _currentExam?.AuditoriumInfo?.Source == SourceType.UsbOrVipNet;
        }

        public static bool IsCd()
        {
            return _currentExam?.AuditoriumInfo?.Source == SourceType.Cd;
        }

        public static bool IsInternet()
        {
            return _currentExam?.AuditoriumInfo?.Source == SourceType.Secret;
        }

        public static void SavePasswordEvvetia(PasswordData passwordData)
        {
            // Needs a current exam, as GetPasswordEvvetia does.
            _currentExam.PasswordData = passwordData;
            Database.Save(_currentExam);
        }

        public static PasswordData GetPasswordEvvetia()
        {
            return _currentExam.PasswordData;
        }

        /// <summary>
        /// Links the EVVETIA to whatever exam is current at that moment, which may be null.
        /// </summary>
        public static void SaveEvvetiaInfo(EvvetiaInfo info)
        {
            _currentEvvetia = info;
            _currentEvvetia.ExamInfo = _currentExam;
            Database.Save(_currentEvvetia);
        }

        public static IEnumerable<EvvetiaInfo> GetEvvetiaInfo(Predicate<EvvetiaInfo> match)
        {
            return Database.GetAll<EvvetiaInfo>(match);
        }

        public static EvvetiaInfo GetEvvetiaInfoItem(Predicate<EvvetiaInfo> match)
        {
            return Database.Get(match);
        }

        public static void Flush()
        {
            Database.Flush();
        }

        public static EvvetiaInfo GetCurrentEvvetiaInfo()
        {
            return _currentEvvetia;
        }

        public static void ClearEvvetiaInfo()
        {
            if(_currentExam == null) return;

            // Deletes every EVVETIA record sharing the current exam's global id; _currentEvvetia
            // is left as it was.
            foreach (var item in Database.GetAll<EvvetiaInfo>(evvetia => evvetia.ExamGlobalId == _currentExam.ExamGlobalId))
            {
                Database.Delete(item);
            }
        }

        #region токены

        public static void SaveToken(TokenOgeInfo token)
        {
            // Deleting all tokens before saving keeps at most one stored, which GetToken then
            // returns.
            foreach (var item in Database.GetAll<TokenOgeInfo>())
            {
                Database.Delete(item);
            }
            Database.Save(token);
        }

        public static TokenOgeInfo GetToken()
        {
            return Database.GetAll<TokenOgeInfo>().FirstOrDefault();
        }

        #endregion

        public static void BackupDatabase(string path, Action<string> onComplete)
            => Database.Backup(path, onComplete);

        /// <summary>
        /// Была ли запущена процедура Верификации
        /// </summary>
        public static bool IsOrganizatorStarted
        {
            get
            {
                // Reads false when there is no current exam; the setter is then ignored.
                var exam = GetAuditoriumInfo();
                if (exam == null) return false;
                return exam.IsOrganizatorStarted;
            }
            set
            {
                var exam = GetAuditoriumInfo();
                if (exam != null)
                {
                    exam.IsOrganizatorStarted = value;
                    Database.Save(exam);
                }
            }
        }

        /// <summary>
        /// Gives DateTime.MinValue when there is no current exam or no key loaded.
        /// </summary>
        public static DateTime GetKeyUploadTime => _currentExam != null && _currentExam.SymmetricKey != null
            ? _currentExam.SymmetricKey.KeyUploadTime : DateTime.MinValue;

        public static SelectedCspContainer CspContainerSelected
        {
            get
            {
                // A selection already stored on the exam overrides the cached value on every read.
                if (_currentExam?.SelectedCspContainer != null)
                    _containerSelected = _currentExam.SelectedCspContainer;
                // Returns null with no current exam, even if a value is cached.
                return _currentExam != null ? _containerSelected : null;
            }
            set
            {
                if (_currentExam != null)
                {
                    // Held only in memory; call SaveCspContainer to persist it.
                    _containerSelected = value;
                }
            }
        }

        public static void SaveCspContainer()
        {
            if (_currentExam != null)
            {
                _currentExam.SelectedCspContainer = _containerSelected;
                Database.Save(_currentExam);
                // The container is saved as a record of its own as well as through the exam.
                Database.Save(_currentExam.SelectedCspContainer);
            }
        }

        public static string[] SelectedCdRom
        {
            // Reading goes through the current exam's EvvetiaSourcePath, while writing replaces
            // the CdRom journal entries.
            get => GetCdRom();
            set
            {
                // Removal of older CdRom entries is started through EnvironmentService.AsyncRun,
                // and the new entry is saved without waiting for it.
                EnvironmentService.AsyncRun(() => Database.Remove<LoggerLournal>(x => x.Action == ActionEnum.CdRom));
                SaveCdRom(value);
            }
        }

        private static void SaveCdRom(string[] selectedCdLetter)
        {
            // Drive letters are joined with ';', so {"D:", "E:"} is stored as "D:;E:".
            Database.Save(new LoggerLournal(ActionEnum.CdRom, string.Join(";", selectedCdLetter)));
        }

        /// <summary>
        /// The drives are read from EvvetiaSourcePath split on ';'. With no current exam the result is
        /// one empty string; with a null path it is an empty array.
        /// </summary>
        private static string[] GetCdRom()
        {
            var source = GetAuditoriumInfo() == null ? string.Empty : GetAuditoriumInfo().EvvetiaSourcePath;
            if (source == null) return new string[0];

            return source.Split(';').ToArray();
        }

        public static AuditoriumInfo GetMaster()
        {
            // The master is the AuditoriumInfo flagged IsMaster.
            return Database.Get<AuditoriumInfo>(x => x.IsMaster);
        }

        /// <summary>
        /// Updates the existing master or creates a new one, then overwrites its three codes and
        /// saves.
        /// </summary>
        public static void SaveMaster(int regionCode, int stationCode, int positionNumber)
        {
            var exam = GetMaster();
            if (exam == null)
            {
                exam = new AuditoriumInfo { IsMaster = true };
            }
            exam.RegionCode = regionCode;
            exam.StationCode = stationCode;
            exam.PositionNumber = positionNumber;
            Database.Save(exam);
        }
    }
}
