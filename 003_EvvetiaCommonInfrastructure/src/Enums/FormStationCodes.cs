using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    ///     Код станции записи
    /// </summary>
    [System.Serializable]
    public enum FormStationCodes
    {
        /// <summary>
        ///     Код станции для лог-записей
        /// </summary>
        [Description("Неопрепделено")]
        NONE = 0,

        /// <summary>
        ///     ППЭ-01-02
        /// </summary>
        [Description("ППЭ-01-02")]
        Code_0102 = 102,

        /// <summary>
        ///     ППЭ-02
        /// </summary>
        [Description("ППЭ-02")]
        Code_02 = 103,

        /// <summary>
        ///     ППЭ-03
        /// </summary>
        [Description("ППЭ-03")]
        Code_03 = 104,

        /// <summary>
        ///     ППЭ-05-02
        /// </summary>
        [Description("ППЭ-05-02")]
        Code_05020 = 502,

        /// <summary>
        ///     ППЭ-05-02-У
        /// </summary>
        [Description("ППЭ-05-02-У")]
        Code_05021 = 5021,

        /// <summary>
        ///     ППЭ-05-02-К
        /// </summary>
        [Description("ППЭ-05-02-К")]
        Code_05023 = 5023,

        /// <summary>
        ///     ППЭ-05-03-У
        /// </summary>
        [Description("ППЭ-05-03-У")]
        Code_05031 = 503,

        /// <summary>
        ///     ППЭ-05-04-У
        /// </summary>
        [Description("ППЭ-05-04-У")]
        Code_05041 = 504,

        /// <summary>
        ///     ППЭ-07
        /// </summary>
        [Description("ППЭ-07")]
        Code_07000 = 700,

        /// <summary>
        ///     ППЭ-07-У
        /// </summary>
        [Description("ППЭ-07-У")]
        Code_07001 = 7001,

        /// <summary>
        ///     ППЭ-12-02
        /// </summary>
        [Description("ППЭ-12-02")]
        Code_1202 = 1202,

        /// <summary>
        ///     ППЭ-12-03
        /// </summary>
        [Description("ППЭ-12-03")]
        Code_1203 = 1203,

        /// <summary>
        ///     ППЭ-12-04 МАШ
        /// </summary>
        [Description("ППЭ-12-04 МАШ")]
        Code_1204 = 1204,

        /// <summary>
        ///     ППЭ-14-01
        /// </summary>
        [Description("ППЭ-14-01")]
        Code_14010 = 1401,

        /// <summary>
        ///     ППЭ-14-01-У
        /// </summary>
        [Description("ППЭ-14-01-У")]
        Code_14011 = 14011,

        /// <summary>
        ///     ППЭ-14-01-К
        /// </summary>
        [Description("ППЭ-14-01-К")]
        Code_14013 = 14013,

        /// <summary>
        ///     ППЭ-15
        /// </summary>
        [Description("ППЭ-15")]
        Code_1500 = 1500,

        /// <summary>
        ///     ППЭ-15-01
        /// </summary>
        [Description("ППЭ-15-01")]
        Code_1501 = 1501,

        /// <summary>
        ///     ППЭ-18 МАШ
        /// </summary>
        [Description("ППЭ-18 МАШ")]
        Code_1800 = 1800,

        /// <summary>
        ///     ППЭ-19
        /// </summary>
        [Description("ППЭ-19")]
        Code_1900 = 1900,

        /// <summary>
        ///     ППЭ-21
        /// </summary>
        [Description("ППЭ-21")]
        Code_2100 = 2100,

        /// <summary>
        ///     ППЭ-22
        /// </summary>
        [Description("ППЭ-22")]
        Code_2200 = 2200,

        /// <summary>
        ///     ППЭ-13-02 МАШ
        /// </summary>
        [Description("ППЭ-13-02 МАШ")]
        Code_1302 = 1302,

        /// <summary>
        ///     ППЭ-13-03-К МАШ
        /// </summary>
        [Description("ППЭ-13-03-К МАШ")]
        Code_13033 = 13033,

        /// <summary>
        ///     ППЭ-13-03-У МАШ
        /// </summary>
        [Description("ППЭ-13-03-У МАШ")]
        Code_13031 = 13031,
    }
}
