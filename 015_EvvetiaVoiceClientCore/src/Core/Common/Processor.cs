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

        public static bool InProgress => Worker.InProgress;

        public static void RunProcess(Action step) => Worker.RunProcess(step);

        public static void BreakProcess() => Worker.BreakProcess();
    }
}
