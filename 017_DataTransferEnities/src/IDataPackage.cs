/*
 * Minimal package view exposing the file type, creation date and item list; DataPackage implements
 * it.
 */
using System;
using System.Collections.Generic;
using Evvetia.Common.Infrastructure.Enums;

namespace Data.Transfer.Enities
{
	public interface IDataPackage
	{
		TypeFile File { get; set; }
		List<DataPackageItem> DataPackageItem { get; set; }
		DateTime CreateDate { get; set; }
	}
}
