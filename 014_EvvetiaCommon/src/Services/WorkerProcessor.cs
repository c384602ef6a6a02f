/*
 * Runs one background job at a time on a BackgroundWorker and reports it through OnStart,
 * OnComplete and OnCancel. Each RunProcess or RunCircleProcess call takes the locker monitor with
 * TryEnter before starting, so a call made while it is held is logged and the job is not started.
 * ProcessCompleted releases the monitor. A WorkerProcessorArg runs its Step once. A
 * WorkerCircleProcessorArg with IsCircle true repeats Step with a pause of TimeOut milliseconds.
 * The repeats stop when BreakProcess is called or the application exits. BreakProcess sets the
 * stop flag and aborts the running thread.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;

namespace Evvetia.Common.Services
{

    /// <summary>
    /// The one-argument constructor leaves TimeOut at 0 and IsCircle false, so Step runs only once.
    /// </summary>
    public class WorkerCircleProcessorArg : WorkerProcessorArg
    {
        public WorkerCircleProcessorArg(Action step) : base(step)
        {
        }

        public WorkerCircleProcessorArg(Action step, int timeOut, bool isCircle = true) : base(step)
        {
            TimeOut = timeOut;
            IsCircle = isCircle;
        }

        public int TimeOut { get; set; }
        public bool IsCircle { get; set; }
    }

    /// <summary>
    /// Argument for a single run: DoWork calls Step once and finishes.
    /// </summary>
    public class WorkerProcessorArg
    {
        public WorkerProcessorArg(Action step)
        {
            Step = step;
        }

        public Action Step { get; private set; }
    }
    /// <summary>
    /// Обработчик фоновых задач
    /// </summary>
    public class WorkerProcessor
    {
        //Событие начала обработки
        public event Action OnStart = () => { };
        //Событие конца обработки
        public event Action OnComplete = () => { };
        //Событие прерывания
        public event Action OnCancel=()=>{};
        //Событие получения сообщения
        public event Action<string> OnMessage = (a) => { };
        //Обьект синхронизации
        object locker = new object();
        /// <summary>
        /// Конструктор
        /// </summary>
        public WorkerProcessor()
        {
            InitializeBackgroundWorker();
            Application.ApplicationExit += Application_ApplicationExit;
        }
        /// <summary>
        /// Выход из приложения
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Application_ApplicationExit(object sender, EventArgs e)
        {
            // Only the flag is set. A running step is not interrupted, and a repeating job ends at
            // its next check after the current step and pause.
            this._stopWorker = true;
        }

        /// <summary>
        /// Функция инициализации фонового агента
        /// </summary>
        private void InitializeBackgroundWorker()
        {
            _worker = new BackgroundWorker {WorkerSupportsCancellation = true};
            _worker.DoWork += DoWork;
            _worker.RunWorkerCompleted += ProcessCompleted;
        }
        /// <summary>
        /// Если true процесс запущен
        /// </summary>
        public bool InProgress
        {
            get
            {
                // True from RunWorkerAsync until the worker has finished.
                return _worker != null && _worker.IsBusy ;
            }
        }
        /// <summary>
        /// Действия по завершению обработки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProcessCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Releases the monitor taken by the Run methods so a new job can start; any
                // exception from Exit is swallowed. The stop flag is reset so the next run is not
                // skipped by DoWork's first check.
                Monitor.Exit(locker);
                _stopWorker = false;
            }
            catch (Exception)
            {
            }

            // OnComplete is skipped when the run was aborted through BreakProcess. OnCancel
            // reports that case instead, and a failed run, whose error is logged, ends by OnCancel.
            if (e.Error != null)
            {
                Logger.Error(e.Error, true);
                OnCancel();
            }
            else if (!e.Cancelled)
                OnComplete();
        }
        /// <summary>
        /// Метод прерывания задачи
        /// </summary>
        public void BreakProcess()
        {
            // The flag alone would stop a repeating job only at its next check; aborting the
            // thread ends the current Step at once.
            if (InProgress)
                _stopWorker = true;
            if (_thread != null)
            {
                _thread.Abort();
                _thread = null;
            }
            // OnCancel is raised on every call, even when no job was running.
            OnCancel();
        }
        //Сслыка на выполняющий данную задачу поток
        Thread _thread;
        /// <summary>
        /// Метод в котором выполняется процесс обработки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            // A stop requested before the worker thread started ends the run without calling Step.
            if (_stopWorker)
                return;
            // Stored so BreakProcess can abort this thread; it is cleared in finally when the run
            // ends.
            _thread = Thread.CurrentThread;
            try
            {
                while (true)
                {
                    if (_stopWorker)
                        return;
                    var actionArgs = e.Argument as WorkerProcessorArg;

                    // An argument that is not a WorkerProcessorArg ends the run without doing any
                    // work.
                    if (actionArgs == null)
                        return;
                    actionArgs.Step();

                    // A plain WorkerProcessorArg breaks out after one Step, and a circle argument
                    // with IsCircle false returns after one Step. Otherwise the loop sleeps and
                    // starts again. Example: TimeOut 5000 calls Step about every 5 seconds plus
                    // the time Step itself takes.
                    var circleArgs = e.Argument as WorkerCircleProcessorArg;
                    if (circleArgs == null)
                        break;
                    if (!circleArgs.IsCircle)
                        return;
                    Thread.Sleep(circleArgs.TimeOut);
                }
            }
            catch (ThreadAbortException)
            {
                // An abort raised inside Step lands here. e.Cancel makes the completed event
                // report Cancelled, so ProcessCompleted skips OnComplete. ResetAbort stops the
                // abort from propagating past this handler.
                try
                {
                    Monitor.Exit(locker);
                }
                catch (Exception)
                { }
                e.Cancel = true;
                Thread.ResetAbort();
            }
            finally
            {
                _thread = null;
            }


        }
        /// <summary>
        /// Запуск фонового процесса
        /// </summary>
        /// <param name="step"></param>
        public void RunProcess(Action step)
        {
            try
            {
                // TryEnter with no timeout returns at once. False means the monitor is held by
                // another job, so this call is logged, shown in a message box, and the step is not
                // run.
                if (!Monitor.TryEnter(locker))
                {
                    Logger.Error(String.Format("Попытка запуска нескольких процессов RunWorkerAsync {0}", step), false);
                    MessageBox.Show(String.Format("Попытка запуска нескольких процессов RunWorkerAsync {0}", step));
                }
                else
                {
                    OnStart();
                    // The bare action is wrapped in a WorkerProcessorArg so DoWork runs it once.
                    _worker.RunWorkerAsync(new WorkerProcessorArg(step));
                }
            }
            catch (Exception ex)
            {
                // If starting fails after the monitor was taken, it is released here so later runs
                // are not blocked.
                Logger.Error(ex, true);
                Monitor.Exit(locker);
            }
           
        }
        /// <summary>
        /// Запуск фонового процесса
        /// </summary>
        /// <param name="step"></param>
        public void RunProcess(WorkerProcessorArg step)
        {
            try
            {
                if (!Monitor.TryEnter(locker))
                {
                    // Unlike the Action overload, there is no message box. If the argument is a
                    // WorkerCircleProcessorArg, DoWork repeats it.
                    Logger.Error(String.Format("Попытка запуска нескольких процессов RunWorkerAsync {0}", step), false);
                }
                else
                {
                    OnStart();
                    _worker.RunWorkerAsync(step);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, true);
                Monitor.Exit(locker);
            }
           
        }

        /// <summary>
        /// Behaves like RunProcess(WorkerProcessorArg); only the parameter type differs.
        /// </summary>
        public void RunCircleProcess(WorkerCircleProcessorArg step)
        {
            try
            {
                if (!Monitor.TryEnter(locker))
                {
                    Logger.Error(String.Format("Попытка запуска нескольких процессов RunWorkerAsync {0}", step), false);
                }
                else
                {
                    OnStart();
                    _worker.RunWorkerAsync(step);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, true);
                Monitor.Exit(locker);
            }
            
        }

        /// <summary>
        /// Ссылка на обработчик событий
        /// </summary>
        static ILogger Logger
        {
            get
            {
                // The logger is resolved from the container on every access.
                return AutofacBuilder.Get<ILogger>();
            }
        }
        private bool _stopWorker;
        private BackgroundWorker _worker;
    }
}
