using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evvetia.Common.Infrastructure.Enums.Common
{
    /// <summary>
    ///     Параметры типа результата выполнения печати (бланков и талонов) в БД
    /// </summary>
    public enum DboStatisticsStatus
    {
        /// <summary>
        /// NotConfirmed is 0, so an unset status reads as not confirmed; Empty is 3 and has an
        /// empty description.
        /// </summary>
        [Description("Не подтверждено")]
        [EnumMember]
        NotConfirmed = 0,

        [Description("Успешно напечатано")]
        [EnumMember]
        Success = 1,

        [Description("Забраковано")]
        [EnumMember]
        ErrorPrint = 2,

        [Description("")]
        [EnumMember]
        Empty = 3
    }
}
