/*
 * Verification kinds whose Description holds the display label. One to Three have the values 0 to
 * 2, while Four to Ten equal their own numbers; no member has the value 3.
 */
namespace Evvetia.Common.Entitis
{
    using System.ComponentModel;

    public enum VerificationType
    {
        [Description("В4/В6")]
        One = 0,
        [Description("В4")]
        Two = 1,
        [Description("C2")]
        Three = 2,
        [Description("В4 #2")]
        Four = 4,
        [Description("В8/В7 часть 3")]
        Five = 5,
        [Description("В6")]
        Six = 6,
        [Description("Строки с отзывом из резервных наборов")]
        Seven = 7,
        [Description("Раздел 3 КЕГЭе")]
        Eight = 8,
        [Description("В8/В7 части 1,2")]
        Nine = 9,
        [Description("Раздел 2 КЕГЭе")]
        Ten = 10
    }
}
