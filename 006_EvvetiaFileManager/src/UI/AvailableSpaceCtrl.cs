/*
 * Shows the system drive's free space. It turns the text red with ErrorComment when the space is
 * below RequiredSpace, and uses SuccessComment otherwise. Start runs a background loop that
 * refreshes once a minute. Each refresh is posted to the SynchronizationContext captured at
 * construction, so the labels change on the UI thread. Stop cancels the loop's token.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Evvetia.Common.Infrastructure;

namespace Evvetia.FileManager.UI
{
    public partial class AvailableSpaceCtrl : UserControl
    {
        private readonly SynchronizationContext _synchronizationContext;
        private CancellationTokenSource _cts;

        public AvailableSpaceCtrl()
        {
            InitializeComponent();
            _cts = new CancellationTokenSource();
            // The control must be constructed on the UI thread. Otherwise Current is null and
            // every refresh throws on Post.
            _synchronizationContext = SynchronizationContext.Current;
        }

        public ILogger Logger { get; set; }

        [Category("Appearance")]
        [DefaultValue(500 * 1024 * 1024)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public long? RequiredSpace
        {
            get => _requiredSpace;
            // Assigning null resets the value to 500 MiB (524,288,000 bytes) through a second pass
            // of this setter, so the value is never null.
            set
            {
                if (value.HasValue)
                {
                    _requiredSpace = value;
                }
                else
                    RequiredSpace = 500 * 1024 * 1024;
            }
        } private long? _requiredSpace = 500 * 1024 * 1024;

        [Category("Appearance")]
        [DefaultValue("")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string SuccessComment { get; set; }

        [Category("Appearance")]
        [DefaultValue("")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string ErrorComment { get; set; }

        public DriveInfo Drive { get; set; }

        public bool IsStarted { get; private set; }

        /// <summary>
        /// A cancelled source is replaced so Start works again after Stop. Calling Start twice
        /// without Stop runs two loops on the same token.
        /// </summary>
        public void Start()
        {
            IsStarted = true;

            if (_cts.IsCancellationRequested)
                _cts = new CancellationTokenSource();
            var token = _cts.Token;

            // The first refresh happens right away. Thread.Sleep is not interrupted by Stop, so a
            // loop ends up to a minute after cancellation.
            Task.Factory.StartNew(t =>
            {
                Logger?.Info("Start to check available space.");

                while (!token.IsCancellationRequested)
                {
                    Calculate();

                    Thread.Sleep(TimeSpan.FromMinutes(1));
                }
            }, token);
        }

        private void Calculate()
        {
            _synchronizationContext.Post(state =>
            {
                // This runs on the UI thread, so the drive query happens there too. The Drive
                // property is not consulted; the system drive is always used.
                var rootPathOfSystemPath = Evvetia.Common.Utils.SystemDiscManager.SystemDriveRoot;
                var drive = new DriveInfo(rootPathOfSystemPath);

                lblSystemDisk.Message = drive.Name;
                var SpcPower = FileSizeConverter.GetFreeSpaceFormat(drive.AvailableFreeSpace, out string dimension);

                lblAvailable.Message = $"{SpcPower} {dimension}";

                // Example: 400 MiB free against the 500 MiB default shows red with ErrorComment.
                if (drive.AvailableFreeSpace < RequiredSpace)
                {
                    lblAvailable.ForeColor = Color.Red;
                    lblComment.Text = $"({ErrorComment})";
                    lblComment.ForeColor = Color.Red;
                }
                else
                {
                    lblAvailable.ForeColor = SystemColors.ControlText;
                    lblComment.Text = $"({SuccessComment})";
                    lblComment.ForeColor = SystemColors.ControlText;
                }
            }, null);
        }

        public void Stop()
        {
            Logger?.Info("Stop to check available space.");

            // Cancellation only stops further refreshes. A refresh already posted still updates
            // the labels.
            _cts.Cancel();
            IsStarted = false;
        }

        private void AvailableSpaceCtrl_Load(object sender, EventArgs e)
        {

        }
    }
}
