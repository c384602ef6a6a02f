/*
 * Checks a set of exam folders in parallel and collects one result per verifiable folder.
 * ExecuteVerification first reports the folder count. It then either runs one task over all
 * folders and reports completion from its continuation, or starts one task per processor and
 * blocks until all finish. Each task hashes folders through its own CompareHash and
 * Md5Verification, appends results to a shared list under a lock, and reports progress per folder.
 * Failures are logged and end in OnComplete(false).
 */
using System;
using System.Collections.Generic;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Services;
using Evvetia.Voice.Client.Core.Core.Protokol;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evvetia.Common;

namespace Evvetia.Voice.Client.Core.Core.Verification
{
    public sealed class SchedulerVerification: ISchedulerVerification
    {
        private readonly string[] _foders;
        /// <summary>
        /// Shared by all worker tasks and written only through AddResult under _locked.
        /// </summary>
        private readonly List<KeyValuePair<Tuple<string,string>,ProtokolState>> _results = new List<KeyValuePair<Tuple<string, string>, ProtokolState>>();
        private readonly object _locked = new object();

        public event Action<bool> OnComplete = a => { };

        public event Action<int> OnProcess = a => { };

        public event Action<int> OnCommonCount = a => { };

        public SchedulerVerification(string[] folders)
        {
            _foders = folders;
        }

        public void ExecuteVerification()
        {
            OnCommonCount(_foders.Length);
            // One sequential task is used only when there are fewer folders than processors. With
            // 4 processors and 3 folders this path is taken; with 4 and 4 the parallel one is.
            // This path returns at once and raises OnComplete from the continuation.
            if (Environment.ProcessorCount > _foders.Length)
            {
                ExecuteVerification(0, 1).ContinueWith(t =>
                                                       {
                                                           // Any status other than Faulted, Canceled included,
                                                           // counts as success. A fault logs each inner
                                                           // exception and shows no message box.
                                                           if (t.Status == System.Threading.Tasks.TaskStatus.Faulted)
                                                           {
                                                               foreach (var e in t.Exception.InnerExceptions)
                                                               {
                                                                   AutofacBuilder.Get<Evvetia.Common.Infrastructure.ILogger>().Error(e, true);
                                                               }
                                                                   OnComplete(false);
                                                           }
                                                           else
                                                           {
                                                               OnComplete(true);
                                                           }
                                                       });
                return;
            }
                
            var i = 0;
            var tasks = new System.Threading.Tasks.Task[Environment.ProcessorCount];
            // Stride split, where i++ passes the index before incrementing. With 4 processors and
            // 10 folders, task 0 takes folders 0, 4 and 8, task 1 takes 1, 5 and 9, and task 3
            // takes 3 and 7.
            while (i < Environment.ProcessorCount)
            {
                tasks[i] = ExecuteVerification(i++, Environment.ProcessorCount);
            }

            try
            {
                // WaitAll blocks the calling thread and wraps task failures in an
                // AggregateException.
                System.Threading.Tasks.Task.WaitAll(tasks);
                OnComplete(true);
            }
            catch (Exception ex)
            {
                AutofacBuilder.Get<Evvetia.Common.Infrastructure.ILogger>().Error(ex, true);
                // The message box appears only when the first inner exception, or its base
                // exception, reports a missing directory or file; other failures are only logged.
                if (ex.InnerException is DirectoryNotFoundException 
                    || ex.InnerException.GetBaseException() is DirectoryNotFoundException 
                    || ex.InnerException.GetBaseException() is FileNotFoundException)
                {
                    MessageBox.Show("В процессе проверки экспорта произошла ошибка. Связь с флеш накопителем была потеряна. Проверьте флешку и повторите формирование сопроводительного бланка.",
                        "Внимание",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                }

                OnComplete(false);
            }
        }

        private System.Threading.Tasks.Task ExecuteVerification(int index, int step)
        {
            return TaskPool.RunTask(() =>
                                    {
                                        // Each task creates its own Md5Verification, so no MD5
                                        // object is shared between threads; using disposes the
                                        // CompareHash when the task ends.
                                        using (var compare = new CompareHash(new Md5Verification()))
                                        {
                                            for (var i = index; i < _foders.Length; i = i + step)
                                            {
                                                if (i < _foders.Length)
                                                {
                                                    if (Directory.GetFiles(_foders[i], "*.hash").Length > 0)
                                                    {
                                                        // Only the first .hash file is used. GetFiles
                                                        // returns paths that already include the folder, and
                                                        // Path.Combine returns a rooted second path
                                                        // unchanged.
                                                        var fileVerify = Directory.GetFiles(_foders[i], "*.hash").First();
                                                        if (File.Exists(Path.Combine(_foders[i], fileVerify)))
                                                        {
                                                            compare.Execute(Directory.GetFiles(_foders[i]));
                                                            var result =
                                                                compare.Compare(
                                                                    fileVerify);
                                                            AddResult(result);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A folder without a protocol but with .xd files is
                                                        // reported with state None and the same text as
                                                        // ProtocolVerification.FileErrorString. Folders with
                                                        // neither produce no result.
                                                        if (Directory.GetFiles(_foders[i], "*.xd").Length > 0)
                                                        {
                                                            AddResult(
                                                                new KeyValuePair<Tuple<string, string>, ProtokolState>(
                                                                    new Tuple<string, string>(new DirectoryInfo(_foders[i]).Name
                                                                        , "Невозможно произвести проверку целостности записанных файлов. Повторите, пожалуйста, экспорт с данной станции записи."),
                                                                    ProtokolState.None));
                                                        }
                                                    }

                                                    // Progress advances by one for every folder in the
                                                    // stride, whether or not it produced a result.
                                                    OnProcess(1);
                                                }
                                            }
                                        }
                                    });
        }

        private void AddResult(KeyValuePair<Tuple<string, string>, ProtokolState> value)
        {
            lock (_locked)
            {
                _results.Add(value);
            }
        }

        /// <summary>
        /// Returns the live list, not a copy; it is complete once OnComplete(true) has been raised.
        /// </summary>
        public IEnumerable<KeyValuePair<Tuple<string, string>, ProtokolState>> Result
        {
            get { return _results; }
        }
    }
}
