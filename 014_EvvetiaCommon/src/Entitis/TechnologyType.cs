/*
 * Station technologies, each with a Russian Description for display. A TechnologyTypeAttribute
 * tags a member with its client kind: EGE, OGE_Msk or Omega; Notselected and KEGETrenning carry no
 * tag. Values are explicit and not contiguous, and several pairs sit exactly 100 apart: 8 and 108,
 * 10 and 110, 11 and 111. With DataContract serialization, an EnumMember without a Value writes
 * the member name. Renaming a member therefore changes the serialized text, while changing a
 * number changes the stored numeric value.
 */
namespace Evvetia.Common.Entitis
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [Serializable]
    public enum TechnologyType
    {
        /// <summary>
        /// Zero is the enum default, so an unset field reads as Notselected.
        /// </summary>
        [Description("Технология не указана")]
        [EnumMember]
        Notselected = 0,

        [Description("Устная часть (Брайль)")]
        [EnumMember]
        [TechnologyTypeAttribute(TechnologyTypeAttribute.ClientType.EGE)]
        Voice6 = 6,
        [Description("Печать ЭМ (Доставка по сети)")]
        [EnumMember]
        [TechnologyTypeAttribute(TechnologyTypeAttribute.ClientType.EGE)]
        FullPackages = 7,
        [Description("Устная часть (Доставка по сети)")]
        [EnumMember]
        [TechnologyTypeAttribute(TechnologyTypeAttribute.ClientType.EGE)]
        VoicePackage = 8,
        [Description("КЕГЭ (Доставка по сети)")]
        [EnumMember]
        [TechnologyTypeAttribute(TechnologyTypeAttribute.ClientType.EGE)]
        KEGEPackage = 10,
        [Description("КЕГЭ (Брайль)")]
        [EnumMember]
        [TechnologyTypeAttribute(TechnologyTypeAttribute.ClientType.EGE)]
        KEGEBrail = 13,

        [Description("Печать ЭМ (\"Аудирование\", доставка по сети)")]
        [EnumMember]
        [TechnologyTypeAttribute(TechnologyTypeAttribute.ClientType.EGE)]
        ListeningPackage = 107,
        [Description("Устная часть (Резервная схема, доставка по сети)")]
        [EnumMember]
        [TechnologyTypeAttribute(TechnologyTypeAttribute.ClientType.EGE)]
        VoiceReserveNetwork = 108,
        [Description("КЕГЭ (Резервная схема, доставка по сети)")]
        [EnumMember]
        [TechnologyTypeAttribute(TechnologyTypeAttribute.ClientType.EGE)]
        KEGEPackageReserve = 110,

        /// <summary>
        /// These three members are tagged OGE_Msk, yet their numbers fall among the EGE values.
        /// </summary>
        [Description("Печать ЭМ (Доставка по сети) ГИА-9")]
        [EnumMember]
        [TechnologyTypeAttribute(TechnologyTypeAttribute.ClientType.OGE_Msk)]
        FullPrintOge20 = 11,
        [Description("Устная часть (Доставка по сети) ГИА-9")]
        [EnumMember]
        [TechnologyTypeAttribute(TechnologyTypeAttribute.ClientType.OGE_Msk)]
        VoiceOGE20 = 12,
        [Description("Печать ЭМ (\"Аудирование\", доставка по сети) ГИА-9")]
        [EnumMember]
        [TechnologyTypeAttribute(TechnologyTypeAttribute.ClientType.OGE_Msk)]
        ListeningPackageOge20 = 111,

        /// <summary>
        /// Omega is the only member tagged with the Omega client kind.
        /// </summary>
        [Description("Раздел \"Говорение\" ОГЭ")]
        [EnumMember]
        [TechnologyTypeAttribute(TechnologyTypeAttribute.ClientType.Omega)]
        Omega = 20,

        [Description("КЕГЭ (тренировочная станция)")]
        [EnumMember]
        KEGETrenning = 30
    }
}
