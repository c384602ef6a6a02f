/*
 * Keeps an exam folder's header.xd, an XML file of the exam's attributes and its record entries,
 * and serves it as participants and their records. ExamHeader reads and writes the file. Exam
 * wraps one header and its folder, rebuilds Person and Record objects from Header.Records on every
 * read, and appends or replaces entries as recordings are stored. Reading persons and adding
 * entries share one lock with a count of recordings under way, so reading persons waits until
 * every started recording has been stored or dropped. Export copies the header and the record
 * files present to a drive, reporting progress after each file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;

using VoiceApi.Controllers;

namespace VoiceApi
{
    /// <summary>
    /// header.xd: the exam and its records
    /// </summary>
    [XmlRoot("Exam")]
    public class ExamHeader
    {
        public const string FileName = "header.xd";

        public int Region { get; set; }
        public int Subject { get; set; }
        public string SubjectName { get; set; }
        public string Date { get; set; }
        public string Ppe { get; set; }
        public string Auditory { get; set; }
        public string Place { get; set; }
        public List<RecordEntry> Records { get; set; } = new List<RecordEntry>();

        public static ExamHeader Read(string folder)
        {
            using (var stream = File.OpenRead(Path.Combine(folder, FileName)))
                return (ExamHeader)new XmlSerializer(typeof(ExamHeader)).Deserialize(stream);
        }

        public void Write(string folder)
        {
            // File.Create truncates an existing header.xd, so the whole record list is written
            // again each time.
            using (var stream = File.Create(Path.Combine(folder, FileName)))
                new XmlSerializer(typeof(ExamHeader)).Serialize(stream, this);
        }
    }

    public class RecordEntry
    {
        public string Evvetia { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string PersonVariant { get; set; }
        public bool IsOvz { get; set; }
        public DateTime StartTime { get; set; }
        public long DurationMs { get; set; }
        public bool HasErrors { get; set; }
        public int Photo { get; set; }
    }

    internal class Exam : IExam
    {
        private readonly ExamManager _manager;
        private readonly object _sync = new object();
        /// <summary>
        /// Counts SoundRecorder objects that have begun and are not yet stopped or disposed; it is
        /// guarded by _sync.
        /// </summary>
        private int _recordings;

        public Exam(ExamManager manager, string folder, ExamHeader header)
        {
            _manager = manager;
            Path = folder;
            Header = header;
        }

        public event EventHandler<ExportProgressEventArgs> ExportProgress;

        public ExamHeader Header { get; }
        public string Path { get; }
        public int Region => Header.Region;
        public int Subject => Header.Subject;
        public string Date => Header.Date;
        public string Ppe => Header.Ppe;
        public string Auditory => Header.Auditory;
        public string Place => Header.Place;

        private List<Person> Persons
        {
            get
            {
                lock (_sync)
                {
                    // A recording is read once it is stored, so one asked to stop is in the exam
                    while (_recordings > 0)
                        Monitor.Wait(_sync);
                    // Grouping keeps persons in the order their first record appears in Records,
                    // which is the order the int indexer sees. ToDictionary throws on two entries
                    // of one person with the same Number, which is why Add keeps each pair once.
                    return Header.Records.GroupBy(x => x.Evvetia)
                        .Select(g => new Person(g.Key, g.ToDictionary(x => x.Number, x => (IRecord)new Record(_manager, System.IO.Path.Combine(Path, x.Name), x))))
                        .ToList();
                }
            }
        }

        /// <summary>
        /// A recording of the exam is made from its start until it is stored or dropped
        /// </summary>
        internal void RecordingBegun()
        {
            lock (_sync)
                _recordings++;
        }

        internal void RecordingEnded()
        {
            lock (_sync)
            {
                _recordings--;
                Monitor.PulseAll(_sync);
            }
        }

        /// <summary>
        /// Every member below rebuilds the whole person list through Persons. Each call may block
        /// while a recording is under way and sees the header as it is at that moment.
        /// </summary>
        public int Count => Persons.Count;
        public IPerson this[int index] => Persons[index];
        public IPerson this[string evvetiaNumber] => Persons.FirstOrDefault(x => x.Evvetia == evvetiaNumber);
        public bool HasErrors => Persons.SelectMany(x => x.Values).Any(x => x.HasErrors);
        /// <summary>
        /// The Any guard is needed because All is true on an empty list. Three records that all
        /// have errors make the exam broken; no records at all do not.
        /// </summary>
        public bool TotalyBroken => Header.Records.Any() && Persons.SelectMany(x => x.Values).All(x => x.HasErrors);

        public IEnumerator<IPerson> GetEnumerator() => Persons.Cast<IPerson>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public IExamRecorder StartRecording() => new ExamRecorder(_manager, this);

        /// <summary>
        /// Adds or replaces the record of a person and writes header.xd
        /// </summary>
        public void Add(RecordEntry entry)
        {
            lock (_sync)
            {
                // Removing the same person and number first keeps each pair once, and a replaced
                // entry moves to the end of the list. Writing under the lock keeps two stores from
                // writing header.xd at once.
                Header.Records.RemoveAll(x => x.Evvetia == entry.Evvetia && x.Number == entry.Number);
                Header.Records.Add(entry);
                Header.Write(Path);
            }
        }

        /// <summary>
        /// Region 7 and Subject 3 give 07-03, followed by Date with its dots removed, then Ppe,
        /// Auditory and Place as they stand.
        /// </summary>
        public string ExportFolderName => $"{Region:00}-{Subject:00}-{Date.Replace(".", "")}-{Ppe}-{Auditory}-{Place}";

        public void Export(DriveInfo drive)
        {
            var target = System.IO.Path.Combine(drive.RootDirectory.FullName, "exam", ExportFolderName);
            // An existing target folder is refused, so an earlier copy is not overwritten.
            if (Directory.Exists(target))
                throw new DuplicateExportException(target);

            // The header comes first. Record files missing from the folder are left out rather
            // than failing the copy.
            var files = new[] { System.IO.Path.Combine(Path, ExamHeader.FileName) }
                .Concat(Header.Records.Select(x => System.IO.Path.Combine(Path, x.Name)))
                .Where(File.Exists).ToList();
            var total = files.Sum(x => new FileInfo(x).Length);
            // Free space is checked before any folder is created, so a full drive leaves nothing
            // behind.
            if (drive.AvailableFreeSpace < total)
                throw new InsufficientDiskSpaceException(total, drive.AvailableFreeSpace);

            Directory.CreateDirectory(target);
            long copied = 0;
            foreach (var file in files)
            {
                File.Copy(file, System.IO.Path.Combine(target, System.IO.Path.GetFileName(file)));
                copied += new FileInfo(file).Length;
                // Progress carries the bytes copied so far and the total, so the last report has
                // both equal when no file changed meanwhile.
                ExportProgress?.Invoke(this, new ExportProgressEventArgs(copied, total));
            }
        }
    }

    internal class Person : IPerson
    {
        private readonly IReadOnlyDictionary<int, IRecord> _records;

        public Person(string evvetia, Dictionary<int, IRecord> records)
        {
            Evvetia = evvetia;
            _records = records;
        }

        public string Evvetia { get; }
        public IRecord this[int key] => _records[key];
        public IEnumerable<int> Keys => _records.Keys;
        public IEnumerable<IRecord> Values => _records.Values;
        public int Count => _records.Count;
        public bool ContainsKey(int key) => _records.ContainsKey(key);
        public bool TryGetValue(int key, out IRecord value) => _records.TryGetValue(key, out value);
        /// <summary>
        /// Enumeration is ordered by record number, while Keys and Values follow the dictionary's
        /// own order.
        /// </summary>
        public IEnumerator<KeyValuePair<int, IRecord>> GetEnumerator() => _records.OrderBy(x => x.Key).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
