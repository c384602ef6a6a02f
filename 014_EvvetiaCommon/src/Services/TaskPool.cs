/*
 * Helpers for running work off the calling thread: ThreadPool work items, tasks started through
 * Task.Factory.StartNew, dedicated threads, and delayed calls. CreateSingleThread builds a
 * SingelThread worker. Only the RunTask overloads return a Task that callers can wait on or
 * inspect for exceptions; the other helpers give no handle.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Evvetia.Common.Services
{
    public static class TaskPool
    {
        public static void WorkItem(Action action)
        {
            ThreadPool.QueueUserWorkItem(s => action.Invoke());
        }

        public static void WorkItem(Action<object> action, object item)
        {
            ThreadPool.QueueUserWorkItem(s => { action.Invoke(s); }, item);
        }
        public static void WorkItemDo<T>(Action<T> action, T item) where T : class
        {
            ThreadPool.QueueUserWorkItem(s => { action.Invoke(s as T); }, item);
        }
        /// <summary>
        /// Done blocks the caller for time milliseconds and then runs the action on the same
        /// thread. DoneThread does the same wait on a pool thread, so the caller returns at once.
        /// </summary>
        public static void Done(int time, Action action)
        {
            Thread.Sleep(time);
            action.Invoke();
        }

        public static void DoneThread(int time, Action action)
        {
            WorkItem(() =>
            {
                Thread.Sleep(time);
                action.Invoke();
            });
        }
        /// <summary>
        /// Запуск асинхронной задачи в пуле потоков
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public static Task RunTask(Action action)
        {
            return Task.Factory.StartNew(action);
        }
        public static Task RunTask(Action action,CancellationToken token)
        {
            return Task.Factory.StartNew(action,token);
        }
        public static Task RunTask(Action<object> action,object obj)
        {
            return Task.Factory.StartNew(action,obj);
        }
        public static Task<T> RunTask<T>(Func<T> action)
        {
            return Task.Factory.StartNew(action);
        }
        public static Task<T> RunTask<T>(Func<object,T> action,object state)
        {
            return Task.Factory.StartNew(action,state);
        }
        /// <summary>
        /// Запуск отдельного потока
        /// </summary>
        /// <param name="action"></param>
        public static void RunThread(Action action)
        {
            // A background thread does not keep the process alive once the foreground threads have
            // ended.
            new Thread(() => action()) {IsBackground = true}.Start();
        }

        /// <summary>
        /// The default is Queue, so items are handled in the order they were added.
        /// </summary>
        public static SingelThread<T> CreateSingleThread<T>(Action<T> action,SingelThreadType type=SingelThreadType.Queue )
        {
            return new SingelThread<T>(action,type);
        }

        public static void RunThread(Action action,bool isBackground)
        {
            // With isBackground false, the process keeps running until the action returns.
            new Thread(() => action()) {IsBackground = isBackground}.Start();
        }
    }
}
