/*
 * An ordered list of raw certificate byte arrays, plus the package date and an Md5 string.
 */
using System;
using System.Collections.Generic;

namespace Evvetia.Common.Helper
{
	[Serializable]
	public class CertificatePackage : List<byte[]>
	{
		public DateTime PackageDateTime { get; set; }
		public string Md5 { get; set; }
	}
}
