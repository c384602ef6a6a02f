/*
 * Scanner session list contract, implemented by ActScannerReport and extended by
 * IScanProtocolSession.
 */
using Evvetia.ProtocolEntities.Items;
using System.Collections.Generic;

namespace Evvetia.ProtocolEntities.Interfaces
{
    public interface IScanSession
    {
        List<ScanSessionInfo> ScanSessions { get; set; }
    }
}
