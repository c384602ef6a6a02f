/*
 * Runs one Action at a time on a BackgroundWorker and reports its progress through events.
 * RunProcess raises OnStart and starts the worker, and DoWork records its thread so BreakProcess
 * can abort it. The completion handler raises OnMessage on error and OnComplete unless the run was
 * aborted. WorkerProcessorArg carries an optional WaitingForm, which is passed to OnComplete and
 * OnCancel handlers.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;

namespace Evvetia.Voice.Client.Core.Services
{
    public class WorkerProcessorArg
    {
        public WorkerProcessorArg(WaitingForm waiting)
        {
            WaitForm = waiting;
        }

        public WaitingForm WaitForm { get; private set; }
    }

    public class WorkerProcessor
    {
        private readonly WorkerProcessorArg args;

        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check.
        /// </summary>
        public event Action OnStart = () => { };

        public event Action<WorkerProcessorArg> OnComplete = (a) => { };

        public event Action<WorkerProcessorArg> OnCancel = (a) => { };

        public event Action<String> OnMessage = (a) => { };

        private Thread _thread;

        private BackgroundWorker _worker;

        public WorkerProcessor()
        {
            args = new WorkerProcessorArg(null);
            InitializeBackgroundWorker();
        }
        public WorkerProcessor(WaitingForm waiting)
        {
            args = new WorkerProcessorArg(waiting);
            InitializeBackgroundWorker();
        }

        private void InitializeBackgroundWorker()
        {
            _worker = new BackgroundWorker { WorkerSupportsCancellation = true };
            _worker.DoWork += DoWork;
            _worker.RunWorkerCompleted += ProcessCompleted;
        }

        public Boolean InProgress
        {
            // BackgroundWorker clears IsBusy before raising RunWorkerCompleted, so this is already
            // false inside OnComplete handlers.
            get { return (_worker != null && _worker.IsBusy); }
        }

        /// <summary>
        /// A failed run reports its error through OnMessage. OnComplete, which ends the callers'
        /// waits, is raised only when the run was not cancelled; an abort sets Cancel, which the
        /// worker reports as Cancelled.
        /// </summary>
        private void ProcessCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // An error does not count as cancellation, so OnComplete follows this message.
                OnMessage.Invoke(e.Error.Message);
            }
            if (!e.Cancelled)
            {
                OnComplete.Invoke(args);
            }
        }

        public void BreakProcess()
        {
            if (_thread != null)
            {
                _thread.Abort();
                _thread = null;
            }

            // Raised even when no run is active.
            OnCancel.Invoke(args);
        }

        private void DoWork(Object sender, DoWorkEventArgs e)
        {
            // Stored so BreakProcess can abort this thread from outside.
            _thread = Thread.CurrentThread;
            _thread.IsBackground = true;

            try
            {
                var step = e.Argument as Action;
                if (step != null)
                {
                    // An argument that is not an Action runs nothing and completes as a normal
                    // run.
                    step();
                }
            }
            catch (ThreadAbortException)
            {
                // Setting Cancel makes the worker report Cancelled, and ResetAbort stops the abort
                // from being rethrown at the end of this block.
                e.Cancel = true;
                Thread.ResetAbort();
            }
            finally
            {
                _thread = null;
            }
        }

        /// <summary>
        /// The step is run as an Action with the default value of T, as DoWork runs Actions only.
        /// </summary>
        public void RunProcess<T>(Action<T> step)
        {
            OnStart();
            _worker.RunWorkerAsync(new Action(() => step(default(T))));
        }

        public void RunProcess(Action step)
        {
            OnStart();
            // RunWorkerAsync throws if a run is still in progress, after OnStart has already been
            // raised.
            _worker.RunWorkerAsync(step);
        }
    }
}
