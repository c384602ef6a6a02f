/*
 * DecryptProccess refreshes the configured list of CD drive names from CdRomService.
 * ExtractVoiceEvvetia then unpacks every .zip in the root of each existing drive with the password
 * from Events, returning the map from archive name to bytes with a state. GetVoiceEvvetia handles
 * a single drive letter: it runs the unpacking on a long-running task and parses each unpacked
 * entry into an EvvetiaHeader through IEvvetiaCreator. It stops collecting after 60 seconds.
 */
using global::Evvetia.Compress.Exceptions;
using Evvetia.Voice.Datasource;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;
using Evvetia.Compress;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Creator;
using Evvetia.Entities.Entity;

namespace Evvetia.Voice.Client.Core.Services
{
    /// <summary>
    /// Reads EVVETIA archives from CD drives, both for decryption and for reading the headers of the
    /// KIMs on a disc.
    /// </summary>
    public class CdRomUtilEvvetiaArchived : CdRomUtilsBase
    {
        public CdRomUtilEvvetiaArchived(IVoiceDatasourceService datasource,
            ILogger logger, IConfigurator configurator)
            :base(datasource,logger, configurator)
        {
        }

        /// <summary>
        /// Unlike the app-data lookup, this takes every .zip in any listed drive root, with no
        /// exam-specific mask. It returns Ok when at least one archive unpacked. Otherwise it
        /// returns BadPassword if any archive rejected the password, else Error, else NoFiles.
        /// </summary>
        private EvvetiaArchiveState ExtractVoiceEvvetia(string[] letters, out Dictionary<string, List<byte[]>> kims)
        {
            var dictionary = new Dictionary<string, List<byte[]>>();
            var state = EvvetiaArchiveState.NoFiles;
            var password = Events.GetPasswordEvvetia();

            // перебираем все файлы в папках буквах

            var allFiles = letters
                .Select(x => new DirectoryInfo(x))
                .Where(x => x.Exists)
                .SelectMany(x => x.GetFiles("*.zip"))
                .ToArray();
            foreach (var fileInfo in allFiles)
            {
                try // claims процесс распаковки
                {
                    var array = CompressFiles.ZipDeCompress(
                        new global::Evvetia.Compress.Items.DecompressArgument()
                        {
                            Source = new global::Evvetia.Compress.Sources.ZipFileSource(fileInfo.FullName),
                            Password = password.Password
                        }).ToList();

                    // Two drives holding archives with the same file name collide on this key. Add
                    // then throws ArgumentException, which the general catch below logs and counts
                    // as Error, and the second archive is left out.
                    dictionary.Add(
                        fileInfo.Name,
                        array.Select(x => x.File).ToList());
                }
                catch (BadPasswordException ex)
                {
                    state = EvvetiaArchiveState.BadPassword;
                }
                catch (Exception e)
                {
                    _logger.Error(e, true);
                    if (state != EvvetiaArchiveState.BadPassword)
                    {
                        state = EvvetiaArchiveState.Error;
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

        /// <summary>
        /// Returns one tuple for each unpacked entry that ReadEvvetia turns into a header, tagged
        /// with its archive's name and Guid.Empty; invalidFiles is always returned empty. noCd
        /// stays true only if it came in true and the drive folder does not exist, so true in with
        /// a present drive gives false out.
        /// </summary>
        protected override IEnumerable<Tuple<string, EvvetiaHeader, Guid>> GetVoiceEvvetia(out IList<string> invalidFiles,
            string letter, ref bool noCd)
        {
            invalidFiles = new List<string>();
            // получить содержимое CD в той мере, в которой получается
            var internalNoCd = noCd;
            var password = Events.GetPasswordEvvetia();

            var result = new List<Tuple<string, EvvetiaHeader, Guid>>();

            var source = new CancellationTokenSource();
            // ограничиваем время на одно считывание CD в 60 секунд
            if (!Task.Factory.StartNew(() =>
            {
                try
                {
                    var dir = new DirectoryInfo(letter);
                    internalNoCd = internalNoCd && !dir.Exists;
                    if (dir.Exists)
                    {
                        foreach (var cdFile in dir.GetFiles("*.zip"))
                        {
                            // An archive that cannot be unpacked or read is skipped without
                            // logging. Only failures outside the per-file loop, such as listing
                            // the folder, reach the logger below.
                            try
                            {
                                // Checked once per archive, so after a timeout the task starts no
                                // new archive; the archive in progress is still unpacked but adds
                                // nothing.
                                if (!source.IsCancellationRequested)
                                {
                                    var array = CompressFiles.ZipDeCompress(
                                        new global::Evvetia.Compress.Items.DecompressArgument()
                                        {
                                            Source = new global::Evvetia.Compress.Sources.ZipFileSource(cdFile.FullName),
                                            Password = password.Password
                                        });
                                    foreach (var evvetia in array)
                                    {
                                        // A creator is resolved for each entry, and entries for
                                        // which ReadEvvetia returns null are skipped.
                                        var creator = AutofacBuilder.Get<IEvvetiaCreator>();
                                        var sourceEvvetia = creator.ReadEvvetia(evvetia.File);
                                        if (sourceEvvetia != null)
                                        {
                                            // The cancellation check sits inside the same lock the
                                            // timeout path takes to cancel. Once Cancel has run,
                                            // no further tuple can reach the list being returned.
                                            lock (result)
                                            {
                                                if (!source.IsCancellationRequested)
                                                {
                                                    result.Add(new Tuple<string, EvvetiaHeader, Guid>(cdFile.Name, sourceEvvetia,Guid.Empty));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // молчим, если ким не прочитан
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    AutofacBuilder.Get<ILogger>().Error(exception, true);
                }
            }, (source).Token, TaskCreationOptions.LongRunning, TaskScheduler.Default).Wait(TimeSpan.FromSeconds(60)))
            {
                // After 60 seconds the wait gives up and requests cancellation. The task keeps
                // running in the background but adds nothing more to result, so the caller gets
                // only the KIMs read so far.
                lock (result)
                {
                    source.Cancel();
                }
            }
            // Copied back whether the wait completed or timed out; on timeout this is whatever the
            // task had set so far.
            noCd = internalNoCd;


            return result;
        }

        public DecryptEvvetiaState DecryptProccess()
        {
            // Refreshes the configurator's drive list before reading it, so the names used are the
            // drives found now.
            AutofacBuilder.Get<IConfigurator>().CdRom.SetCdRom(CdRomService.GetCdRomes().ToArray());

            Dictionary<string, List<byte[]>> kims;
            var result = new DecryptEvvetiaState();

            var letters = AutofacBuilder.Get<IConfigurator>().CdRom.CdRomNames;
            // With no drives, NotExistStorage is returned and Collection is left unset.
            if (letters != null && letters.Any())
            {
                var state = this.ExtractVoiceEvvetia(letters, out kims);
                result.State = state;
                result.Collection = kims;
                return result;
            }

            result.State = EvvetiaArchiveState.NotExistStorage;
            return result;
        }
    }
}
