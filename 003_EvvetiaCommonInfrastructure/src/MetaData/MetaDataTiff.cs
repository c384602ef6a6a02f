/*
 * Metadata kept with each scanned TIFF page: blank type, barcodes, station form, recognition
 * counts, signatures and timestamps. It is serialized by protobuf-net, XmlSerializer and
 * data-contract serializers. The enum-typed views are computed from the stored ints and excluded
 * from all three. Blank type, station form and format reasons are stored as plain ints, and
 * callers convert them through the view properties or casts.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Evvetia.Common.Infrastructure.Enums;
using ProtoBuf;

namespace Evvetia.Common.Infrastructure.MetaData
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class MetaDataTiff : IMetaDataTiff
    {
        public int WaveCode { get; set; }

        public Guid ImageId { get; set; }

        public bool IsDeleted { get; set; }

        public bool HasOtherVersions { get; set; }

        public int AbbyBlankType { get; set; }

        /// <summary>
        /// IsNullable makes XmlSerializer write a null string as an element marked xsi:nil rather
        /// than omitting it, so null and empty stay distinguishable in XML.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string Barcode { get; set; }

        [XmlElement(IsNullable = true)]
        public string QrCode { get; set; }

        public int BlankType { get; set; }

        public int FormStationCode { get; set; }

        /// <summary>
        /// Holds BadFormatType bits as an int; 10, for example, means QrNotFound with OtherSubject.
        /// </summary>
        public int BadFormatType { get; set; }

        [XmlElement(IsNullable = true)]
        public string Comment { get; set; }

        /// <summary>
        /// The cast checks nothing, so an int that matches no member still comes back as that
        /// number in the enum type.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        [ProtoIgnore]
        public BlankBarcodeType BlankTypeEnum => (BlankBarcodeType)this.BlankType;
        
        [XmlIgnore]
        [IgnoreDataMember]
        [ProtoIgnore]
        public FormStationCodes FormStationCodeEnum => (FormStationCodes)this.FormStationCode;


        public int AudiotryNumber { get; set; }

        public string CodeStation { get; set; }
        public string Name { get; set; }
        public int SubjectCode { get; set; }
        public string Date { get; set; }
        [XmlElement(IsNullable = true)]
        public string LinkedBarcode { get; set; }

        public DateTime ScanTime { get; set; }

        public bool HasSignatureParticipant { get; set; }

        public bool HasSignatureOrganizer { get; set; }

        public bool HasFio { get; set; }

        /// <summary>
        /// Nullable, so "not known" (null) stays separate from false; the same holds for
        /// ParticipantNotFinished and the two nullable counts below.
        /// </summary>
        public bool? ParticipantDeleted { get; set; }

        public bool? ParticipantNotFinished { get; set; }

        public int FieldsBConfidence { get; set; }
        public bool LowFieldsBConfidence { get; set; }
        public int FilledFieldsBCount { get; set; }

        public int ReplacementNumbersCount { get; set; }

        public int ReplacementValuesCount { get; set; }

        public int? SpecifiedReplacementCount { get; set; }

        public int? WritingSquarePercent { get; set; }

        /// <summary>
        /// RectangleProtoExtension converts this to and from System.Drawing.Rectangle.
        /// </summary>
        public RectangleProto NextSheetBarcodeRectangle { get; set; }

        public DateTime CompletedTime { get; set; }
        public bool AllowSituation { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the object.
        /// </summary>
        public MetaDataTiff()
        {
        }
    }
}
