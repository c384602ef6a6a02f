/*
 * Extends IScanSession's session list with a no-scan reason code and auditoriums.
 */
using Evvetia.ProtocolEntities.Items;

namespace Evvetia.ProtocolEntities.Interfaces
{
    public interface IScanProtocolSession : IScanSession
    {
        int NoScanReason { get; set; }

        ScanAuditoriumInfo[] Auditoriums { get; set; }
    }
}
