/*
 * Contract that exposes a settable list of RegisteredSoftware entries on implementing reports.
 */
using Evvetia.ProtocolEntities.Items;
using System.Collections.Generic;

namespace Evvetia.ProtocolEntities.Interfaces
{
    public interface IRegisteredSoftwares
    {
        List<RegisteredSoftware> RegisteredSoftwares { get; set; }
    }
}
