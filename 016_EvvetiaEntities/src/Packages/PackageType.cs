/*
 * Package kinds start at 1, so default(PackageType) is 0 and matches no named member.
 * PackagetypePrefix returns an empty string for it.
 */
using System.ComponentModel;

namespace Evvetia.Entities.Packages
{
    public enum PackageType
    {
        [Description("Печать ЭМ")]
        Em = 1,

        [Description("Говорение")]
        Voice = 2,

        [Description("Аудирование")]
        Listening = 3,

        [Description("КЕГЭ")]
        KEGE = 4,
        [Description("Видеозапись ответов")]
        AnswerVideoFull = 5,
        [Description("Ответы станции записи")]
        VoyageAnswerFull = 6
    }
}
