/*
 * Serializable type with no members; an instance carries no data when written.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Evvetia.ProtocolEntities.Items
{
    [DataContract, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ScanSessionInfo
    {
    }
}
