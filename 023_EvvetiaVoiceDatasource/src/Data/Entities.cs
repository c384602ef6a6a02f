/*
 * Datasource entities the voice station stores: auditorium placement, participant progress, loaded
 * packages, passport results, key and token containers and certificate packages. All but DataError
 * and CertificateItem derive from DatasourceEnity. The logic kept here is AuditoriumInfo's
 * completeness check and display text, EvvetiaInfo's stage timestamps driven by Status, and
 * SymmetricKeyContainer's load status, which depends on which field is filled.
 */
using System;
using System.Collections.Generic;
using Evvetia.Common.Infrastructure.Entities;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using Evvetia.Common.StationLogic;
using Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities;
using Evvetia.Crypto.Interfaces;
using Evvetia.ProtocolEntities.Interfaces;

namespace Evvetia.Voice.Datasource.Data
{
    /// <summary>
    /// Аудитория и место станции
    /// </summary>
    public class AuditoriumInfo : DatasourceEnity
    {
        public int RegionCode { get; set; }
        public int StationCode { get; set; }
        public int AuditoriumCode { get; set; }
        public int PositionNumber { get; set; }
        public bool IsReserve { get; set; }
        public bool IsMaster { get; set; }
        public bool IsChange { get; set; }
        public SourceType Source { get; set; }

        /// <summary>
        /// All four codes must be positive, and zero is the unset default: region 77, station 1234,
        /// auditorium 12 with position 0 is not complete.
        /// </summary>
        public bool IsComplete => RegionCode > 0 && StationCode > 0 && AuditoriumCode > 0 && PositionNumber > 0;

        /// <summary>
        /// Looked up in the stored schedule on each call; a region missing there gives an empty
        /// string.
        /// </summary>
        public string GetRegionName() => RegionCode.GetRegionName();

        /// <summary>
        /// Region 5, station 12, auditorium 3, position 7, reserve gives "Регион 05, ППЭ 0012,
        /// аудитория 0003, место 007, резерв"; codes wider than the padding print in full.
        /// </summary>
        public override string ToString() =>
            $"Регион {RegionCode:00}, ППЭ {StationCode:0000}, аудитория {AuditoriumCode:0000}, место {PositionNumber:000}{(IsReserve ? ", резерв" : "")}";
    }

    /// <summary>
    /// Участник экзамена: номер КИМ и ход его экзамена. The time of each stage is stamped when the
    /// status first reaches it.
    /// </summary>
    public class EvvetiaInfo : DatasourceEnity
    {
        private EvvetiaInfoStatusEnum _status;

        public int ExamGlobalId { get; set; }
        public ExamInfo ExamInfo { get; set; }
        public int VariantCode { get; set; }
        public int MelodyIndex { get; set; }
        public string EvvetiaNumber { get; set; }
        public string RegistrationNumber { get; set; }
        public string DeviceName { get; set; }
        public ActionEnum Action { get; set; }
        public bool Verifide { get; set; }
        public bool IsExported { get; set; }
        public float EvvetiaVolume { get; set; }
        public float Volume { get; set; }

        public EvvetiaInfoStatusEnum Status
        {
            get => _status;
            set
            {
                _status = value;
                // Local time, read once so any stamp made by this call uses the same moment.
                var now = DateTime.Now;
                switch (value)
                {
                    // Aliases share these values, so IsTruancy, equal to EvvetiaNumberTalonGet,
                    // also stamps the registration time.
                    case EvvetiaInfoStatusEnum.EvvetiaNumberGet:
                    case EvvetiaInfoStatusEnum.EvvetiaNumberTalonGet:
                        // Stamped only while still MinValue, so returning to a stage keeps its
                        // first time.
                        if (DateTimeInputRegisterNumber == DateTime.MinValue) DateTimeInputRegisterNumber = now;
                        break;
                    // Exam equals EvvetiaNumberStarted, so either name stamps the begin time,
                    // while ExamNotFinished and its aliases TrainingPassed and IsShowing stamp
                    // nothing.
                    case EvvetiaInfoStatusEnum.Exam:
                        if (DateTimeBeginExam == DateTime.MinValue) DateTimeBeginExam = now;
                        break;
                    // TrainingFinished equals ExamComplete and stamps the completion time as well.
                    case EvvetiaInfoStatusEnum.ExamComplete:
                    case EvvetiaInfoStatusEnum.ExamInterrupted:
                        if (DateTimeCompleteExam == DateTime.MinValue) DateTimeCompleteExam = now;
                        break;
                }
            }
        }

        /// <summary>
        /// DateTime.MinValue in these three means the stage has not been reached.
        /// </summary>
        public DateTime DateTimeInputRegisterNumber { get; set; }
        public DateTime DateTimeBeginExam { get; set; }
        public DateTime DateTimeCompleteExam { get; set; }
    }

