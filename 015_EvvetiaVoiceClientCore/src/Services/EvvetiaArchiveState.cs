using System.ComponentModel;

namespace Evvetia.Voice.Client.Core.Services
{
    /// <summary>
    /// The Description strings are displayed; keep the explicit numeric values stable.
    /// </summary>
    public enum EvvetiaArchiveState
    {
        /// <summary>
        /// пароль подходит
        /// </summary>
        [Description("Пароль к КИМ подходит")]
        Ok=0,

        [Description("Пароль к КИМ подходит")]
        Success = Ok,

        /// <summary>
        /// пароль не подходит
        /// </summary>
        [Description("Пароль указан неверно")]
        BadPassword=1,

        /// <summary>
        /// Архив с кимами не найден
        /// </summary>
        [Description("Архив с КИМ не найден")]
        NoFiles=2,

        /// <summary>
        /// Ошибка при чтении файла
        /// </summary>
        [Description("Ошибка при чтении файла")]
        Error=3,

        /// <summary>
        /// Нет обнаруженных флешек/дисков
        /// </summary>
        [Description("Нет обнаруженных флешек/дисков")]
        NotExistStorage=4
    }
}
