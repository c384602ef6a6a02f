/*
 * Carries one certificate's details as settable properties: name, validity dates, raw bytes,
 * serial number, public key, thumbprint, subject and a file.
 */
using System;

namespace Evvetia.Common.Helper
{
	/// <summary>
	/// Сведения о сертификате, которые заполняет CertificateManager
	/// </summary>
	public class Certtificate
	{
		public string Name { get; set; }
		public DateTime BeginDate { get; set; }
		public DateTime EndDate { get; set; }
		public byte[] Buffer { get; set; }
		public string SerialNumber { get; set; }
		public byte[] PublickKey { get; set; }
		public string Thumbprint { get; set; }
		public string Subject { get; set; }
		public string File { get; set; }
	}
}
