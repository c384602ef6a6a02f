/*
 * Finds and unpacks the password-protected archives for the current exam in the EvvetiaSource
 * folder under the roaming application-data folder. DecryptProccess builds a file mask from the
 * auditorium info. ExtractVoiceEvvetia unpacks every matching archive with the password from
 * Events. The resulting map from archive name to file bytes is returned with a state in a
 * DecryptEvvetiaState.
 */
using Evvetia.Common.Infrastructure;
using Evvetia.Voice.Client.Core.Core.Loggers;
using System;
using System.IO;
using System.Linq;

namespace Evvetia.Voice.Client.Core.Services
{
    using System.Collections.Generic;
    public class AppDataEvvetiaArchived
    {
        public AppDataEvvetiaArchived(ILogger logger)
        {
            _logger = logger;
        }

        readonly ILogger _logger;

        /// <summary>
        /// Looks for the current exam's password-protected EVVETIA archives in %AppData%\EvvetiaSource.
        /// </summary>
        public DecryptEvvetiaState DecryptProccess()
        {
            var result = new DecryptEvvetiaState();
            var directory = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "EvvetiaSource");
            var info = Events.GetAuditoriumInfo();
            // The mask is region_subject_date.zip. For example, region 7, subject code 1 and 31
            // Oct 2018 give "07_1_20181031.zip". A wave code of 90 or more puts "*" in place of
            // the region, so archives of every region for that subject and date match.
            var fileName = String.Format(
                "{0}_{1}_{2:yyyyMMdd}.zip",
                info.WaveCode < 90 ? info.AuditoriumInfo.RegionCode.ToString("00") : "*",
                info.SubjectCode.SubjectCode,
                info.ExamDateDate);
            Dictionary<string, List<byte[]>> kims;
            var state = this.ExtractVoiceEvvetia(directory, fileName, out kims);

            // Ok, BadPassword and Error return at once with the collection from
            // ExtractVoiceEvvetia, which is never null. Only NoFiles goes on to the emptiness
            // check below.
            if (state == EvvetiaArchiveState.Ok)
            {
                result.State = EvvetiaArchiveState.Ok;
                result.Collection = kims;
                return result;
            }
            else if (state == EvvetiaArchiveState.BadPassword)
            {
                result.State = EvvetiaArchiveState.BadPassword;
                result.Collection = kims;
                return result;
            }
            else if (state == EvvetiaArchiveState.Error)
            {
                result.State = EvvetiaArchiveState.Error;
                result.Collection = kims;
                return result;
            }
            else if (state == EvvetiaArchiveState.NoFiles)
            {
                result.State = EvvetiaArchiveState.NoFiles;
                result.Collection = kims;
            }

            if (result.Collection == null || !result.Collection.Any())
            {
                result.State = EvvetiaArchiveState.NoFiles;
            }

            return result;
        }

        /// <summary>
        /// Returns Ok as soon as at least one archive unpacked, even if others failed. Otherwise it
        /// returns BadPassword, Error or NoFiles. NoFiles means the folder is missing, nothing
        /// matched, or only ArgumentExceptions occurred. kims is never null.
        /// </summary>
        private EvvetiaArchiveState ExtractVoiceEvvetia(string directory, string fileMask, out Dictionary<string, List<byte[]>> kims)
        {
            var dictionary = new Dictionary<string, List<byte[]>>();
            var state = EvvetiaArchiveState.NoFiles;
            var password = Events.GetPasswordEvvetia();
            var info = new DirectoryInfo(directory);
            if (info.Exists)
            {
                // Only the top folder is searched, and the "*" in the mask acts as a file-system
                // wildcard here.
                var allFiles = info.GetFiles(fileMask, SearchOption.TopDirectoryOnly);

                foreach (var fileInfo in allFiles)
                {
                    try // claims процесс распаковки
                    {
                        var array = global::Evvetia.Compress.CompressFiles.ZipDeCompress(
                            new global::Evvetia.Compress.Items.DecompressArgument()
                            {
                                Source = new global::Evvetia.Compress.Sources.ZipFileSource(fileInfo.FullName),
                                Password = password.Password
                            }).ToList();

                        // Entries are keyed by archive file name, and each value holds the
                        // unpacked entries' bytes in the order ZipDeCompress yields them. An
                        // ArgumentException from this try block is dropped silently: the archive
                        // is left out and the state stays as it was.
                        dictionary.Add(
                            fileInfo.Name,
                            array.Select(x => x.File).ToList());
                    }

                    catch (ArgumentException)
                    { }
                    catch (global::Evvetia.Compress.Exceptions.BadPasswordException ex)
                    {
                        state = EvvetiaArchiveState.BadPassword;
                    }
                    catch (Exception e)
                    {
                        // Other failures are logged. Error is recorded only when no archive has
                        // yet rejected the password, so BadPassword wins whichever order the
                        // failures come in.
                        _logger.Error(e, true);
                        if (state != EvvetiaArchiveState.BadPassword)
                        {
                            state = EvvetiaArchiveState.Error;
                        }
                    }
                }
            }

            if (dictionary.Count > 0)
            {
                kims = dictionary;
                return EvvetiaArchiveState.Ok;
            }

            kims = new Dictionary<string, List<byte[]>>();

            return state;
        }
    }
}
