/*
 * Verifies every exported exam folder under a source folder in the background. Execute collects
 * the subfolders, skipping those whose names start with journals or decoded, and hands them to a
 * new SchedulerVerification. It relays the scheduler's progress and total-count events and queues
 * its run on TaskPool. On completion, OnComplete receives the scheduler's results; on failure,
 * OnFaildetComplete fires instead.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Evvetia.Voice.Client.Core.Core.Protokol;
using Evvetia.Common.Services;

namespace Evvetia.Voice.Client.Core.Core.Verification
{
    public class CompareVerification: ICompareVerification
    {
        private readonly string _folder;

        private ISchedulerVerification _scheduler;

        /// <summary>
        /// Events start with empty handlers, so raising them with no subscribers does not throw.
        /// </summary>
        public event Action<IEnumerable<KeyValuePair<Tuple<string, string>, ProtokolState>>> OnComplete = a => { };

        public event Action<int> OnProcess = a => { };

        public event Action<int> OnCommonCount = a => { };

        public event Action OnFaildetComplete = () => { };

        public CompareVerification(string sourceFolder)
        {
            _folder = sourceFolder;
        }

        public void Execute()
        {
            _scheduler = new SchedulerVerification(GetFolders());
            _scheduler.OnComplete += isSuccsess =>
            {
                if (isSuccsess)
                {
                    OnComplete(_scheduler.Result);
                }
                else
                {
                    OnFaildetComplete();
                }
            };
            _scheduler.OnProcess += count => OnProcess(count);
            _scheduler.OnCommonCount += i => OnCommonCount(i);
            TaskPool.WorkItem(_scheduler.ExecuteVerification);
        }

        private string[] GetFolders()
        {
            return
                Directory.GetDirectories(_folder)
                    .Where(f => !new DirectoryInfo(f).Name.StartsWith("journals"))
                    .Where(f => !new DirectoryInfo(f).Name.StartsWith("decoded"))
                    .ToArray();
        }
    }
}
