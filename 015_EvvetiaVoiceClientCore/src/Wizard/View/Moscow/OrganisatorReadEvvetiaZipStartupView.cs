/*
 * Clicking the start button raises OnReadEvvetia and starts a background loop that grows a green
 * progress strip until BreakThread is called. Each width step is sent to the UI thread through
 * AppManager.Instance.Invoke. When the loop ends, ClearProcess empties the strip, resets the stop
 * flag and releases the click lock, so further clicks are ignored until then. Error messages go
 * into a tree that is emptied and hidden whenever the view's visibility changes.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Evvetia.Common.Extensions;
using Evvetia.Common.Services;
using Evvetia.Voice.Client.Core.Properties;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.View.Moscow
{
    public partial class OrganisatorReadEvvetiaZipStartupView : WizardViewBase, IOrganisatorReadEvvetiaZipStartupView
    {
        private bool _breakThread;
        /// <summary>
        /// Blocks a second read and progress loop from starting while one runs; only ClearProcess
        /// releases it.
        /// </summary>
        private readonly ClickLocked _clickLocked = new ClickLocked(false);
        /// <summary>
        /// Steps of 2 px every 50 ms take the strip from 0 to 328 in 164 steps, roughly eight
        /// seconds, before it wraps to 0.
        /// </summary>
        private const int WidthProccess = 328;

        public event Action Next = () => { };
        public event Action Back = () => { };
        public event Action OnReadEvvetia = () => { };
        public event Action OnStart = () => { };

        public OrganisatorReadEvvetiaZipStartupView()
        {
            InitializeComponent();

            Initialization();
        }

        private void Initialization()
        {
            TreeVisual(false);

            btn_KeyUpload.Image = Properties.Resources.StartExam_64;

            lb_errorMessage.Text = string.Empty;

            VisibleChanged += (s, e) =>
            {
                TreeClear();
                TreeVisual(false);
            };
        }

        public void SetupView()
        {
            bt_BackToPassword.Visible = false;
            lbProcess.Width = 0;
        }

        private void btn_KeyUpload_Click(object sender, EventArgs e)
        {
            lb_errorMessage.Text = string.Empty;

            // The lock is taken before OnReadEvvetia is raised, so a click during that handler is
            // ignored.
            if (!_clickLocked.IsLock)
            {
                _clickLocked.Lock();
                TreeClear();
                bt_BackToPassword.Visible = false;
                OnReadEvvetia();
                RunProcess();
            }
        }

        private void bt_BackToPassword_Click(object sender, EventArgs e)
        {
            if (Back != null)
            {
                lb_errorMessage.Text = string.Empty;
                Back();
            }
        }

        private void RunProcess()
        {
            TaskPool.WorkItem(() =>
            {
                // This loop runs off the UI thread, so every control change is sent through
                // Invoke.
                while (!_breakThread)
                {
                    AppManager.Instance.Invoke(() =>
                    {
                        IncrementProcess(2);
                    });

                    Thread.Sleep(50);
                }

                AppManager.Instance.Invoke(ClearProcess);
            });
        }

        private void IncrementProcess(int value)
        {
            // Example: at width 326, adding 2 gives 328, which still fits; at 328, adding 2 gives
            // 330, so the strip restarts at 0.
            if (lbProcess.Width + value <= WidthProccess)
            {
                lbProcess.Width += value;
            }
            else
            {
                lbProcess.Width = 0;
            }
        }

        /// <summary>
        /// Only sets the stop flag; the loop sees it after its current sleep, then runs
        /// ClearProcess.
        /// </summary>
        public void BreakThread(bool breakThread)
        {
            _breakThread = true;
        }

        public void ClearProcess()
        {
            lbProcess.Width = 0;
            // Clearing the flag here lets the next RunProcess loop keep running instead of exiting
            // at once.
            _breakThread = false;
            if (_clickLocked != null)
                _clickLocked.ResetLock();
        }

        public void AddNode(string message)
        {
            this.DoInvoke(() => { treeErrorMessage.Nodes.Add(message); });
        }

        public void TreeVisual(bool visual)
        {
            treeErrorMessage.Visible = visual;
        }

        public void TreeClear()
        {
            treeErrorMessage.Nodes.Clear();
        }
    }

    internal sealed class ClickLocked
    {
        public bool IsLock { get; private set; }

        public void Lock()
        {
            IsLock = true;
        }

        public ClickLocked(bool click)
        {
            IsLock = click;
        }

        public void ResetLock()
        {
            IsLock = false;
        }
    }
}
