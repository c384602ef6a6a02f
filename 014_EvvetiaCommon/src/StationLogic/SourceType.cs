namespace Evvetia.Common.StationLogic
{
    using System.ComponentModel;

    /// <summary>
    /// None is the default; the other Description texts are Russian display strings.
    /// </summary>
    public enum SourceType
    {
        [Description("None")]
        None,
        [Description("CD-диск")]
        Cd,
        [Description("Флеш-накопитель")]
        Flash,
        [Description("Интернет")]
        Internet
    }
}
