using Evvetia.ProtocolEntities.Enums;
using Evvetia.ProtocolEntities.Interfaces;
using Evvetia.ProtocolEntities.Items;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evvetia.ProtocolEntities.Acts
{
    /// <summary>
    /// Акт для станции сканера
    /// </summary>
    [DataContract, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ActScannerReport : ActReport, IScanSession
    {
        /// <summary>
        /// список настроек для сессий сканера
        /// </summary>
        [DataMember]
        public List<ScanSettingInfo> ScanSettings { get; set; }

        /// <summary>
        /// список сессий сканера
        /// </summary>
        [DataMember]
        public List<ScanSessionInfo> ScanSessions { get; set; }

        /// <summary>
        /// Each subclass overrides the type with its own default, so new objects name their act
        /// kind before they are serialized.
        /// </summary>
        [DataMember]
        public override ReportTypes ReportTypes { get; set; } = ReportTypes.ScannerAct;
    }
}
