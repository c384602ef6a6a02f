/*
 * Flag bits recording why a scanned image was rejected. One image can carry several reasons: 10
 * means QrNotFound together with OtherSubject. ImageNotifications gathers the image-quality
 * reasons into one mask for testing with a bitwise AND.
 */
using System;
using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    [Flags]
    public enum BadFormatType
    {
        /// <summary>
        /// Zero, so HasFlag(None) is true for every value; test for it with equality.
        /// </summary>
        None = 0,
        [Description("Нарушена геометрия")]
        WrongGeometry = 1,
        [Description("Не определен QR")]
        QrNotFound = 2,
        [Description("Не определен ни один ШК")]
        EanNotFound = 4,
        [Description("Другой предмет")]
        OtherSubject = 8,
        [Description("Другой ППЭ")]
        OtherStation = 16,
        [Description("Качество изображения не соответствует 300dpi")]
        Not300Dpi = 32,
        [Description("Изображение не соответствует формату А4")]
        NotA4Size = 64,
        [Description("Ошибка распознавания")]
        RecognitionError = 128,

        [Description("Другой регион/ППЭ")]
        OtherRegionOrStation = 256,

        [Description("Другая дата")]
        OtherDate = 512,
        
        /// <summary>
        /// 1 + 2 + 4 + 32 + 64 = 103. Subject, station, region, date and recognition reasons are
        /// left out of this mask.
        /// </summary>
        ImageNotifications = WrongGeometry | QrNotFound | EanNotFound | Not300Dpi | NotA4Size
    }
}
