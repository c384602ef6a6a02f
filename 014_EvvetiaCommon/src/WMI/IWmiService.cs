/*
 * Declares WMI queries and actions: drive, printer and memory lookups, print-job checks and
 * cancellation keyed by document name, device ejection, and an asynchronous computer-info fetch.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Threading.Tasks;
using Evvetia.Common.Infrastructure.Entities;
using Evvetia.Common.Utils;

namespace Evvetia.Common.WMI
{
    public interface IWmiService
    {
        List<string> FindRealCdDrivesLetters();
        WmiPrintJobStatusMask GetPrintJobStatusMask(string documentName);
        bool CancelDocumentPrinting(string documentName);
        IEnumerable<string> FindLocalPrinters(bool onlyNameNotFriendlyNames);
        /// <summary>
        /// Takes a callback that receives a ComputerInfo; when and how often it runs is up to the
        /// implementation.
        /// </summary>
        void Start(Action<ComputerInfo> action);
        bool ExistPrintJob(string documentName);
        int PhysicalMemory();
        Task<ComputerInfo> GetComputerInfo();
        bool EjectDevice(string name);
    }
}
