/*
 * Header plus the items and auditoriums of one transfer package.
 */
using System.Collections.Generic;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Data.Transfer.Enities
{
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	[DataContract]
	public sealed class DataPackage : DataPackageHeader, IDataPackage
	{
		public DataPackage()
		{
			Auditorium = new List<AuditoryPackageBase>();
		}

		/// <summary>
		/// ProtoIgnore keeps items out of the header bytes; DataPackageSerialiser writes them as
		/// separate blocks, and the list starts null.
		/// </summary>
		[ProtoIgnore]
		public List<DataPackageItem> DataPackageItem { get; set; }

		public List<AuditoryPackageBase> Auditorium { get; set; }
	}
}
