/*
 * Station client act report that adds main and reserve channel type strings to the shared
 * ActReport fields. The ProtoInclude tag 104 on the base class lets protobuf serialize it through
 * an ActReport reference.
 */
using Evvetia.ProtocolEntities.Enums;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Evvetia.ProtocolEntities.Acts
{
    [DataContract, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ActStationClientReport : ActReport
    {
        /// <summary>
        /// Тип основного канала
        /// </summary>
        [DataMember]
        public string MainChanellType { get; set; }

        /// <summary>
        /// Тип резервного канала
        /// </summary>
        [DataMember]
        public string ReserveChanellType { get; set; }

        /// <summary>
        /// The initializer presets StationClientAct, so new instances need no type assignment.
        /// </summary>
        [DataMember]
        public override ReportTypes ReportTypes { get; set; } = ReportTypes.StationClientAct;
    }
}
