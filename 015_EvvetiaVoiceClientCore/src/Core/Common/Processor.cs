/*
 * Gives the whole program one shared WorkerProcessor through static members, so any view can
 * start, watch or stop the background process without holding a reference to it. A handler added
 * to or removed from OnStart, OnComplete or OnCancel goes straight to the worker's own event, and
 * InProgress, RunProcess and BreakProcess simply forward.
 */
using System;
using Evvetia.Voice.Client.Core.Services;

namespace Evvetia.Voice.Client.Core.Core.Common
{
    /// <summary>
    /// The background process of the views that run one at a time
    /// </summary>
    public static class Processor
    {
        private static readonly WorkerProcessor Worker = new WorkerProcessor();

        public static event Action OnStart
        {
            add => Worker.OnStart += value;
            remove => Worker.OnStart -= value;
        }

        public static event Action<WorkerProcessorArg> OnComplete
        {
            add => Worker.OnComplete += value;
            remove => Worker.OnComplete -= value;
        }

        public static event Action<WorkerProcessorArg> OnCancel
        {
            add => Worker.OnCancel += value;
            remove => Worker.OnCancel -= value;
        }

        public static bool InProgress => Worker.InProgress;

        public static void RunProcess(Action step) => Worker.RunProcess(step);

        public static void BreakProcess() => Worker.BreakProcess();
    }
}
