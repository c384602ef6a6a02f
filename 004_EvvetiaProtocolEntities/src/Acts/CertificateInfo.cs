using System.Runtime.Serialization;

namespace Evvetia.ProtocolEntities.Acts
{
    /// <summary>
    /// Параметры сертификата, которым был подписан пакет данных акта для отправки в ТКС
    /// </summary>
    [DataContract]
    [ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllPublic)]
    public class CertificateInfo
    {
        /// <summary>
        /// Рег. номер сертификата
        /// </summary>
        [DataMember] public string RegNumber { get; set; }

        /// <summary>
        /// Серийный номер сертификата
        /// </summary>
        [DataMember] public string SerialNumber { get; set; }

        /// <summary>
        /// The certificate thumbprint as a string, serialized in the same way as the other two
        /// identifiers.
        /// </summary>
        [DataMember] public string Thumbprint { get; set; }
    }
}
