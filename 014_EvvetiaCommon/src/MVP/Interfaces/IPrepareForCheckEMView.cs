/*
 * View for preparing a check. Init fills it once with the station type, a region-code-to-name map,
 * codes, paths and a device list. Change events report user edits, and the matching Set methods
 * push results back into the view.
 */
namespace Evvetia.Common.MVP.Interfaces
{
    using System;
    using System.Collections.Generic;

    using Evvetia.Common.Infrastructure.Enums;

    public interface IPrepareForCheckEMView : IView
    {
        void Init(
            StationType stationType,
            Dictionary<int, string> regions,
            int regionCode,
            int stationCode,
            bool isInternet,
            string emPath,
            string keyPath,
            List<string> devicesDataSource,
            string deviceName);

        event Action<int, int> OnStationInfoChanged;

        void SetStationInfo(int regionCode, int stationCode, bool isInternet);

        /// <summary>
        /// OnEMChanged carries no value, unlike the key and device events, which pass a string.
        /// </summary>
        event Action OnEMChanged;

        /// <summary>
        /// SetEm and SetKey take a file name and whether loading it succeeded.
        /// </summary>
        void SetEm(string fileName, bool isSuccess);
        event Action<string> OnKeyChanged;

        void SetKey(string fileName, bool isSuccess);

        event Action<string> OnDeviceChanged;

        void SetDevice(string deviceName);
    }
}
