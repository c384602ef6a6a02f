/*
 * Writes and checks the hash protocol of one exported exam folder. The constructor derives the
 * protocol file name from the current auditorium info and version configuration, and starts an
 * empty XML document at that path inside the folder. Execute followed by Save records the hashes
 * produced by a verification. Compare instead reloads the stored protocol and rehashes the folder
 * with MD5. It then marks stored entries with IsOk, IsDelete or Success attributes and returns a
 * ProtokolState; along the way it replaces _source with the document it read.
 */
using Autofac;

using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Datasource.Data;

using System.Collections.Generic;
using System.Linq;

using Evvetia.Voice.Client.Core.Core.Verification;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Common;
using Evvetia.Common.Services;
using System.IO;

namespace Evvetia.Voice.Client.Core.Core.Protokol
{
    public class ProtocolVerification : IProtocolVerification
    {
        public const string SuccessString = "Успешно";



        public const string HeaderErrorString = "Невозможно проверить сведения об аудиозаписях. Повторите, пожалуйста, экспорт с данной станции записи.";

        public const string AudioErrorString = "Аудиозапись повреждена или отсутствует на флеш-накопителе. Повторите, пожалуйста, экспорт с данной станции записи.";

        public const string FileErrorString = "Невозможно произвести проверку целостности записанных файлов. Повторите, пожалуйста, экспорт с данной станции записи.";
        /// <summary>
        /// Имя хэш файла
        /// </summary>
        public string FileVerification;
        /// <summary>
        /// ХЭШ экспортированных файлов
        /// </summary>
        private IEnumerable<Verification.MapVerification> _mapsHash;
        /// <summary>
        /// Target of Save, AddValue and ChangeHash; it starts as a fresh document and is swapped
        /// for the stored one by Compare.
        /// </summary>
        private IFormatFile _source;
        /// <summary>
        /// Версия текущего эекспорта
        /// </summary>
        private readonly IVersionConfiguration _versionConfiguration;
        /// <summary>
        /// The folder's own name; Save writes it as the root Name attribute, which is how
        /// AddValue(ExamName, ...) reaches the root element.
        /// </summary>
        private string ExamName => _name;
        /// <summary>
        /// Путь к файлу хэширования
        /// </summary>
        private string FilePath => Path.Combine(_driveFolder, FileVerification);
        /// <summary>
        /// дирректория с набором файлов
        /// </summary>
        private readonly string _driveFolder;
        /// <summary>
        /// Имя устройства
        /// </summary>
        private readonly string _name;

        public ProtocolVerification(IVersionConfiguration versionConfiguration, string folder)
        {
            _versionConfiguration = versionConfiguration;
            _driveFolder = folder;
            _name = new DirectoryInfo(_driveFolder).Name;
            _mapsHash = Enumerable.Empty<MapVerification>();
            // Must run before the XmlFormatFile is created, since FilePath combines the folder
            // with FileVerification.
            FileVerification = CreateFileName();
            // The document is started fresh (read = false) for Save; Compare reads the stored file.
            _source = new XmlFormatFile(FilePath, false);
        }

        public void Execute(Verification.IVerification verification)
        {
            // Stores the sequence as returned; from HashVerification it is lazy, so files are read
            // and hashed only when Save or Compare enumerates it.
            _mapsHash = verification.Execute();
        }

        public void Save()
        {
            // Writes whatever _source currently is; if Execute was never called, the protocol gets
            // the exam attributes and no Item elements.
            _source.Save(_mapsHash, ExamName, Events.GetAuditoriumInfo());
        }

