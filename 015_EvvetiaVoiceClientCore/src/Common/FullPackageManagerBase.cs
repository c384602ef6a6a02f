/*
 * Finds, checks, reads and deletes full-package and reserve-package files kept under the user's
 * application data folder. Subclasses decide how task packages are read from a file, through
 * ReadKims. InitializeFolder must run first: until then the folder properties are null, the
 * temp-folder properties throw from Path.Combine, and lookups return an empty string. Each exam's
 * file is found by matching exam.FullPackage or exam.ReservePackage FullPackageFileName against
 * the file names in the matching folder, and that path then feeds reading, hashing and deletion.
 * The removal and temp-cleanup methods swallow exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Evvetia.Common.StationLogic;
using Evvetia.Creator.FullPackages;
using Evvetia.Creator.Package;
using Evvetia.Entities.Packages;
using System.Linq;
using Evvetia.Common.Infrastructure;
using Evvetia.Extension;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Common
{
    public abstract class FullPackageManagerBase
    {
        /// <summary>
        /// Used only to raise OnChangePackage after a full package is removed; removing a reserve
        /// package sends no notification.
        /// </summary>
        private readonly IApplicationMessage _applicationMessage;

        /// <summary>
        /// Parses package metadata from an open stream; both ReadFullPackageMetadata and
        /// CheckFullPackage use it.
        /// </summary>
        private readonly IFullPackageCreator _fullPackageCreator;
        private readonly ILogger _logger;

        public FullPackageManagerBase(IApplicationMessage applicationMessage, IFullPackageCreator fullPackageCreator, ILogger logger)
        {
            _applicationMessage = applicationMessage;
            _fullPackageCreator = fullPackageCreator;
            _logger = logger;
        }

        /// <summary>
        /// Returns null when the path is empty, the file does not exist, or the creator returns no
        /// metadata. ignoreHash is passed on to the validator, whereas CheckFullPackage always
        /// checks the hash.
        /// </summary>
        public FullPackageMetadata ReadFullPackageMetadata(string fullPackagePath, bool ignoreHash)
        {
            FullPackageMetadata ret = null;

            if (!string.IsNullOrEmpty(fullPackagePath) && File.Exists(fullPackagePath))
            {
                using (FileStream stream = new FileStream(fullPackagePath, FileMode.Open, FileAccess.Read))
                {
                    ret = _fullPackageCreator.ReadFullPackageMetadata(stream, new FullPackageMetadataValidator{IgnoreHash = ignoreHash});
                }
            }
            // Logs the path with a true/false flag for whether metadata was obtained; this also
            // happens for a missing file.
            _logger.Info(string.Format("Чтение метаданных файла {0}: {1}", fullPackagePath, ret != null));
            return ret;
        }

        /// <summary>
        /// Must return an empty sequence rather than null for a missing file, since
        /// GetEvvetiaFullPackage and GetEvvetiaReservePackage pass the result straight through.
        /// </summary>
        protected abstract IEnumerable<Tuple<Guid, int, IEnumerable<PackageEvvetia>>> ReadKims(string filePath);
        

        /// <summary>
        /// Sets both package folders from the base folder name. For base folder "App", full
        /// packages go to &lt;ApplicationData&gt;\App\FullPackages and reserve packages to
        /// &lt;ApplicationData&gt;\App\PdfArchives, each with a temp folder one level below.
        /// Nothing is created on disk here.
        /// </summary>
        public void InitializeFolder(string baseFolder)
        {
            FullPackageFolder =
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                             baseFolder, "FullPackages");
            ReservePackageFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                                     baseFolder, "PdfArchives");
        }

        public string FullPackageFolder
        {
            get; private set;
        }

        public string ReservePackageFolder
        {
            get;private set;
        }

        public string TempFullPackageFolder
        {
            // Computed on each read; throws ArgumentNullException while FullPackageFolder is still
            // unset before InitializeFolder.
            get { return Path.Combine(FullPackageFolder, "temp"); }
        }

        public string TempReservePackageFolder
        {
            get { return Path.Combine(ReservePackageFolder, "temp"); }
        }

        /// <summary>
        /// Recursively deletes only the full-package temp folder and leaves the reserve temp folder
        /// alone. Any failure, such as a locked file, is ignored without notice.
        /// </summary>
        public void ClearTemp()
        {
            try
            {
                if(Directory.Exists(TempFullPackageFolder))
                {
                    Directory.Delete(TempFullPackageFolder,true);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Deletes the exam's full-package file and the full-package temp folder, optionally clears
        /// and saves exam.FullPackage, then raises OnChangePackage.
        /// </summary>
        public void RemovePackage(ExamInfo exam, bool removePackInfo)
        {
            // An exception at any step skips the remaining steps, including the save and the
            // notification, and is not rethrown.
            try
            {
                // The path is resolved before exam.FullPackage is cleared, because GetFullPackage
                // needs the file name stored there. The result may be empty or null when no file
                // matches.
                var fullPackagePath = GetFullPackage(exam);
                _logger.Info("Удаление полного пакета по пути " + fullPackagePath);
                if (!string.IsNullOrEmpty(fullPackagePath) && File.Exists(fullPackagePath))
                {
                    File.Delete(fullPackagePath);
                }
                ClearTemp();

                // With removePackInfo false the file is gone but exam.FullPackage still names it,
                // so a later GetFullPackage returns null or an empty string.
                if (removePackInfo)
                {
                    exam.FullPackage = null;
                    Events.SaveAuditoriumInfo(exam);
                }
                
                _applicationMessage.OnChangePackage();

                _logger.Info("Пакет по пути " + fullPackagePath + " удален");
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Reserve counterpart of RemovePackage. It also clears ReservePackageLoadDate when
        /// removePackInfo is set, but it neither clears a temp folder nor raises OnChangePackage.
        /// </summary>
        public void RemoveReservePackage(ExamInfo exam, bool removePackInfo)
        {
            try
            {
                var fullPackagePath = GetReservePackage(exam);
                _logger.Info("Удаление резервного пакета по пути " + fullPackagePath);
                if (!string.IsNullOrEmpty(fullPackagePath) && File.Exists(fullPackagePath))
                {
                    File.Delete(fullPackagePath);
                }
                if (removePackInfo)
                {
                    exam.ReservePackage = null;
                    exam.ReservePackageLoadDate = null;
                    Events.SaveAuditoriumInfo(exam);
                }
                _logger.Info("Пакет по пути " + fullPackagePath + " удален");
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Returns the full path of the file in FullPackageFolder whose name equals
        /// exam.FullPackage.FullPackageFileName, compared ordinally and case-sensitively. Gives an
        /// empty string when the exam has no package reference or the folder is missing or empty,
        /// and null when the folder has files but none matches; callers test the result with
        /// string.IsNullOrEmpty.
        /// </summary>
        public string GetFullPackage(ExamInfo exam)
        {
            if (exam.FullPackage!=null && Directory.Exists(FullPackageFolder))
            {
                // Only top-level files are searched, so nothing inside the temp subfolder can
                // match.
                var files = Directory.GetFiles(FullPackageFolder);
                if (files.Any())
                {
                    return files.FirstOrDefault(p => exam.FullPackage.FullPackageFileName == Path.GetFileName(p));
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same lookup as GetFullPackage, run against ReservePackageFolder and exam.ReservePackage,
        /// with the same empty-versus-null results.
        /// </summary>
        public string GetReservePackage(ExamInfo exam)
        {
            if (exam.ReservePackage != null && Directory.Exists(ReservePackageFolder))
            {
                var files = Directory.GetFiles(ReservePackageFolder);
                if (files.Any())
                {
                    return files.FirstOrDefault(p => exam.ReservePackage.FullPackageFileName == Path.GetFileName(p));
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Makes sure the full-package temp folder exists. If it already exists, its subfolders are
        /// deleted but files directly inside it are kept. A subfolder that cannot be deleted is
        /// skipped, so the rest are still removed.
        /// </summary>
        public void CreateEmptyTempFolder()
        {
            if(!Directory.Exists(TempFullPackageFolder))
            {
                Directory.CreateDirectory(TempFullPackageFolder);
            }
            else
            {
                foreach (string folder in Directory.GetDirectories(TempFullPackageFolder))
                {
                    try
                    {
                        Directory.Delete(folder,true);
                    }
                    catch (Exception)
                    {
                        
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as CreateEmptyTempFolder, applied to the reserve temp folder.
        /// </summary>
        public void CreateEmptyReserveTempFolder()
        {
            if (!Directory.Exists(TempReservePackageFolder))
            {
                Directory.CreateDirectory(TempReservePackageFolder);
            }
            else
            {
                foreach (string folder in Directory.GetDirectories(TempReservePackageFolder))
                {
                    try
                    {
                        Directory.Delete(folder, true);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        public IEnumerable<Tuple<Guid,int,IEnumerable<PackageEvvetia>>> GetEvvetiaFullPackage(ExamInfo exam)
        {
            // The resolved path goes to ReadKims without any check. Each returned tuple holds a
            // Guid, an int and a sequence of PackageEvvetia.
            var fullPackagePath = GetFullPackage(exam);
            return ReadKims(fullPackagePath);
        }

        public IEnumerable<Tuple<Guid, int, IEnumerable<PackageEvvetia>>> GetEvvetiaReservePackage(ExamInfo exam)
        {

            var fullPackagePath = GetReservePackage(exam);
            return ReadKims(fullPackagePath);
        }

        /// <summary>
        /// Unlike ReadFullPackageMetadata, this always validates with the hash check on and returns
        /// only whether metadata came back. Returns false for an empty or missing path.
        /// </summary>
        public bool CheckFullPackage(string fullPackagePath)
        {
            bool ret = false;

            if (!string.IsNullOrEmpty(fullPackagePath) && File.Exists(fullPackagePath))
            {
                using (FileStream stream = new FileStream(fullPackagePath, FileMode.Open, FileAccess.Read))
                {
                    ret = (_fullPackageCreator.ReadFullPackageMetadata(stream, new FullPackageMetadataValidator { IgnoreHash = false }) != null);
                }
            }
            _logger.Info(string.Format("Хэш-сумма {0}: {1}", fullPackagePath, ret));
            return ret;
        }

        /// <summary>
        /// Returns null for an empty or missing path; otherwise returns the result of the
        /// GetMd5Hash stream extension over the file opened read-only.
        /// </summary>
        public string GetFullPackageFileMd5(string fullPackagePath)
        {
            string ret = null;

            if (!string.IsNullOrEmpty(fullPackagePath) && File.Exists(fullPackagePath))
            {
                using (FileStream stream = new FileStream(fullPackagePath, FileMode.Open, FileAccess.Read))
                {
                    ret = stream.GetMd5Hash();
                }
            }

            return ret;
        }
    }
}
