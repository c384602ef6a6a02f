/*
 * Pairs the bytes of a TIFF image with its metadata for protobuf-net, and maps blank kinds to the
 * one- or two-letter codes used when reading images. The one-argument ParseBlankType maps a single
 * blank kind. The two-argument form first lets certain station forms override it and otherwise
 * falls back to the one-argument mapping.
 */
using Evvetia.Common.Infrastructure.Enums;
using ProtoBuf;

namespace Evvetia.Common.Infrastructure.MetaData
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class MultiTiff
    {
        public int BlankType { get; set; }
        public byte[] BytesTiff { get; set; }

        public MetaDataTiff MetaData { get; set; }

        /// <summary>
        ///  Раскладка типов бланков для чтения абби
        /// </summary>
        /// <remarks>
        /// А-мвш, 
        /// 1-бланк1, 
        /// 2-бланк2, 
        /// R-бланк регистрации, 
        /// V-ведомость
        /// E-пустышка
        /// </remarks>
        public static string ParseBlankType(BlankBarcodeType blanktype)
        {
            // Matches exact values only. A combined value such as Blank2 (44), or kinds with no
            // case such as Sochinenie or BlankGVE, return an empty string. Blank2Sh1 returns "2".
            switch (blanktype)
            {
                case BlankBarcodeType.Registration:
                    return "R";
                case BlankBarcodeType.Blank1:
                    return "1";
                case BlankBarcodeType.Blank2Sh1:
                case BlankBarcodeType.Blank2Sh2:
                case BlankBarcodeType.DopBlank:
                    return "2";
                case BlankBarcodeType.Mash18:
                    return "A";
                case BlankBarcodeType.Vedomost:
                    return "V";
                case BlankBarcodeType.ShapePpe:
                    return "F";
                case BlankBarcodeType.Empty:
                    return "E";
                case BlankBarcodeType.UnknownImage:
                    return "U";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The station form wins over the blank kind. With Code_1800 the result is "A" whatever
        /// blanktype is, and with any other form blanktype decides.
        /// </summary>
        public static string ParseBlankType(BlankBarcodeType blanktype, FormStationCodes stationForm)
        {
            if (FormStationCodes.Code_1302 == stationForm)
            {
                return "V";
            }

            if (FormStationCodes.Code_13031 == stationForm)
            {
                return "VA";
            }

            if (FormStationCodes.Code_13033 == stationForm)
            {
                return "VK";
            }

            if (FormStationCodes.Code_1800 == stationForm)
            {
                return "A";
            }

            return ParseBlankType(blanktype);
        }
    }
}