        public ProtokolState Compare()
        {
            var resultState = ProtokolState.Error;
            // With no stored file the document starts empty and Load yields nothing. The result is
            // then Success only when the folder has no .audio or .xd files either.
            _source = new XmlFormatFile(FilePath, File.Exists(FilePath));
            Execute(new Md5Verification(_driveFolder));
            var oldHash = _source.Load().OrderBy(s => s.File).ToArray();
            var compareFiles = _mapsHash.OrderBy(s => s.File).ToArray();
            // Both arrays are sorted by File, and SequenceEqual uses MapVerification.Equals, which
            // compares Hash only. A match therefore needs equal counts and equal hashes position
            // by position.
            if (oldHash.SequenceEqual(compareFiles))
            {
                CompareFiles(oldHash);
                return ProtokolState.Success;
            }

            // If either side has no "header" entry, FirstOrDefault returns null and the hash is taken as null.
            if (oldHash.FirstOrDefault(h => h.File.StartsWith("header"))?.Hash
                != compareFiles.FirstOrDefault(h => h.File.StartsWith("header"))?.Hash)
            {
                ChangeHash("header", compareFiles.FirstOrDefault(h => h.File.StartsWith("header"))?.Hash);
                resultState = ProtokolState.Warning;
            }

            var oldFiles = oldHash.Where(h => !h.File.StartsWith("header")).ToArray();
            var newFiles = compareFiles.Where(h => !h.File.StartsWith("header")).ToArray();

            var countCorrect = false;
            // Each stored non-header entry must occur in the new list with the same name and hash.
            // Example: stored a.audio/h1 and b.audio/h2, now only a.audio/h1. Then a gets IsOk
            // True, b gets IsOk False, and the lengths 2 and 1 lead to the deletion check for
            // b.audio.
            for (var i = 0; i < oldFiles.Length; i++)
            {
                if (EqualsHash(oldFiles[i], newFiles))
                {
                    AddValue(oldFiles[i].File, new KeyValuePair<string, string>("IsOk", "True"));
                }
                else
                {
                    countCorrect = true;
                    AddValue(oldFiles[i].File, new KeyValuePair<string, string>("IsOk", "False"));
                }
            }

            if (countCorrect)
            {
                if (oldFiles.Length != newFiles.Length)
                {
                    var driveInfo = new DirectoryInfo(_driveFolder);
                    var verification = new BrokenVerification(driveInfo.Root.Name, driveInfo.Name);
                    // Names present in the stored protocol but absent from the folder now; Except
                    // also removes duplicates.
                    var fileNames = oldFiles.Select(s => s.File).Except(newFiles.Select(s => s.File));
                    if (verification.ChechkFiles(fileNames))
                    {
                        //пометка удаленных файлов
                        foreach (var file in fileNames)
                        {
                            AddValue(file, new KeyValuePair<string, string>("IsDelete", "True"));
                        }

                        return ProtokolState.BrokenError;
                    }
                }

                // A failed entry yields Error even if the header check had set Warning.
                resultState = ProtokolState.Error;
            }
            // Reached with no failed entry: the result is Warning when the header hash changed.
            // Otherwise it stays the initial Error, for instance when the folder holds files the
            // protocol never listed.
            return resultState;
        }

        private bool EqualsHash(Verification.MapVerification verification, IEnumerable<Verification.MapVerification> compareFiles)
        {
            foreach (var file in compareFiles)
            {
                if (file.File == verification.File && file.Hash == verification.Hash)
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Marks the root as successful and every stored entry as intact; with an XmlFormatFile,
        /// each AddValue rewrites the protocol file.
        /// </summary>
        private void CompareFiles(IEnumerable<Verification.MapVerification> oldHash)
        {
            AddValue(ExamName, new KeyValuePair<string, string>("Success", "True"));
            foreach (var hash in oldHash)
            {
                AddValue(hash.File, new KeyValuePair<string, string>("IsOk", "True"));
            }
        }

        public void AddValue(string key, KeyValuePair<string, string> pair)
        {
            _source.AddAttributeValue(key, pair.Key, pair.Value);
        }

        public void ChangeHash(string key, string hash)
        {
            _source.ChangeHash(key, hash);
        }

        /// <summary>
        /// Создание имени файла обязательного обнаружения файла
        /// </summary>
        /// <returns></returns>
        private string CreateFileName()
        {
            AuditoriumInfo auditoriumInfo = Events.GetAuditoriumInfo().AuditoriumInfo;
            // Example: RegionCode 7, subject 3, StationCode 12, AuditoriumCode 5 and
            // PositionNumber 1 appear as 07, 03, 0012, 0005 and 001. The date sits between subject
            // and station as yyyyMMdd.
            return $"HASH_{_versionConfiguration.ConfigurationName}_{auditoriumInfo.RegionCode:00}_{Events.GetAuditoriumInfo().SubjectCode.SubjectCode:00}_{((DatasourceEnity)auditoriumInfo).Date.ToString("yyyy.MM.dd").Replace(".", "")}_{auditoriumInfo.StationCode:0000}_{auditoriumInfo.AuditoriumCode:0000}_{auditoriumInfo.PositionNumber:000}.hash";
        }
    }
}
