/*
 * Watches drives by polling: every two seconds the root folders of the drives that are ready are
 * compared with the previous set. Each drive that left is reported with false and each new one
 * with true through OnVolumeChange, and then OnUsbChange is raised once. The handlers run on a
 * thread-pool thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Evvetia.Common.WMI;

namespace Evvetia.Voice.Client.Core.Services
{
    /// <summary>
    /// Подключение и отключение дисков (флеш-накопителей). Диски сверяются раз в две секунды;
    /// каждое изменение дает OnVolumeChange по диску и одно OnUsbChange. События принтеров не
    /// используются станцией.
    /// </summary>
    public class WMIEvents : IWMIEvents, IDisposable
    {
        private readonly Timer _timer;
        private HashSet<string> _drives;

        public WMIEvents()
        {
            _drives = GetDrives();
            // The first check comes two seconds after construction, then one every two seconds
            // until Dispose.
            _timer = new Timer(_ => Check(), null, 2000, 2000);
        }

        public event Action OnUsbChange;
        public event Action<IEnumerable<string>> OnPrinters;
        public event EventHandler<WmiEventArrivedEventArgs> OnPrintingChangeStatus;
        public event Action<string, bool> OnVolumeChange;

        private static HashSet<string> GetDrives() =>
            new HashSet<string>(DriveInfo.GetDrives().Where(d => d.IsReady).Select(d => d.RootDirectory.FullName));

        private void Check()
        {
            var drives = GetDrives();
            // If E:\ appears and nothing leaves, added is [E:\], so one OnVolumeChange("E:\",
            // true) and one OnUsbChange follow; an unchanged set raises nothing.
            var removed = _drives.Except(drives).ToList();
            var added = drives.Except(_drives).ToList();
            _drives = drives;
            if (removed.Count + added.Count == 0)
                return;
            removed.ForEach(d => OnVolumeChange?.Invoke(d, false));
            added.ForEach(d => OnVolumeChange?.Invoke(d, true));
            OnUsbChange?.Invoke();
        }

        public void Dispose() => _timer.Dispose();
    }
}
