/*
 * Report whose kind defaults to PrintAct, giving the base report's abstract ReportTypes a concrete
 * value that a serializer may still overwrite.
 */
using Evvetia.ProtocolEntities.Enums;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Evvetia.ProtocolEntities.Acts
{
    /// <summary>
    /// Акт станции печати
    /// </summary>
    [DataContract, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ActPrintReport : ActReport
    {
        [DataMember]
        public override ReportTypes ReportTypes { get; set; } = ReportTypes.PrintAct;
    }
}
