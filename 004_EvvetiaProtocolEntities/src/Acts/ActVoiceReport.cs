using Evvetia.ProtocolEntities.Enums;
using Evvetia.ProtocolEntities.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Evvetia.ProtocolEntities.Acts
{
    /// <summary>
    /// Voice act with a full audio archive; it is registered in ActReport under ProtoInclude tag
    /// 102, and that tag must not change once data is stored.
    /// </summary>
    [DataContract, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ActVoiceReport : ActReport, IFullPackageActReport
    {
        /// <summary>
        /// Имя файла, содержащего полный архив (rar) звукозаписи ГЗ
        /// в формате Opus 160kbps
        /// </summary>
        [DataMember]
        public string FullPackageFileName { get; set; }

        /// <summary>
        /// Дата загрузки полного архива (rar) в базу данных
        /// </summary>
        [DataMember]
        public DateTime? FullPackageLoadDate { get; set; }

        /// <summary>
        /// Хэш содержимого поля FullPackageFileName
        /// </summary>
        [DataMember]
        public string FullPackageFileHash { get; set; }

        /// <summary>
        /// Defaults to VoiceAct; all members are public, so protobuf-net includes them through
        /// ImplicitFields.AllPublic.
        /// </summary>
        [DataMember]
        public override ReportTypes ReportTypes { get; set; } = ReportTypes.VoiceAct;
    }
}
