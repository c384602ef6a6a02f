using System;
using System.Xml.Serialization;

namespace Evvetia.Common.Infrastructure.MetaData
{
    /// <summary>
    ///     Свойства TIFF, полученные при разборе бланка (ИС ОО).
    /// </summary>
    public interface IMetaDataTiff
    {
        /// <summary>
        /// Identifier of the scanned image.
        /// </summary>
        Guid ImageId { get; set; }

        /// <summary>
        /// Marks the image as deleted.
        /// </summary>
        bool IsDeleted { get; set; }

        /// <summary>
        /// Set when other versions of the same image exist.
        /// </summary>
        bool HasOtherVersions { get; set; }

        /// <summary>
        ///     Тип бланка в формате PLS (0,1 или 2)
        /// </summary>
        int AbbyBlankType { get; set; }

        /// <summary>
        ///     Штрих-код
        /// </summary>
        string Barcode { get; set; }

        /// <summary>
        ///     QR-код
        /// </summary>
        string QrCode { get; set; }

        /// <summary>
        ///     Код типа бланка
        /// </summary>
        int BlankType { get; set; }

        /// <summary>
        ///     Код типа станции
        /// </summary>
        int FormStationCode { get; set; }

        /// <summary>
        ///     Кодо волны (экзамена)
        /// </summary>
        int WaveCode { get; set; }

        /// <summary>
        ///     Номер аудитории
        /// </summary>
        int AudiotryNumber { get; set; }

        /// <summary>
        ///     Тип брака
        /// </summary>
        int BadFormatType { get; set; }

        /// <summary>
        ///     Комментарий
        /// </summary>
        string Comment { get; set; }

        /// <summary>
        ///     Код станции в формате EPPS
        /// </summary>
        string CodeStation { get; set; }

        /// <summary>
        ///     ФИО участника
        /// </summary>
        string Name { get; set; }

        /// <summary>
        ///     Время сканирования в формате YYYY.MM.DD HH:MM
        /// </summary>
        string Date { get; set; }

        /// <summary>
        ///     Связанный штрых-код
        /// </summary>
        string LinkedBarcode { get; set; }

        /// <summary>
        ///     Время сканирования в формате DateTime
        /// </summary>
        DateTime ScanTime { get; set; }

        /// <summary>
        ///     Наличие подписи участника
        /// </summary>
        bool HasSignatureParticipant { get; set; }

        /// <summary>
        ///     Наличие подписи ответственного за ППЭ
        /// </summary>
        bool HasSignatureOrganizer { get; set; }

        /// <summary>
        ///     Наличие ФИО
        /// </summary>
        bool HasFio { get; set; }

        /// <summary>
        ///     Удален ли участник из системы или не допущен к экзамену
        /// </summary>
        bool? ParticipantDeleted { get; set; }

        /// <summary>
        ///     Не закончил ли участник сдачу экзамена
        /// </summary>
        bool? ParticipantNotFinished { get; set; }


        /// <summary>
        ///     уверенность зоны B
        /// </summary>
        int FieldsBConfidence { get; set; }


        /// <summary>
        ///     Низкая вероятность корректного распознавания зоны B верхней страницы
        /// </summary>
        bool LowFieldsBConfidence { get; set; }

        /// <summary>
        /// Number of filled fields in zone B.
        /// </summary>
        int FilledFieldsBCount { get; set; }

        /// <summary>
        /// Replacement counts read from the sheet; the specified count is nullable and is written
        /// as xsi:nil when it has no value, not left out.
        /// </summary>
        int ReplacementNumbersCount { get; set; }

        /// <summary>
        /// Count of replacement values, kept apart from the count of replacement numbers.
        /// </summary>
        int ReplacementValuesCount { get; set; }

        /// <summary>
        /// Null means no count was specified, which differs from a count of zero.
        /// </summary>
        [XmlElement(IsNullable = true)]
        int? SpecifiedReplacementCount { get; set; }

        /// <summary>
        /// Position of the next sheet's barcode on the image.
        /// </summary>
        RectangleProto NextSheetBarcodeRectangle { get; set; }

        /// <summary>
        ///     Дата и время завершения экзамена
        /// </summary>
        DateTime CompletedTime { get; set; }
    }
}
