/*
 * Scans the root of one drive for voice files on a worker task, keeping files whose header
 * validates as voice and recording the rest as invalid. It supplies the per-drive step that the
 * base class calls once for each drive name. The calling thread waits up to 3600 seconds for the
 * scan and then requests cancellation, which stops the loop from reading further files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Evvetia.Common.Infrastructure;
using Evvetia.Entities.Entity;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Creator;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Wizard.Configuration;

namespace Evvetia.Voice.Client.Core.Services
{
    public class CdRomUtils : CdRomUtilsBase
    {
        private readonly IEvvetiaCreator _cryptoEvvetia;

        public CdRomUtils(IVoiceDatasourceService datasource, ILogger logger,
            IConfigurator configurator, IEvvetiaCreator cryptoEvvetia) : base(datasource, logger, configurator)
        {
            _cryptoEvvetia = cryptoEvvetia;
        }

        protected override IEnumerable<Tuple<string, EvvetiaHeader, Guid>> GetVoiceEvvetia(out IList<string> invalidFiles,
            string letter, ref bool noCd)
        {
            var result = new List<Tuple<string, EvvetiaHeader, Guid>>();
            var di = new DirectoryInfo(letter);
            IList<string> innerInvalidFiles = new List<string>();
            // The task uses local copies because ref and out parameters cannot be captured in a
            // lambda; they are copied back after the wait.
            var innerNoCd = noCd;
            var source = new CancellationTokenSource();
            const int evvetiaRuning = 3600;
            var task = Task.Factory.StartNew(() =>
            {
                try
                {
                    // The caller passes noCd by ref across all drives starting from true, so it
                    // stays true only while no drive root seen so far existed; one existing root
                    // makes it false from then on.
                    innerNoCd = innerNoCd && !di.Exists;
                    if (di.Exists)
                    {
                        foreach (var fi in di.GetFiles())
                        {
                            if (!source.IsCancellationRequested)
                            {
                                var voiceEvvetia = _cryptoEvvetia.ReadVoiceHeader(fi);
                                // A file is accepted only when its header can be read and its
                                // validation key equals the voice constant; otherwise, including
                                // when the header is null, its name goes to the invalid list.
                                if (voiceEvvetia != null && voiceEvvetia.EvvetiaHeader.ValidationKey == EvvetiaValidationConst.Voice)
                                {
                                    var guid = Guid.Empty;
                                    // The Guid is taken from the parent folder name only when
                                    // Events.IsInternet() returns true; otherwise, or when the
                                    // name does not parse, Guid.Empty is kept.
                                    if (Events.IsInternet())
                                        Guid.TryParse(di.Parent.Name, out guid);
                                    result.Add(new Tuple<string, EvvetiaHeader, Guid>(fi.Name, voiceEvvetia.EvvetiaHeader, guid));
                                }
                                else
                                {
                                    innerInvalidFiles.Add(fi.Name);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged, and files collected before the failure are still
                    // returned.
                    AutofacBuilder.Get<ILogger>().Error(ex, true);
                }
            }, source.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);

            // Cancellation is checked once per file, so after the timeout the remaining files are
            // skipped rather than a read being interrupted.
            if (!task.Wait(TimeSpan.FromSeconds(evvetiaRuning))) source.Cancel();

            noCd = innerNoCd;
            invalidFiles = innerInvalidFiles;
            return result;
        }
    }
}
