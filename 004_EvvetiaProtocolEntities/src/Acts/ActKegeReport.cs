/*
 * Report whose kind defaults to KegeAct, giving the base report's abstract ReportTypes a concrete
 * value that a serializer may still overwrite.
 */
using Evvetia.ProtocolEntities.Enums;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Evvetia.ProtocolEntities.Acts
{
    /// <summary>
    /// Акт станции КЕГЭ
    /// </summary>
    [DataContract, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ActKegeReport : ActReport
    {
        [DataMember]
        public override ReportTypes ReportTypes { get; set; } = ReportTypes.KegeAct;
    }
}
