/*
 * Copies the listed machine details of a ComputerInfo, such as name, processor, memory, OS and
 * screen size, into a freshly created ComputerInfo and returns that new object.
 */
using Evvetia.Common.Infrastructure.Entities;
using System;

namespace Evvetia.Common.Utils
{
    public static class ComputerInfoExt
    {
        public static ComputerInfo ToFederalReport(this ComputerInfo computerInfo)
        {
            // A null source throws ArgumentException carrying the parameter name, not
            // ArgumentNullException.
            if (computerInfo == null)
            {
                throw new ArgumentException("параметр не может быть null", nameof(computerInfo));
            }
            // Because a new object is returned, setting properties on the result leaves the
            // caller's instance unchanged.
            return new ComputerInfo
            {
                ComputerName = computerInfo.ComputerName,
                Processor = computerInfo.Processor,
                Cores = computerInfo.Cores,
                CoresOS = computerInfo.CoresOS,
                Memory = computerInfo.Memory,
                Os = computerInfo.Os,
                Architecture = computerInfo.Architecture,
                PhysicalMemoryFree = computerInfo.PhysicalMemoryFree,
                ScreenWidth = computerInfo.ScreenWidth,
                ScreenHeight = computerInfo.ScreenHeight,
                IsAdminAccountType = computerInfo.IsAdminAccountType
            };
        }
    }
}
