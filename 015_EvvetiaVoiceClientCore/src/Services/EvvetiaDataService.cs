/*
 * Decrypts and checks KIM files on the station. EvvetiaDataService first imports onto the loaded
 * token the configured session keys that list the token certificate's serial number among their
 * receivers. It then reads each KIM's encrypted wrapper, tries those keys in order until one
 * decrypts the body, and adds the parsed KIM to Container; problems are reported through Message
 * and the run goes on. EvvetiaValidatorService checks KIM headers against the station's current
 * exam, region and subject, and reports only the first mismatch of each file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evvetia.Creator;
using Evvetia.Creator.ReadWriteCryptoEvvetia;
using Evvetia.Crypto.Infrastructure.Extensions;
using Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Interfaces.Entities;
using Evvetia.Common.Infrastructure;
using Evvetia.Entities.Entity;
using Evvetia.ValidationMessage;
using Evvetia.ValidationMessage.Enums;
using Evvetia.Voice.Client.Core.Dto;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Services
{
    /// <summary>
    /// Расшифровка КИМ: ключ сессии из загруженного ключа доступа импортируется на токен члена
    /// ГЭК, тело КИМ расшифровывается, и прочитанные КИМ собираются в контейнер
    /// </summary>
    public class EvvetiaDataService : IEvvetiaDataService
    {
        private readonly ICryptoService _cryptoService;
        private readonly ICryptoEvvetiaCreator _cryptoEvvetiaCreator;
        private readonly IEvvetiaCreator _evvetiaCreator;
        private readonly ILogger _logger;

        public EvvetiaDataService(ICryptoService cryptoService, ICryptoEvvetiaCreator cryptoEvvetiaCreator,
            IEvvetiaCreator evvetiaCreator, ILogger logger)
        {
            _cryptoService = cryptoService;
            _cryptoEvvetiaCreator = cryptoEvvetiaCreator;
            _evvetiaCreator = evvetiaCreator;
            _logger = logger;
        }

        public event Action<string, CheckRuleResult, DataError> Message;

        public EvvetiaDataContainer Container { get; } = new EvvetiaDataContainer();

        /// <summary>
        /// Each file behind an item's header is read lazily, on the thread pool, as
        /// DecryptPackage's loop reaches it. It is paired with the item's FileName for messages.
        /// </summary>
        public Task<bool> DecryptFiles(IEnumerable<IEvvetiaValidationItem> evvetiaOnDisk, IntPtr owner) =>
            Task.Run(() => DecryptPackage(evvetiaOnDisk.Select(x => Tuple.Create(x.FileName, System.IO.File.ReadAllBytes(x.Header.FileName))), owner));

        public bool DecryptPackage(IEnumerable<Tuple<string, byte[]>> kims, IntPtr owner)
        {
            // Emptied first, so Container only ever holds the KIMs of the latest call, even when
            // that call returns false.
            Container.Clear();
            var keyIds = ImportKeys();
            // No usable key: ImportKeys has already raised its message, so nothing is decrypted.
            if (keyIds.Count == 0)
                return false;
            foreach (var kim in kims)
            {
                try
                {
                    // A KIM whose wrapper cannot be read, whose body no key decrypts, or whose
                    // content cannot be parsed ends in the catch below and is skipped.
                    var crypto = _cryptoEvvetiaCreator.ReadCryptoEvvetia(kim.Item2);
                    Container.Add(_evvetiaCreator.ReadEvvetia(Decrypt(crypto.EncryptedEvvetia, keyIds)));
                }
                catch (Exception ex)
                {
                    // Each failure is logged and shown through ErrorUI, then reported again with
                    // the file's name; the remaining KIMs are still processed.
                    _logger.Error(ex, true);
                    Message?.Invoke($"{EvvetiaValidatorMessage.GetByCode(ValidatorMessageTypes.FileNotRead)}: {System.IO.Path.GetFileName(kim.Item1)}", CheckRuleResult.Bad, null);
                }
            }
            // True when at least one KIM was read, even if others in the package failed.
            return !Container.IsEmpty;
        }

        /// <summary>
        /// With the first of the imported session keys whose decryption passes the hash check
        /// </summary>
        private byte[] Decrypt(byte[] data, List<int> keyIds)
        {
            // Tries keyIds[0], keyIds[1] and so on. The filter swallows a failure only while a
            // later key remains, so the last key's exception reaches the caller. With keys [5, 7],
            // a failure with 5 moves on to 7, and if 7 fails too, its exception propagates. keyIds
            // must not be empty, which DecryptPackage ensures.
            for (var i = 0; ; i++)
            {
                try
                {
                    return _cryptoService.DecryptWithSalt(data, true, keyIds[i]);
                }
                catch (Exception) when (i < keyIds.Count - 1)
                {
                }
            }
        }

        /// <summary>
        /// The session keys of the station's subject that were exported to the loaded token,
        /// imported; their identifiers
        /// </summary>
        private List<int> ImportKeys()
        {
            var certificate = _cryptoService.IsContainerLoaded ? _cryptoService.GetCertificate() : null;
            // Only keys with a receiver whose serial number equals the token certificate's are
            // kept; a missing key configuration counts as none.
            var keys = certificate == null ? new List<ExportedKey>() : (AppConfigContainer.GetKey() ?? new KeyExchange[0])
                .Where(k => k.Receivers.Any(r => r.SerialNumber == certificate.SerialNumber))
                .Select(k => k.ToCspKey(certificate))
                .ToList();
            if (keys.Count == 0)
            {
                Message?.Invoke(EvvetiaValidatorMessage.GetByCode(ValidatorMessageTypes.ErrorLoadKeyFile), CheckRuleResult.Bad, null);
                return new List<int>();
            }
            keys.ForEach(_cryptoService.ImportSessionKey);
            // Returned in configuration order, which is the order in which Decrypt tries them.
            return keys.Select(k => k.SystemIdentity).ToList();
        }
    }

    /// <summary>
    /// Проверка КИМ: дата экзамена, регион и предмет станции
    /// </summary>
    public class EvvetiaValidatorService : IEvvetiaValidatorService
    {
        private readonly ICryptoEvvetiaCreator _cryptoEvvetiaCreator;

        public EvvetiaValidatorService(ICryptoEvvetiaCreator cryptoEvvetiaCreator)
        {
            _cryptoEvvetiaCreator = cryptoEvvetiaCreator;
        }

        public event Action<string, CheckRuleResult, bool, DataError> Message;

        public bool Validate(IEnumerable<IEvvetiaValidationItem> kims, bool emptyCd)
        {
            var items = kims.ToList();
            if (items.Count == 0)
            {
                // An empty list reports ErrorRawMedia when the disc is empty and
                // NotExistValidFiles otherwise.
                Message?.Invoke(EvvetiaValidatorMessage.GetByCode(emptyCd ? ValidatorMessageTypes.ErrorRawMedia : ValidatorMessageTypes.NotExistValidFiles), CheckRuleResult.Bad, true, null);
                return false;
            }
            // All stops at the first failing header, so only that file's message is raised.
            return items.All(x => ValidateOG(x.Header));
        }

        /// <summary>
        /// Against the station's current exam, its region and subject, and the loaded key
        /// </summary>
        public bool ValidateOG(EvvetiaHeader header)
        {
            var exam = Core.Loggers.Events.GetAuditoriumInfo();
            return ValidateEvvetia(header, exam.ExamDateDate, null, exam.AuditoriumInfo.RegionCode, exam.SubjectCode.SubjectCode,
                AppConfigContainer.GetKeyFileName(), Message);
        }

        /// <summary>
        /// A KIM of another date (or of the alternative date), region or subject is refused
        /// </summary>
        public bool ValidateEvvetia(EvvetiaHeader header, DateTime keyDate, DateTime? alternativeExamDate, int regionCode, int subjCode,
            string keyFileName, Action<string, CheckRuleResult, bool, DataError> message)
        {
            ValidatorMessageTypes? error = null;
            // The checks run in order and the first failure wins: date, then region, then subject.
            // A null alternative date never matches, so only keyDate counts, and a header region
            // of 0 passes any region. A header with both a wrong date and a wrong subject reports
            // only ActualDate.
            if (header.ExamDate.Date != keyDate.Date && header.ExamDate.Date != alternativeExamDate?.Date)
                error = ValidatorMessageTypes.ActualDate;
            else if (header.Region != 0 && header.Region != regionCode)
                error = ValidatorMessageTypes.WrongKeyRegion;
            else if (header.SubjectCode != subjCode)
                error = ValidatorMessageTypes.NotExistValidFiles;
            if (error == null)
                return true;
            message?.Invoke($"{EvvetiaValidatorMessage.GetByCode(error.Value)} ({header.FileName}, {keyFileName})", CheckRuleResult.Bad, true, null);
            return false;
        }

        public bool ValidateEvvetiaPackage(IEnumerable<Tuple<string, byte[]>> evvetiaPackage, out List<Tuple<string, byte[]>> correctedKims)
        {
            correctedKims = new List<Tuple<string, byte[]>>();
            foreach (var kim in evvetiaPackage)
            {
                try
                {
                    // Only the header is read, without decrypting. Passing KIMs keep their input
                    // order in correctedKims, failing ones are dropped after ValidateOG's message,
                    // and unreadable ones get FileNotRead.
                    if (ValidateOG(_cryptoEvvetiaCreator.ReadCryptoEvvetiaHeader(kim.Item2).EvvetiaHeader))
                        correctedKims.Add(kim);
                }
                catch (Exception)
                {
                    Message?.Invoke($"{EvvetiaValidatorMessage.GetByCode(ValidatorMessageTypes.FileNotRead)}: {System.IO.Path.GetFileName(kim.Item1)}", CheckRuleResult.Bad, true, null);
                }
            }
            return correctedKims.Count > 0;
        }
    }
}
