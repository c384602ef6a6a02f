/*
 * Searches every detected optical drive for voice files and writes the outcome to the journal.
 * ReadEvvetia rebuilds the configured drive list, hands each drive name to the abstract
 * GetVoiceEvvetia, and merges the found and invalid files from all drives. A separate helper reads
 * file headers from a Training folder under the application directory. The configurator's CdRom
 * settings are shared state: each ReadEvvetia call clears CurrentCd and replaces the drive list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Entities.Entity;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Creator;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Datasource.Loggers;

namespace Evvetia.Voice.Client.Core.Services
{
    public abstract class CdRomUtilsBase : ICdRomUtils
    {
        protected readonly IVoiceDatasourceService _datasource;
        protected readonly ILogger _logger;
        protected readonly IConfigurator _configurator;
        public CdRomUtilsBase(IVoiceDatasourceService datasource, ILogger logger,
            IConfigurator configurator)
        {
            _datasource = datasource;
            _logger = logger;
            _configurator = configurator;
        }

        /// <summary>
        /// Keeps only files whose header could be read; any exception discards the partial list and
        /// returns an empty sequence.
        /// </summary>
        protected IEnumerable<Tuple<string, EvvetiaHeader>> GetEvvetia()
        {
            // When WaveCode is 90 or below the path is null, so the DirectoryInfo constructor
            // throws and the catch returns an empty sequence.
            var pathDir = Events.GetAuditoriumInfo().WaveCode > 90
                ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Training")
                : null;
            var lt = new List<Tuple<string, EvvetiaHeader>>();
            try
            {
                var d = new DirectoryInfo(pathDir);
                foreach (var fi in d.GetFiles())
                {
                    var evvetia = AutofacBuilder.Get<IEvvetiaCreator>().ReadVoiceHeader(fi);
                    if (evvetia != null)
                        lt.Add(new Tuple<string, EvvetiaHeader>(fi.Name, evvetia.EvvetiaHeader));
                }

                return lt;
            }
            catch (Exception)
            {
                return Enumerable.Empty<Tuple<string, EvvetiaHeader>>();
            }
        }

        public IEnumerable<Tuple<string, EvvetiaHeader, Guid>> ReadEvvetia(out List<string> invalidFiles, out bool noCd)
        {
            // noCd starts true and each drive call can only clear it, so it ends true only when no
            // drive root existed.
            noCd = true;
            invalidFiles = new List<string>();
            _configurator.CdRom.CurrentCd = null;
            var res = new List<Tuple<string, EvvetiaHeader, Guid>>();
            // The drive list is refilled from the drives detected now, so the loop below sees only
            // this call's drives.
            _configurator.CdRom.SetCdRom(CdRomService.GetCdRomes().ToArray());
            foreach (var letter in _configurator.CdRom.CdRomNames)
            {
                // Found files from each drive are appended to res, and that drive's invalid names
                // are appended to invalidFiles.
                res.AddRange(GetVoiceEvvetia(out var invFiles, letter, ref noCd));
                invalidFiles.AddRange(invFiles);
                // res accumulates across drives, so once one drive yields files every later drive
                // also gets a journal entry; with drives D and E and files only on D, both are
                // journaled.
                if (res.Any())
                    _datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.EvvetiaReadOnComputer, letter.ToDriveName()));
            }

            // The not-found entry is written only when no drive produced either a valid or an
            // invalid file.
            if (!res.Any() && !invalidFiles.Any())
                _datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.EvvetiaReadOnComputer, @"CD с КИМ не найден"));


            return res;
        }

        /// <summary>
        /// Implementations scan one drive name, report invalid file names through invalidFiles, and
        /// may clear noCd but must not set it back to true.
        /// </summary>
        protected abstract IEnumerable<Tuple<string, EvvetiaHeader, Guid>> GetVoiceEvvetia(out IList<string> invalidFiles,
            string letter, ref bool noCd);
    }
}
