/*
 * Static helpers for running actions off the calling thread, reacting to fatal exceptions with a
 * dialog followed by exit or restart, checking free disk space and showing an error dialog.
 * AsyncSave and AsyncRun both queue work on the thread pool, while AsyncRunLong starts its own
 * thread.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Evvetia.Common.AutofacImpl;
using Evvetia.Voice.Client.Core.Core.Common.AppEnvironments;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Datasource;

namespace Evvetia.Voice.Client.Core.Services
{
    public static class EnvironmentService
    {
        public static void AsyncSave(Action action)
        {
            AsyncCompute(action);
        }

        /// <summary>
        /// The null check runs on the calling thread, so a null action throws to the caller before
        /// anything is queued.
        /// </summary>
        private static void AsyncCompute(Action action)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            ThreadPool.QueueUserWorkItem(state => action());
        }

        public static void AsyncRun(Action action)
        {
            AsyncCompute(action);
        }

        /// <summary>
        /// A dedicated thread keeps a long action off the thread pool, and IsBackground lets the
        /// process end without waiting for it.
        /// </summary>
        public static void AsyncRunLong(Action action)
        {
            new Thread(() =>
                {
                    action();
                })
                {
                    IsBackground = true
                }.Start();
        }

        /// <summary>
        /// Only two exception types get a reaction, and any other is ignored. A missing file exits
        /// the application. A damaged database asks the user, then either deletes the database file
        /// and restarts or exits.
        /// </summary>
        public static void FilterException(Exception exceptionFileter)
        {
            if (exceptionFileter is FileNotFoundException)
            {
                MessageBox.Show("Критическая ошибка, приложение будет закрыто", "Критическая ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
            if (!(exceptionFileter is FailDatabaseException))
                return;
            if (MessageBox.Show("Файл базы данных поврежден. Перезапустить приложения?", "Ошибка файла базы данных", MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK)
            {
                AutofacBuilder.Get<IVoiceDatasourceService>().RemoveDbFile();
                AutofacBuilder.Get<IAppEnvironment>().Restart();
            }
            else
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// The comparison is strict, so free space exactly equal to the request returns false.
        /// </summary>
        public static bool IsAvailableOnDrive(DriveInfo drive, long space)
        {
            return drive.AvailableFreeSpace > space;
        }

        public static void ErrorDialog(string message)
        {
            new ErrorDialog(message).ShowDialog();
        }
    }
}
