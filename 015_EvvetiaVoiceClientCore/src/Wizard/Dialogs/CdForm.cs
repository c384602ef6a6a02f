/*
 * Runs a CD-ROM drive check inside a dialog. The constructor starts an animated progress strip,
 * plus a background task that waits one second and then looks for the first folder on the disc
 * that holds files, searching depth-first. It opens the smallest file in that folder and reads up
 * to 100 bytes. Results and messages pass through _error and Success and reach the controls on the
 * UI thread via AppManager.Instance.Invoke. A 60000 watchdog marks the check as Error if the task
 * has not completed by then, and the read path and failure branch test for Error so they leave
 * that message in place.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Evvetia.Common.Services;
using Evvetia.Voice.Client.Core.Core;
using Evvetia.Voice.Client.Core.Properties;
using Evvetia.Voice.Client.Core.Services;


namespace Evvetia.Voice.Client.Core.Wizard.Dialogs
{
    public partial class CdForm : Form
    {
        /// <summary>
        /// Set once a result or timeout is shown; the progress loop polls it every 50 ms and leaves
        /// its loop when it is true.
        /// </summary>
        private bool _stopProgress;
        /// <summary>
        /// Holds the success text as well as failure texts; InitCdRom or the watchdog fills it
        /// before it is copied into lbError.
        /// </summary>
        private string _error = string.Empty;
        public CdForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// cdRom serves both as the directory to scan and as the drive name inside every message.
        /// </summary>
        public CdForm(string cdRom) : this()
        {            
            // None means both "still running" and "failed with a message shown"; only the watchdog
            // sets Error.
            Success = SuccessState.None;

            lbError.Visible = false;
            ClearProgressBar();
            RunProgressBar();
            // readerTask is the continuation, not the read itself, so the watchdog's IsCompleted
            // test also covers the UI update.
            var readerTask = TaskPool.RunTask(() =>
                                                    {
                                                        Thread.Sleep(1000);
                                                        return InitCdRom(cdRom);
                                                    }).ContinueWith(t =>
                                                    {
                                                        // None comes back for an empty disc or any caught
                                                        // exception.
                                                        if (t.Result == SuccessState.None)
                                                        {
                                                            AppManager.Instance.Invoke(() =>
                                                                                           {
                                                                                               // Keeps the timeout message if the watchdog has
                                                                                               // already reported Error.
                                                                                               if (Success == SuccessState.Error) return;
                                                                                               lbError.Text = _error;
                                                                                               lbError.Visible = true;
                                                                                               FunllProgressRed();
                                                                                               Success = SuccessState.None;
                                                                                           });
                                                        }
                                                        if (t.Result == SuccessState.Success)
                                                        {
                                                            AppManager.Instance.Invoke(() =>
                                                                                           {
                                                                                               lbError.Text = _error;
                                                                                               lbError.BackColor = Color.Transparent;
                                                                                               lbError.ForeColor = Color.Black;
                                                                                               lbError.Visible = true;
                                                                                               // 457 is the strip's full width from the layout; the
                                                                                               // strip is filled but stays green.
                                                                                               pnProgress.Width = 457;
                                                                                               Success = SuccessState.Success;
                                                                                           });
                                                        }
                                                        // Runs on every outcome, including Error returned by
                                                        // InitCdRom, where nothing else on screen changes.
                                                        _stopProgress = true;
                                                    });
            // If readerTask is still incomplete when this callback runs, the unreadable-disc
            // message replaces whatever is pending and the strip turns red.
            TaskPool.DoneThread(60000, () =>
                {
                    if (!readerTask.IsCompleted)
                    {
                        AppManager.Instance.Invoke(() =>
                            {
                                _error =
                                    string.Format(
                                        "Компакт-диск в приводе CD-ROM {0} не удалось прочитать. Убедитесь, что компакт-диск не повреждён. Если для проверки используется корректный компакт-диск, замените привод CD-ROM или используйте для проведения экзамена другую рабочую станцию.",
                                        cdRom);
                                AppManager.Instance.Invoke(() =>
                                    {
                                        lbError.TextAlign = ContentAlignment.MiddleLeft;
                                    });
                                _stopProgress = true;
                                lbError.Text = _error;
                                lbError.Visible = true;
                                FunllProgressRed();
                                // InitCdRom and the None branch look for this value to avoid
                                // overwriting the timeout message.
                                Success = SuccessState.Error;
                            });
                        
                    }
                });
           
        }

        public SuccessState Success
        {
            get; private set;
        }

        /// <summary>
        /// Success requires a file to be found, opened and read without an exception; an empty disc
        /// or any exception yields None with a matching message and label alignment. Example: if
        /// D:\ has no files but D:\a has some, GetPathFile returns D:\a and its smallest file is
        /// read.
        /// </summary>
        private SuccessState InitCdRom(string cdRom)
        {
            try
            {
                string path = GetPathFile(cdRom);
                string[] files = path == string.Empty ? new string[0] : Directory.GetFiles(path);
                if (files.Length != 0)
                {
                    // First cannot throw here because files is non-empty; ties in length keep
                    // GetFiles order.
                    string target = files.OrderBy(f => new FileInfo(f).Length).First();
                    if (!string.IsNullOrEmpty(target))
                    {
                        if (File.Exists(target))
                        {
                            long len = new FileInfo(target).Length;
                            using (var fileStream = new FileStream(target, FileMode.Open, FileAccess.Read))
                            {
                                // Buffer capped at 100 bytes: a 40-byte file gives 40, a 5 MB file
                                // gives 100, and an empty file gives 0 and still counts as
                                // success. The count Read returns is not checked.
                                byte[] read = new byte[len > 100 ? 100 : len];
                                fileStream.Read(read, 0, read.Length);
                                // The watchdog may have timed out while the file was being read;
                                // returning Error makes both continuation branches do nothing.
                                if (Success == SuccessState.Error)
                                {
                                    return SuccessState.Error;
                                }
                                _error = String.Format("Проверка привода CD-ROM {0} успешно завершена.", cdRom);
                                AppManager.Instance.Invoke(() => {lbError.TextAlign = ContentAlignment.MiddleLeft;});
                                return SuccessState.Success;
                            }
                        }
                    }
                }
                // Reached when no folder anywhere on the disc contains files, or the chosen file
                // no longer exists.
                _error =
                String.Format(
                    "Компакт-диск в приводе CD-ROM {0} пустой. Убедитесь, что компакт-диск не повреждён и содержит данные.",
                    cdRom);
                AppManager.Instance.Invoke(() => { lbError.TextAlign = ContentAlignment.MiddleLeft; });
                return SuccessState.None;
            }
            catch (IOException)
            {
                // IO failures get the multi-line message aligned top-left so its list lines start
                // at the top.
                _error = String.Format(
                    "Проверка привода CD-ROM {0} не пройдена.\n - Проверьте, что привод CD-ROM {0} подключен к компьютеру и драйвер для него установлен корректно.\n - Убедитесь, что в привод CD-ROM {0} вставлен компакт-диск.\n - Убедитесь, что компакт-диск не повреждён и содержит данные.\nЕсли для проверки используется корректный компакт-диск, замените привод CD-ROM или используйте для проведения экзамена другой компьютер.",
                    cdRom);
                AppManager.Instance.Invoke(() => { lbError.TextAlign = ContentAlignment.TopLeft; });
                return SuccessState.None;
            }
            catch (Exception)
            {
                // Same text as the IO case, but aligned middle-left.
                _error = String.Format(
                    "Проверка привода CD-ROM {0} не пройдена.\n - Проверьте, что привод CD-ROM {0} подключен к компьютеру и драйвер для него установлен корректно.\n - Убедитесь, что в привод CD-ROM {0} вставлен компакт-диск.\n - Убедитесь, что компакт-диск не повреждён и содержит данные.\nЕсли для проверки используется корректный компакт-диск, замените привод CD-ROM или используйте для проведения экзамена другой компьютер.",
                    cdRom);
                AppManager.Instance.Invoke(() => { lbError.TextAlign = ContentAlignment.MiddleLeft; });
                return SuccessState.None;
            }
        }

        /// <summary>
        /// Returns path itself if it holds files; otherwise the first subdirectory, in
        /// GetDirectories order, that holds files at any depth; otherwise an empty string.
        /// Exceptions from the directory calls propagate to InitCdRom.
        /// </summary>
        private string GetPathFile(string path)
        {
            if (Directory.GetFiles(path).Length != 0) 
            {
                return path;
            }
            string[] dirs = Directory.GetDirectories(path);
            if (dirs.Length != 0)
            {
                foreach (string dir in dirs)
                {
                    string s = GetPathFile(dir);
                    if (s != string.Empty) return s;
                }
            }
            return string.Empty;
        }

        private void RunProgressBar()
        {
            // Worker loop that asks the UI thread to widen the strip by 3 px every 50 ms until
            // _stopProgress is set.
            TaskPool.WorkItem(() =>
            {
                while (true)
                {
                    if (_stopProgress) return;
                    AppManager.Instance.Invoke(() => { Increment(3); });
                    Thread.Sleep(50);
                }
            });
        }

        /// <summary>
        /// Wraps the strip: from 0 it grows 3 px per tick to 456, then to 459, and the next tick
        /// resets it to 0 and adds 3. One sweep takes about 153 ticks, roughly 7.7 s.
        /// </summary>
        private void Increment(int value)
        {
            if (pnProgress.Width >= 457)
            {
                pnProgress.Width = 0;
            }
            pnProgress.Width += value;
        }

        /// <summary>
        /// Failure look: a full-width red strip.
        /// </summary>
        private void FunllProgressRed()
        {
            pnProgress.Width = 457;
            pnProgress.BackColor = Color.Red;
        }
        /// <summary>
        /// Reset to an empty green strip before the animation starts.
        /// </summary>
        private void ClearProgressBar()
        {
            pnProgress.Width = 0;
            pnProgress.BackColor = Color.LimeGreen; 
        }

        /// <summary>
        /// Only closes the dialog; Success keeps whatever state the check reached.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            Close();
        }

    }
}
