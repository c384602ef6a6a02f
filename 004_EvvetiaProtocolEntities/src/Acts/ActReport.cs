using ProtoBuf;
using System;
using Evvetia.ProtocolEntities.Items;
using Evvetia.ProtocolEntities.Interfaces;
using Evvetia.Common.Infrastructure.Entities;
using System.Runtime.Serialization;

namespace Evvetia.ProtocolEntities.Acts
{
    /// <summary>
    /// Базовый класс для различных отчётов работы станций Колибри
    /// </summary>
    [DataContract, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [ProtoInclude(100, typeof(ActKegeReport))]
    [ProtoInclude(101, typeof(ActPrintReport))]
    [ProtoInclude(102, typeof(ActVoiceReport))]
    [ProtoInclude(103, typeof(ActScannerReport))]
    [ProtoInclude(104, typeof(ActStationClientReport))]
    public abstract class ActReport: BaseReport, IPlaceReport
    {
        /// <summary>
        /// Passport of the station that produced the act; it can be null, so read it with care.
        /// </summary>
        [DataMember]
        public Passport Passport { get; set; }


        /// <summary>
        /// Fills IPlaceReport, so any code that only knows the place can handle every act type.
        /// </summary>
        [DataMember]
        public string Place { get; set; }

        /// <summary>
        /// захваченное аудиоустройство
        /// </summary>
        [DataMember]
        public string AudioDevice { get; set; }

        /// <summary>
        /// Хэш пакета акта, записанного на диск или отправленного в ТКС
        /// </summary>
        [DataMember]
        public string CertificatePackageHash { get; set; }

        /// <summary>
        /// Дата формирования пакета акта для отправки в ТКС по ЗКЗ
        /// </summary>
        [DataMember]
        public DateTime? CertificatePackageCreateTime { get; set; }

        /// <summary>
        /// Сертификат, которым был подписан пакет акта для отправки в ТКС
        /// </summary>
        [DataMember]
        public CertificateInfo CertificateInfo { get; set; }
    }
}