    /// <summary>
    /// Пакет с копией электронного носителя, загруженный для экзамена; удаленный хранит дату удаления
    /// </summary>
    public class ReservePackage : DatasourceEnity
    {
        public Guid ExamKey { get; set; }
        public string FullFileName { get; set; }
        public DateTime LoadDateTime { get; set; }
        /// <summary>
        /// Null marks the package as active; GetActivePackage skips any with a value.
        /// </summary>
        public DateTime? DeleteDateTime { get; set; }
        public int Region { get; set; }
        public int Subject { get; set; }
        public DateTime ExamDate { get; set; }
    }

    /// <summary>
    /// Интернет-пакет (или резервный пакет), сохраненный на станции; Date - дата загрузки
    /// </summary>
    public class FullPackage : DatasourceEnity
    {
        public string FullPackageFileName { get; set; }
        public string DataMd5Hash { get; set; }
        public string FileMd5Hash { get; set; }
        public DateTime ExamDate { get; set; }
        public int RegionCode { get; set; }
        public int SubjectCode { get; set; }
        public int PackageCount { get; set; }
    }

    /// <summary>
    /// Паспорт станции: результаты проверки и их тексты для акта
    /// </summary>
    public class PassportData : DatasourceEnity, IPassport
    {
        public string Number { get; set; }
        public int Region { get; set; }
        public string RegionName { get; set; }
        public int StationCode { get; set; }
        public string QualityDisplay { get; set; }
        public string QualityMelody { get; set; }
        public string QualitySpeak { get; set; }
        public string Noise { get; set; }
        public string Interop { get; set; }
        public string Volume { get; set; }
        public string Result { get; set; }
        public string InvenraryNumber { get; set; }
        public string BackGroundMylody { get; set; }
        public string StrQualityDisplay { get; set; }
        public string StrQualityMelody { get; set; }
        public string StrQualitySpeak { get; set; }
        public string StrNoise { get; set; }
        public string StrInterop { get; set; }
        public string StrVolume { get; set; }
        public string StrResult { get; set; }
        public string StrBackGroundMylody { get; set; }
        public string TechnicalAllow { get; set; }
        public bool IsOvz { get; set; }
        public ComputerInfo ComputerInfo { get; set; }
    }

    /// <summary>
    /// Загруженный ключ доступа к ЭМ (метаданные ключа) или пароль
    /// </summary>
    public class SymmetricKeyContainer : DatasourceEnity
    {
        public SymmetricKeyContainer()
        {
        }

        /// <summary>
        /// KeyUploadTime is stamped here in local time; the parameterless constructor leaves it at
        /// DateTime.MinValue.
        /// </summary>
        public SymmetricKeyContainer(KeyExchangeMetadata symmetricKey, byte[] keyPassword)
        {
            SymmetricKey = symmetricKey;
            KeyPassword = keyPassword;
            KeyUploadTime = DateTime.Now;
        }

        public KeyExchangeMetadata SymmetricKey { get; set; }
        public byte[] KeyPassword { get; set; }
        public DateTime KeyUploadTime { get; set; }

        /// <summary>
        /// Key metadata wins over a password, so an object with both reports KeyLoaded; an empty
        /// password array counts as NotLoaded.
        /// </summary>
        public KeyLoadStatus Status =>
            SymmetricKey != null ? KeyLoadStatus.KeyLoaded
            : KeyPassword != null && KeyPassword.Length > 0 ? KeyLoadStatus.Password
            : KeyLoadStatus.NotLoaded;
    }

    /// <summary>
    /// Выбранный контейнер токена члена ГЭК
    /// </summary>
    public class SelectedCspContainer : DatasourceEnity
    {
        public string Provider { get; set; }
        public int ProviderNumber { get; set; }
        public string Container { get; set; }
        public string UNIQUE_CONTAINER { get; set; }
        public byte[] Pfx { get; set; }
        public string RegNumber { get; set; }
        public string SerialNumber { get; set; }
        public string Thumbprint { get; set; }
    }

    public class TokenOgeInfo : DatasourceEnity
    {
    }

    /// <summary>
    /// Ошибка проверки для окна с подробностями
    /// </summary>
    public class DataError
    {
        public string Title { get; set; }
        public string Header { get; set; }
        public string RedText { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// Пакет сертификатов региона
    /// </summary>
    public class CertPackage : DatasourceEnity
    {
        /// <summary>
        /// The key GetCertPackage searches by and Load replaces on.
        /// </summary>
        public int RegionCode { get; set; }
        public string FileName { get; set; }
        public string Md5 { get; set; }
        /// <summary>
        /// Filled from the date CertificateManager.Parse reports.
        /// </summary>
        public DateTime? PackageDateTime { get; set; }
        /// <summary>
        /// Starts as an empty list so a new package has no null certificate list.
        /// </summary>
        public List<CertificateItem> Certificates { get; set; } = new List<CertificateItem>();
    }

    public class CertificateItem
    {
        public byte[] Data { get; set; }
    }
}
