/*
 * All entities live in one in-memory list behind a single lock, and the whole list is serialized
 * to disk after each change. Configure must run first: it sets FileName and loads the file. A load
 * error is remembered, and the data calls pass through CheckValid, which rethrows it wrapped. Save
 * and SaveCollection replace by Key, SaveSingle keeps one entity per type, and SaveJournal appends
 * LoggerLournal entries stamped with the marks set by the two SaveJournalActive calls. Backup and
 * RestoreBackup report success through a callback instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Evvetia.Common.Services;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Loggers;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Evvetia.Voice.Datasource.Services
{
    /// <summary>
    /// The station's store: every saved entity in one JSON file, &lt;name&gt;_DB_&lt;version&gt; in the record
    /// folder, written after each change. Objects keep their identity: an entity saved once and
    /// referenced from others is one object after a reload too. Entities are told apart by Key.
    /// </summary>
    public class DatasourceService : IVoiceDatasourceService
    {
        /// <summary>
        /// Combined with dbVersion to form the file name: version 3 gives VoiceClient_DB_3 in
        /// RecordPath, with no extension.
        /// </summary>
        private const string DbName = "VoiceClient";

        /// <summary>
        /// Auto writes a $type name whenever the runtime type differs from the declared
        /// DatasourceEnity, so the mixed list reloads as the right subclasses. Objects handling
        /// writes $id and $ref, so a shared object stays shared.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            ContractResolver = new StoredPropertiesResolver()
        };

        /// <summary>
        /// One lock for the list, the load error and the journal marks. Every public member except
        /// the constructor and FileName takes it.
        /// </summary>
        private readonly object _sync = new object();
        private readonly IEnvironmentSpecialFolder _environmentSpecialFolder;
        /// <summary>
        /// Holds the caller's own objects, not copies. Changing a saved entity changes what the
        /// next Write stores.
        /// </summary>
        private List<DatasourceEnity> _items = new List<DatasourceEnity>();
        /// <summary>
        /// Non-null means the last Load failed. Only a new Load or RemoveDbFile clears it.
        /// </summary>
        private Exception _loadError;
        /// <summary>
        /// Journal marks are not stored in the file. They are set only by the two SaveJournalActive
        /// methods and read by SaveJournal.
        /// </summary>
        private ExamInfo _journalExam;
        private string _journalEvvetiaNumber;
        private string _journalRegistrationNumber;

        public DatasourceService(IEnvironmentSpecialFolder environmentSpecialFolder)
        {
            _environmentSpecialFolder = environmentSpecialFolder;
        }

        public string FileName { get; private set; }

        /// <summary>
        /// Opens the store of this database version. A damaged file is not read: IsValidDatabase
        /// then answers false and every other call raises FailDatabaseException.
        /// </summary>
        public void Configure(string dbVersion)
        {
            lock (_sync)
            {
                // Load runs under the same lock, so no call can see the new name with the old
                // items.
                FileName = Path.Combine(_environmentSpecialFolder.RecordPath, $"{DbName}_DB_{dbVersion}");
                Load();
            }
        }

        public bool IsValidDatabase()
        {
            lock (_sync)
                return _loadError == null;
        }

        public void RemoveDbFile()
        {
            lock (_sync)
            {
                // Only the file is deleted. FileName stays set, so the next Write creates the file
                // again.
                if (File.Exists(FileName))
                    File.Delete(FileName);
                _items = new List<DatasourceEnity>();
                // Clearing the error makes a damaged store usable again, as an empty one.
                _loadError = null;
            }
        }

        public IList<T> GetAll<T>() where T : DatasourceEnity => GetAll<T>(x => true);

        public IList<T> GetAll<T>(Predicate<T> match) where T : DatasourceEnity
        {
            lock (_sync)
            {
                CheckValid();
                // OfType also matches subclasses, so GetAll<DatasourceEnity> returns everything.
                // ToList returns a new list, but the entities in it are the stored objects.
                return _items.OfType<T>().Where(x => match(x)).ToList();
            }
        }

        public T Get<T>() where T : DatasourceEnity => Get<T>(x => true);

        public T Get<T>(Predicate<T> match) where T : DatasourceEnity
        {
            lock (_sync)
            {
                CheckValid();
                // Returns null when nothing matches. Otherwise the first match in list order wins.
                return _items.OfType<T>().FirstOrDefault(x => match(x));
            }
        }

        public void Save<T>(T item) where T : DatasourceEnity
        {
            lock (_sync)
            {
                CheckValid();
                // If Write throws, the list already holds the item, and the next successful write
                // stores it.
                Put(item);
                Write();
            }
        }

        public void SaveCollection<T>(IEnumerable<T> item) where T : DatasourceEnity
        {
            lock (_sync)
            {
                CheckValid();
                foreach (var entity in item)
                    Put(entity);
                Write();
            }
        }

        /// <summary>
        /// Keeps this one record of its type
        /// </summary>
        public void SaveSingle<T>(T passportData) where T : DatasourceEnity
        {
            lock (_sync)
            {
                CheckValid();
                // Every entity of T or a subclass goes, whatever its Key, so at most one remains
                // afterwards.
                _items.RemoveAll(x => x is T);
                _items.Add(passportData);
                Write();
            }
        }

        public void Delete<T>(T temp) where T : DatasourceEnity
        {
            lock (_sync)
            {
                CheckValid();
                // Matches by Key alone: entities of any type that share this Key are removed too.
                _items.RemoveAll(x => x.Key == temp.Key);
                Write();
            }
        }

        public void Remove<T>(Predicate<T> match) where T : DatasourceEnity
        {
            lock (_sync)
            {
                CheckValid();
                // The type test limits the predicate to T and its subclasses. The file is written
                // even when nothing was removed.
                _items.RemoveAll(x => x is T entity && match(entity));
                Write();
            }
        }

        /// <summary>
        /// Appends a journal entry, marked with the current exam and participant.
        /// </summary>
        public void SaveJournal(ILoggerLournal journal)
        {
            // Other ILoggerLournal implementations are dropped silently, before CheckValid runs,
            // so they raise nothing even on an invalid store.
            if (!(journal is LoggerLournal entry))
                return;

            lock (_sync)
            {
                CheckValid();
                // -1 marks an entry written while no exam was active. Auditorium is then null as
                // well.
                entry.ExamGlobalId = _journalExam?.ExamGlobalId ?? -1;
                entry.Auditorium = _journalExam?.AuditoriumInfo?.ToString();
                entry.EvvetiaNumber = _journalEvvetiaNumber;
                entry.RegistrationNumber = _journalRegistrationNumber;
                // Entries are added rather than Put, so no earlier entry is replaced.
                _items.Add(entry);
                Write();
            }
        }

        public void SaveJournalActiveExam(ExamInfo examInfo)
        {
            lock (_sync)
                _journalExam = examInfo;
        }

        public void SaveJournalActiveEvvetiaNumber(string evvetiaNumber, string registrationNumber)
        {
            lock (_sync)
            {
                _journalEvvetiaNumber = evvetiaNumber;
                _journalRegistrationNumber = registrationNumber;
            }
        }

        public void Flush()
        {
            lock (_sync)
            {
                CheckValid();
                Write();
            }
        }

        /// <summary>
        /// Copies the store to path and calls back with that path, or with null when the copy fails.
        /// </summary>
        public void Backup(string path, Action<string> onComplete)
        {
            // Stays null unless every step inside the lock succeeded. Any exception,
            // FailDatabaseException included, is swallowed and shows only as a null callback.
            string result = null;
            try
            {
                lock (_sync)
                {
                    CheckValid();
                    Write();
                    // Creates the target folder if needed. A bare file name resolves against the
                    // current directory.
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                    File.Copy(FileName, path, true);
                }
                result = path;
            }
            catch (Exception)
            {
            }
            onComplete?.Invoke(result);
        }

        /// <summary>
        /// Replaces the store with a backup and calls back with its name, or with null on failure.
        /// </summary>
        public void RestoreBackup(string fileName, Action<string> onComplete)
        {
            string result = null;
            try
            {
                lock (_sync)
                {
                    // The current file is overwritten before the backup is checked. If Load then
                    // fails, the store is left invalid and the callback gets null.
                    File.Copy(fileName, FileName, true);
                    Load();
                    CheckValid();
                }
                result = fileName;
            }
            catch (Exception)
            {
            }
            onComplete?.Invoke(result);
        }

        /// <summary>
        /// Writes the store; it stays usable, so the journal can still be written at exit.
        /// </summary>
        public void Dispose()
        {
            lock (_sync)
            {
                // FileName is null if Configure never ran, and writing would then fail.
                if (_loadError == null && FileName != null)
                    Write();
            }
        }

        private void Put(DatasourceEnity item)
        {
            // A matched item is replaced in place, keeping its position. An unmatched one is
            // appended.
            var index = _items.FindIndex(x => x.Key == item.Key);
            if (index < 0)
                _items.Add(item);
            else
                _items[index] = item;
        }

        private void Load()
        {
            // Resetting first means a failed load leaves an empty list alongside the error.
            _items = new List<DatasourceEnity>();
            _loadError = null;
            // A missing file counts as a valid, empty store.
            if (!File.Exists(FileName))
                return;
            try
            {
                var stored = JsonConvert.DeserializeObject<StoreFile>(File.ReadAllText(FileName), JsonSettings);
                // An empty file, or one that deserializes to no Items, yields null and is treated
                // as damaged.
                _items = stored?.Items ?? throw new InvalidDataException("Пустой файл базы данных");
            }
            catch (Exception e)
            {
                _loadError = e;
            }
        }

        private void Write()
        {
            File.WriteAllText(FileName, JsonConvert.SerializeObject(new StoreFile { Items = _items }, JsonSettings));
        }

        private void CheckValid()
        {
            // The original load error is kept as the inner exception.
            if (_loadError != null)
                throw new FailDatabaseException(FileName, _loadError);
        }

        private class StoreFile
        {
            public List<DatasourceEnity> Items { get; set; }
        }

        /// <summary>
        /// Stores the properties that can be set, private setters included (Key, Date); computed
        /// properties are left out.
        /// </summary>
        private class StoredPropertiesResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                // Fields are left as the default resolver treats them. Only properties are
                // filtered here.
                if (member is PropertyInfo info)
                {
                    // GetSetMethod(true) also finds private setters. Marking the property Writable
                    // lets Json.NET fill it on load.
                    if (info.GetSetMethod(true) == null)
                        property.Ignored = true;
                    else
                        property.Writable = true;
                }
                return property;
            }
        }
    }
}
