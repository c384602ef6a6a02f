using Evvetia.Entities.Entity;

namespace Evvetia.Voice.Client.Core.Dto
{
    /// <summary>
    /// Данные об КИМ для валидации
    /// </summary>
    public interface IEvvetiaValidationItem
    {
        /// <summary>
        /// Наименование файла с КИМ
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// Заголовок КИМ
        /// </summary>
        EvvetiaHeader Header { get; set; }
    }
}
