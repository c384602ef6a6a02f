/*
 * Decides whether the machine has a network connection by inspecting local interfaces, without
 * sending any packet. The first interface that is Up and has a non-zero gateway is logged,
 * journaled as InternetConnected, and makes DetectInternet return true.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Loggers;

namespace Evvetia.Voice.Client.Core.Services
{
    public class PingService
    {
        private readonly ILogger _logger;
        private readonly IVoiceDatasourceService _datasource;

        public PingService(ILogger logger, IVoiceDatasourceService datasource)
        {
            _logger = logger;
            _datasource = datasource;
        }

        public Boolean DetectInternet()
        {
            foreach (var item in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (item.GetIPProperties()
                    .GatewayAddresses.Any(g => g.Address.ToString() != "0.0.0.0")
                    && item.OperationalStatus.ToString()
                        .Equals("Up", StringComparison.InvariantCultureIgnoreCase))
                {
                    _logger.Error("Найдено сетевое подключение", false);
                    _logger.Error("Наименование: " + item.Description, false);
                    _logger.Error("Статус: " + item.OperationalStatus.ToString(), false);
                    // Speed is in bits per second, so 100,000,000 becomes 100, and 10,000,000
                    // becomes 010 under the #,000 format.
                    _logger.Error("Скорость: " + (item.Speed / 1000000).ToString("#,000") + " Mbps", false);
                    _datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.InternetConnected, item.Description));
                    return true;
                }
            }

            // Also returned when no interface exists or none has a usable gateway.
            return false;
        }
    }
}
