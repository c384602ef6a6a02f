/*
 * Long-backed flag bits for scanned blank and form kinds, with Russian short labels as
 * descriptions. Combined members group them: Blank2 is 4 | 8 | 32 = 44, Blanks is 1 | 2 | 44 = 47,
 * and All is 0x101FFF.
 */
using System;
using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    [Serializable, Flags]
    public enum BlankBarcodeType : long
    {
        [Description("БР")]
        Registration = 0x01L,

        [Description("БО1")]
        Blank1 = 0x02L,

        [Description("БО2Л1")]
        Blank2Sh1 = 0x04L,

        [Description("БО2Л2")]
        Blank2Sh2 = 0x08L,

        /// <summary>
        /// Its Description is empty, so any label built from descriptions shows nothing for this
        /// kind.
        /// </summary>
        [Description("")]
        Vedomost = 0x10L,

        [Description("ДБО2")]
        DopBlank = 0x20L,

        [Description("Сочинение")]
        Sochinenie = 0x40L,

        [Description("Неизвестный тип")]
        UnknownImage = 0x80,
        
        [Description("Форма ППЭ")]
        ShapePpe = 0x100,

        [Description("Акт 18МАШ")]
        Mash18 = 0x200,

        [Description("Регистрации уст")]
        RegistrationVoice = 0x400,

        [Description("Бланк ГВЭ")]
        BlankGVE = 0x800,

        [Description("Форма ГВЭ")]
        ShapeGVE = 0x1000,

        [Description("Запись говорение")]
        VoiceRecord = 0x2000,

        [Description("Контрольный лист КИМ")]
        CheckPage = 0x4000,

        /// <summary>
        /// Not part of All, and it has no Description.
        /// </summary>
        BadFormat = 0x2000000,

        /// <summary>
        /// Empty is a real bit (0x100000), not zero, so "empty" blanks can be selected like any
        /// other kind.
        /// </summary>
        [Description("Пустые")]
        Empty = 0x10_0000,

        /// <summary>
        /// Adds up every bit from 0x1 to 0x1000 plus Empty. VoiceRecord, CheckPage and BadFormat
        /// fall outside it.
        /// </summary>
        [Description("Все")]
        All = Registration
              | Blank1
              | RegistrationVoice
              | BlankGVE
              | Sochinenie
              | Blank2Sh2
              | Blank2Sh1
              | DopBlank
              | Mash18
              | ShapePpe
              | Vedomost
              | ShapeGVE
              | UnknownImage
              | Empty,

        /// <summary>
        /// TestScanForm and Forms have the same value, 0x310, so the two names are aliases.
        /// </summary>
        TestScanForm = ShapePpe
                       | Mash18
                       | Vedomost,

        Blank2 = Blank2Sh1 | Blank2Sh2 | DopBlank,

        Forms = ShapePpe
                | Mash18
                | Vedomost,

        [Description("Бланки")]
        Blanks = Registration
                 | Blank1
                 | Blank2
    }
}
