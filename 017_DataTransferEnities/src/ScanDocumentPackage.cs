/*
 * Entry for one scanned document in AuditoryPackage.ScanDocuments: its name, blank number, barcode
 * type, subject, current rotation and a HasBadFormat flag.
 */
using Evvetia.Common.Infrastructure.Enums;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Data.Transfer.Enities
{
	[DataContract]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class ScanDocumentPackage
	{
		public string DocName { get; set; }
		public int BlankNumber { get; set; }
		public BlankBarcodeType DocType { get; set; }
		public int SubjectCode { get; set; }
		public int CurrentRotation { get; set; }
		public bool HasBadFormat { get; set; }
	}
}
