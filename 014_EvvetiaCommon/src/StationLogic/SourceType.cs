/*
 * Data source kinds with display Descriptions. Full and Secret are aliases of FullPackage, CdRom
 * of Cd, and UsbOrVipNet of Flash, so aliases compare equal. For those values, ToString may print
 * either name.
 */
namespace Evvetia.Common.StationLogic
{
    using System.ComponentModel;

    public enum SourceType
    {
        [Description("None")]
        None,
        [Description("CD-диск")]
        Cd,
        [Description("Флеш-накопитель")]
        Flash,
        [Description("Интернет")]
        Internet,
        [Description("Интернет-пакет")]
        FullPackage,
        [Description("Интернет-пакет")]
        Full = FullPackage,
        [Description("Файл")]
        File,
        [Description("ОГЭ")]
        Oge,
        [Description("Папка данных приложения")]
        AppData,
        [Description("CD-диск")]
        CdRom = Cd,
        [Description("Интернет-пакет")]
        Secret = FullPackage,
        [Description("Флеш-накопитель")]
        UsbOrVipNet = Flash
    }
}
