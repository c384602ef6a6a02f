/*
 * Finds exam output on disk by file and folder names and turns it into DTOs. Exam folders are
 * named region-subject-date-ppe-auditorium-place; GetAnswerFolder writes such names, and Parse and
 * ParseExamFolder read them back. A folder's works come from its header.xd through the exam
 * recorder or, failing that, from the names of its .audio files. Packages (.abnk), extra data
 * (.atrb) and blank PDFs are listed with optional filters, and GetBlankFileName builds names that
 * GetBlank recognises. The serializers are resolved from the service locator when the class is
 * first used.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CommonServiceLocator;
using Evvetia.Common.AutofacImpl;
using Evvetia.Serializer.Serializer;
using Evvetia.Voice.Client.Core.Dto;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Datasource.Data;
using Data.Transfer.Enities;
using File = Evvetia.Voice.Client.Core.Dto.File;

namespace Evvetia.Voice.Client.Core.Utils
{
    public class FileParser
    {
        /// <summary>
        /// Resolved once by the static initializer. If the service locator is not set up before
        /// FileParser is first touched, the type fails to initialise.
        /// </summary>
        private static readonly IDataPackageSerialiser dataPackageSerialiser =
            ServiceLocator.Current.GetInstance<IDataPackageSerialiser>();
        

        public static string SavedAnswerFolder = "exam";
        public static string SavedBrokenAnswerFolder = "broken";

        public static IBSerializer Serializer = ServiceLocator.Current.GetInstance<IBSerializer>();
        /// <summary>
        /// The EVVETIA is exactly seven digits and the part number one digit, followed by an ".audio"
        /// suffix matched case-insensitively; for example "1234567_0_x.audio" gives evvetia 1234567 and
        /// order 0.
        /// </summary>
        private static readonly string AudioFilePatter = @"^(?<evvetia>\d{7})_(?<number>\d{1}).*(?i).audio(?-i)$";

        // Regex Patterns
        private static readonly string ExportItem_Pattern = @"(?<region>\d{2})-(?<subject>\d{2})-(?<examDate>\d{8})-(?<ppe>\d{4})-(?<auditory>\d{4})-(?<place>\d{3})$";

        /// <summary>
        /// Регулярка для имени бланка
        /// </summary>
        private static readonly string Blank_Pattern = "^Blank_VOICE_(?<prefixEgeOge>\\w{3,4})_(?<region>\\d{2})_(?<ppe>\\d{4})_(?<examDate>\\d{8})(?i).pdf(?-i)$";

        /// <summary>
        /// Регулярка для имени доп данных
        /// </summary>
        private static readonly string Trb_Pattern = "^(?<region>\\d{2})_(?<subject>\\d{2})_(?<examDate>\\d{8})_(?<ppe>\\d{4})(.*)(?i).atrb(?-i)$";

        /// <summary>
        /// Парсинг из полной строки пути
        /// </summary>
        /// <param name="key">полный путь (1-21-20181031-0003-000_001)</param>
        /// <returns>модель</returns>
        public static Wizard.Dialogs.ExpotExamItem Parse(string key)
        {
            // Null or empty input gives null, as does a key whose end does not match
            // ExportItem_Pattern.
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            // The pattern is anchored only at the end, so a full path works.
            // "D:\exam\07-01-20181031-0003-0012-005" yields region "07", subject "01", date
            // "31.10.2018", ppe "0003", auditorium "0012" and place "005", all kept as strings.
            var regex = new Regex(ExportItem_Pattern);
            var match = regex.Match(key);

            if (!match.Success)
            {
                return null;
            }

            // Eight digits that form no real date, such as 20181331, make ParseExact throw
            // FormatException, which Parse lets through.
            var date = DateTime.ParseExact(match.Groups["examDate"].Value, "yyyyMMdd",
                CultureInfo.CurrentCulture);

            return new ExpotExamItem()
            {
                Region = match.Groups["region"].Value,
                Subject = match.Groups["subject"].Value,
                Date = $"{date:dd.MM.yyyy}",
                Ppe = match.Groups["ppe"].Value,
                Auditorium = match.Groups["auditory"].Value,
                Place = match.Groups["place"].Value
            };
        }

        /// <summary>
        /// Получить обработанные результаты в папка базового экзамена
        /// </summary>
        public static List<Station> GetSavedWorks(string dir, ExamInfo exam)
        {
            // The wait form is created on the UI thread through AppManager, while the folder scan
            // runs on a worker.
            var _waitWindow = AppManager.Instance.InvokeResult(() =>
                    new WaitingForm(false))
                ;
            var result = new List<Station>();
            Exception scanError = null;
            // Only direct subfolders of dir are examined, and a missing dir just yields an empty
            // list.
            Task.Run(() =>
            {
                // dir это полный путь /exam или /broken
                if (!Directory.Exists(dir))
                {
                    return;
                }

                var subdirectoryExamEntries = Directory.GetDirectories(dir, "*", SearchOption.TopDirectoryOnly);
                foreach (var subdir in subdirectoryExamEntries)
                {
                    var station = ParseExamFolder(subdir);
                    if (station != null)
                    {
                        // A folder is kept only if its date, region and station match the exam.
                        // The subject is not compared, so works of other subjects on the same day
                        // and station are included.
                        if (station.ExamDate.Date == exam.ExamDateDate.Date
                            && station.Region == exam.AuditoriumInfo.RegionCode
                            && station.Ppe == exam.AuditoriumInfo.StationCode
                        )
                        {
                            result.Add(station);
                        }
                    }
                }
            }).ContinueWith(r =>
            {
                // Runs whether the scan succeeded or failed. r.Exception is null on success and
                // otherwise the AggregateException that is rethrown below.
                scanError = r.Exception;
                AppManager.Instance.Invoke(() => { _waitWindow.Close(); });
            });
            // The result and any scan error are read only after this call returns.
            AppManager.Instance.Invoke(() =>
                {
                    _waitWindow.Run(AppManager.Instance.Owner, "Выполняется чтение, подождите...", true);
                })
                ;
            if (scanError != null)
            {
                throw scanError;
            }
            return result;
        }

        /// <summary>
        /// Returns null when the folder name does not match. Numeric parts become ints, so "0003"
        /// becomes 3.
        /// </summary>
        private static Station ParseExamFolder(string subdir)
        {
            var regex = new Regex(ExportItem_Pattern);
            var name = Path.GetFileName(subdir);
            var match = regex.Match(name);

            if (!match.Success)
            {
                return null;
            }

            var station = new Station()
            {
                FullFileName = subdir,
                Region = int.Parse(match.Groups["region"].Value),
                Ppe = int.Parse(match.Groups["ppe"].Value),
                Subject = int.Parse(match.Groups["subject"].Value),
                AuditoryNumber = int.Parse(match.Groups["auditory"].Value),
                ComputerNumber = int.Parse(match.Groups["place"].Value),
                ExamDate = DateTime.ParseExact(match.Groups["examDate"].Value, "yyyyMMdd",
                    CultureInfo.CurrentCulture)
            };

            // Файлы в папке
            if (System.IO.File.Exists(Path.Combine(subdir, "header.xd")))
            {
                // If header.xd cannot be read, the folder is read by file names instead. Both
                // methods add to the same Files list, so entries ReadFromHeader added before
                // failing stay there.
                try
                {
                    ReadFromHeader(subdir, station);
                }
                catch
                {
                    ReadFromFolderName(subdir, station);
                }
            }
            else
            {
                ReadFromFolderName(subdir, station);
            }

            return station;
        }
        
        /// <summary>
        /// Lists top-level files only, and the extension test is case-sensitive, so "X.AUDIO" is
        /// not picked up. An .audio file whose name does not match AudioFilePatter gives an empty
        /// number group. int.Parse then throws, and the exception leaves ParseExamFolder.
        /// </summary>
        private static void ReadFromFolderName(string subdir, Station station)
        {
            var dir = new DirectoryInfo(subdir);
            var files = dir.GetFiles("*", SearchOption.TopDirectoryOnly);
            var regex = new Regex(AudioFilePatter);
            foreach (var fi in files)
            {
                if (Path.GetExtension(fi.Name) == ".audio")
                {
                    var audioMatch = regex.Match(Path.GetFileName(fi.Name));

                    station.Files.Add(new AuidoFile()
                    {
                        Name = fi.Name,
                        FullName = fi.FullName,
                        ComputerNumber = station.ComputerNumber,
                        Size = fi.Length,
                        Evvetia = audioMatch.Groups["evvetia"].Value,
                        Order = int.Parse(audioMatch.Groups["number"].Value),
                    });
                }
                else if (Path.GetExtension(fi.Name) == ".xd")
                {
                    station.Files.Add(new HeaderFile()
                    {
                        Name = fi.Name,
                        FullName = fi.FullName,
                        ComputerNumber = station.ComputerNumber,
                        Size = fi.Length
                    });
                }
            }

            // Counts works as audio files with part 0, so 1234567_0, 1234567_1 and 7654321_0 give
            // 2.
            station.WorksCount = station.Files.OfType<AuidoFile>().Count(f => f.Order == 0);
        }
        /// <summary>
        /// LoadExam yields groups that each carry an Evvetia value and pairs of part number and
        /// recorded work. WorksCount is the number of groups, not of files.
        /// </summary>
        private static void ReadFromHeader(string subdir, Station station)
        {
            var service = AutofacBuilder.Get<IExamRecorderImpl>();
            var headerInfo = new FileInfo(Path.Combine(subdir, "header.xd"));
            var exam = service.LoadExam(subdir, false);
            station.WorksCount = exam.Count;
            foreach (var kgd in exam)
            {
                foreach (var work in kgd)
                {
                    var workPath = Path.Combine(subdir, work.Value.Name);
                    // Listed works whose file is absent are still added, with null FullName and
                    // Size and IsMissing set.
                    var workInfo = System.IO.File.Exists(workPath) ? new FileInfo(workPath) : null;
                    station.Files.Add(new AuidoFile()
                    {
                        Name = work.Value.Name,
                        FullName = workInfo?.FullName,
                        ComputerNumber = station.ComputerNumber,
                        Evvetia = kgd.Evvetia,
                        Order = work.Key,
                        StartTime = work.Value.StartTime,
                        Duration = work.Value.Duration,
                        Size = workInfo?.Length,
                        IsMissing = workInfo == null
                    });
                }
            }

            // The header file itself is appended last, after all works.
            station.Files.Add(new HeaderFile()
            {
                ComputerNumber = station.ComputerNumber,
                Name = headerInfo.Name,
                FullName = headerInfo.FullName,
                Size = headerInfo.Length
            });
        }

        #region Batch


        /// <summary>
        /// A null exam turns every filter into null, so all readable packages in dir are returned.
        /// </summary>
        public static List<Package> GetKbnkFiles(string dir, ExamInfo exam) =>
            GetKbnkFiles(dir, exam?.ExamDateDate, exam?.AuditoriumInfo.RegionCode, exam?.AuditoriumInfo.StationCode,
                exam?.SubjectCode.SubjectCode);

        /// <summary>
        /// No filtering is applied. Names matching Trb_Pattern give full entries, and other .atrb
        /// files give entries with only their names. A matching name whose values fail to convert,
        /// such as an impossible date, is left out.
        /// </summary>
        public static List<Trb> GetTrbFiles(string dir)
        {
            var result = new List<Trb>();
            if (Directory.Exists(dir))
            {
                var allfiles = Directory.GetFiles(dir, "*.atrb");
                var regex = new Regex(Trb_Pattern);

                foreach (string fname in allfiles)
                {
                    try
                    {
                        var match = regex.Match(Path.GetFileName(fname));
                        if (match.Success)
                        {
                            result.Add(new Trb()
                            {
                                ExamDate = DateTime.ParseExact(
                                    match.Groups["examDate"].Value,
                                    "yyyyMMdd",
                                    CultureInfo.InvariantCulture),
                                FullFileName = fname,
                                FileName = Path.GetFileName(fname),
                                Region = Convert.ToInt32(match.Groups["region"].Value),
                                Ppe = Convert.ToInt32(match.Groups["ppe"].Value),
                                Subject = Convert.ToInt32(match.Groups["subject"].Value)
                            });
                            continue;
                        }
                    }
                    catch
                    {
                        continue;
                    }

                    result.Add(new Trb()
                    {
                        FullFileName = fname,
                        FileName = Path.GetFileName(fname)
                    });
                }
            }

            return result;
        }

        // Получить список файлов с ответами в папке
        public static List<Package> GetKbnkFiles(
            string dir,
            DateTime? examDate = default(DateTime?), int? region = default(int?), int? ppe = default(int?), int? subject = default(int?))
        {
            // A missing folder gives an empty list rather than an exception.
            if (!Directory.Exists(dir))
            {
                return new List<Package>();
            }

            var files = Directory.GetFiles(dir, "*.abnk");
            var result = new List<Package>();
            foreach (string f in files)
            {
                try
                {
                    // Only the package metadata is read, and a null result skips the file.
                    var pack = ReadMetadataFromPackage(f);
                    if (pack == null)
                    {
                        continue;
                    }

                    // The package stores its date as dd.MM.yyyy, and each null filter below
                    // matches everything.
                    var date = DateTime.ParseExact(pack.ExamDate, "dd.MM.yyyy", CultureInfo.InvariantCulture);

                    if ((!region.HasValue || region == pack.RegionCode) &&
                        (!ppe.HasValue || ppe == pack.StationCode) &&
                        (!subject.HasValue || subject == pack.SubjectCode) &&
                        (!examDate.HasValue || examDate.Value.Date == date))
                    {
                        result.Add(new Package()
                        {
                            FullFileName = f,
                            FileName = Path.GetFileName(f),
                            Region = pack.RegionCode,
                            Ppe = pack.StationCode,
                            Subject = pack.SubjectCode,
                            ExamDate = date,
                        });
                    }
                }
                catch
                {
                    // A file whose metadata cannot be read, or whose date does not parse, is still
                    // listed with zero codes and DateTime.MinValue, bypassing the filters.
                    result.Add(new Package()
                    {
                        FullFileName = f,
                        FileName = Path.GetFileName(f),
                        Region = 0,
                        Ppe = 0,
                        Subject = 0,
                        ExamDate = DateTime.MinValue
                    });
                }
            }

            return result;
        }


        #endregion

        #region Blank

        /// <summary>
        /// A null exam leaves all filters null, and blanks are never filtered by subject.
        /// </summary>
        public static List<Blank> GetBlank(string dir, ExamInfo exam) =>
            GetBlank(dir, exam?.ExamDateDate, exam?.AuditoriumInfo.RegionCode, exam?.AuditoriumInfo.StationCode);

        /// <summary>
        /// Получить список бланков
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="examDate"></param>
        /// <param name="region"></param>
        /// <param name="ppe"></param>
        /// <returns></returns>
        public static List<Blank> GetBlank(string dir,
            DateTime? examDate = default(DateTime?), int? region = default(int?), int? ppe = default(int?))
        {
            // Path.Combine with a single argument returns dir unchanged.
            var newPath = Path.Combine(dir);
            if (!Directory.Exists(newPath))
            {
                return new List<Blank>();
            }

            // Names not matching Blank_Pattern are skipped, as are matches whose numbers or date
            // fail to convert.
            var allfiles = Directory.GetFiles(newPath, "*.pdf");

            var regex = new Regex(Blank_Pattern);

            var result = new List<Blank>();
            foreach (string fname in allfiles)
            {
                try
                {
                    var match = regex.Match(Path.GetFileName(fname));
                    if (match.Success)
                    {
                        if ((!region.HasValue || region == Convert.ToInt32(match.Groups["region"].Value)) &&
                            (!ppe.HasValue || ppe == Convert.ToInt32(match.Groups["ppe"].Value)) &&
                            (!examDate.HasValue || examDate.Value.Date == DateTime.ParseExact(match.Groups["examDate"].Value, "yyyyMMdd", CultureInfo.InvariantCulture)))
                        {
                            result.Add(new Blank()
                            {
                                ExamDate = DateTime.ParseExact(match.Groups["examDate"].Value, "yyyyMMdd", CultureInfo.InvariantCulture),
                                FullFileName = fname,
                                FileName = Path.GetFileName(fname),
                                Region = Convert.ToInt32(match.Groups["region"].Value),
                                Ppe = Convert.ToInt32(match.Groups["ppe"].Value),
                            });
                        }
                    }
                }
                catch
                {
                    continue;
                }
            }

            return result;
        }

        #endregion

        public static string GetAnswerFolder(VoiceApi.IExam exam, DriveInfo drive)
        {
            // Region and subject are padded to two digits. The exam's date is kept as
            // "yyyy.MM.dd", so dropping its dots gives the yyyyMMdd that ExportItem_Pattern
            // expects: "2018.10.31" becomes "20181031".
            var folderName = String.Format(
                "{0:00}-{1:00}-{2}-{3}-{4}-{5}",
                exam.Region,
                exam.Subject,
                exam.Date.Replace(".", String.Empty),
                exam.Ppe,
                exam.Auditory,
                exam.Place);
            // Ppe, auditorium and place are inserted without padding. ParseExamFolder recognises
            // the folder only if their text already has four, four and three digits.
            var path = Path.Combine(drive.RootDirectory.FullName, "exam", folderName);

            return path;
        }

        public static string GetBlankFileName(
            string dir,
            int region,
            int ppe,
            DateTime examDate,
            string configurationName)
        {
            // Region 7, ppe 3, 31 Oct 2018 and configuration "EGE" give
            // "Blank_VOICE_EGE_07_0003_20181031.pdf". GetBlank finds the file only if the
            // configuration name is three or four word characters.
            return Path.Combine(
                dir,
                $"Blank_VOICE_{configurationName}_{region:00}_{ppe:0000}_{examDate:yyyyMMdd}.pdf");
        }

        /// <summary>
        /// Opens the file read-only and closes it before returning. An unreadable file throws to
        /// the caller, where GetKbnkFiles turns it into a placeholder entry.
        /// </summary>
        public static DataPackage ReadMetadataFromPackage(string fileName)
        {
            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                var dataPackage = dataPackageSerialiser.ReadDataPackageMetadata(fs);
                return dataPackage;
            }
        }
    }
}
