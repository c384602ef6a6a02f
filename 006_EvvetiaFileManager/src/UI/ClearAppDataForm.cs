/*
 * Runs an obsolete-data cleanup through DeleteFileManager. When shown, it awaits the manager's
 * summary, and if anything can be deleted it reports the count and size and awaits Delete while
 * the manager's progress event moves the bar. Cancel only signals the token given to Delete.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Evvetia.FileManager.UI
{
    /// <summary>
    /// Finds the obsolete data of the manager's repositories and deletes it, showing the progress;
    /// closes by itself when there is nothing to delete or the deletion ends.
    /// </summary>
    public class ClearAppDataForm : Form
    {
        private readonly DeleteFileManager _manager;
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
        private readonly Label _message = new Label { Dock = DockStyle.Top, Height = 60, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ProgressBar _progress = new ProgressBar { Dock = DockStyle.Top, Height = 24 };
        private readonly Button _cancel = new Button { Text = "Отмена", Dock = DockStyle.Bottom, Height = 32 };

        public ClearAppDataForm(DeleteFileManager manager)
        {
            _manager = manager;
            Text = "Удаление устаревших данных";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 140);
            Padding = new Padding(12);
            // Docking lays out the last added control first, so _message sits at the very top,
            // _progress below it and _cancel at the bottom.
            Controls.Add(_cancel);
            Controls.Add(_progress);
            Controls.Add(_message);
            _message.Text = "Поиск устаревших данных...";
            _cancel.Click += (s, e) => _cancellation.Cancel();
            // Paired with the unsubscribe in Dispose so the manager stops calling into a disposed
            // form.
            _manager.OnDeleteProcessChanged += OnDeleteProcessChanged;
        }

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            var summary = await _manager.Calculate();
            if (summary.CanDelete)
            {
                var size = FileSizeConverter.GetFreeSpaceFormat(summary.TotalSize, out var dimension);
                _message.Text = $"{_manager.InfoMessage}{Environment.NewLine}Удаление устаревших данных: {summary.Count} объектов, {size} {dimension}";
                // Maximum is the object count; progress values beyond it are clamped in
                // OnDeleteProcessChanged.
                _progress.Maximum = summary.Count;
                // If Delete throws OperationCanceledException it is swallowed so Close still runs;
                // other exceptions are not caught here.
                try
                {
                    await _manager.Delete(summary, _cancellation.Token);
                }
                catch (OperationCanceledException)
                {
                }
            }
            Close();
        }

        private void OnDeleteProcessChanged(object sender, DeleteEventArgs e)
        {
            // BeginInvoke posts the update to the UI thread whatever thread raises the event;
            // Math.Min keeps the value in range, so Progress 12 with Maximum 10 sets 10.
            BeginInvoke(new Action(() => _progress.Value = Math.Min(e.Progress, _progress.Maximum)));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _manager.OnDeleteProcessChanged -= OnDeleteProcessChanged;
                _cancellation.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
