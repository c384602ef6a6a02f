/*
 * Lists blank kinds by statistics type; each member has a display Description and an EnumMember
 * mark so data-contract serialization includes it.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evvetia.Common.Infrastructure.Enums.Common
{
    /// <summary>
    /// None is 0, so an unset field reads as None.
    /// </summary>
    [System.Serializable]
    public enum BlankKind
    {
        // Вид бланка по типу статистики

        [Description("")]
        [EnumMember]
        None = 0,

        [Description("Стандартный")]
        [EnumMember]
        Standart = 1,

        [Description("Китайский")]
        [EnumMember]
        China = 2,

        [Description("Физика")]
        [EnumMember]
        Physics = 3
    }
}
