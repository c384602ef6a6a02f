/*
 * Reads X.509 certificates from byte arrays, streams, files and a binary package format, and maps
 * them into Certtificate objects holding the subject, validity dates and, depending on the source,
 * the raw bytes, key and thumbprint. The stream overload copies the stream and passes the bytes to
 * the byte-array parser. Parse checks a package header, enforces the region and keeps only
 * unexpired certificates, which ToCervificates can later turn back into Certtificate summaries.
 * IsValidCertificate separately tests whether a file loads as a certificate signed with a GOST
 * algorithm.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Exceptions;
using Evvetia.Common.Infrastructure;

namespace Evvetia.Common.Helper
{
	public static class CertificateManager
	{
		public static Certtificate ParseCertificate(byte[] buffer)
		{
			if (buffer == null)
			{
				ExceptionHandler.ThrowArgumentNullException(nameof(buffer));
			}

			var certtificate = new X509Certificate2(buffer);

			return new Certtificate
			{
				Name = certtificate.Subject,
				BeginDate = certtificate.NotBefore,
				EndDate = certtificate.NotAfter,
				Buffer = buffer,
				SerialNumber = certtificate.SerialNumber,
				PublickKey = certtificate.GetPublicKey(),
				Thumbprint = certtificate.Thumbprint,
				Subject = certtificate.IssuerName.Name
			};
		}

		public static Certtificate ParseCertificate(string file)
		{
			if (file == null)
			{
				ExceptionHandler.ThrowArgumentNullException(nameof(file));
			}

			if (!File.Exists(file))
			{
				ExceptionHandler.ThrowFileNotFoundException(nameof(file));
			}

			var certtificate = new X509Certificate2( File.ReadAllBytes(file));

			// Unlike the byte-array overload, this result records only the path, subject and
			// dates, leaving Buffer, key and thumbprint unset.
			return new Certtificate
			{
				Name = certtificate.Subject,
				BeginDate = certtificate.NotBefore,
				EndDate = certtificate.NotAfter,
				File = file
			};
		}

		public static List<Certtificate> ToCervificates(this CertificatePackage certificatePackage)
		{
			// Each stored byte array is parsed again, in package order, and yields only the
			// subject and validity dates.
			return certificatePackage.Select(c =>
			{
				var certtificate = new X509Certificate2(c);

				return new Certtificate {Name = certtificate.Subject, BeginDate = certtificate.NotBefore, EndDate = certtificate.NotAfter};
			}).ToList();
		}

		public static Certtificate ParseCertificate(MemoryStream stream)
		{
			if (stream == null)
			{
				ExceptionHandler.ThrowArgumentNullException(nameof(stream));
			}

			// ToArray copies the whole buffer whatever the stream's current Position is.
			return ParseCertificate(stream.ToArray());
		}

		public static bool IsValidCertificate(string file)
		{
			if (string.IsNullOrWhiteSpace(file))
			{
				throw new ArgumentNullException(nameof(file));
			}

			try
			{
				var certificate = new X509Certificate2(file);
				// A file counts as valid only when it loads and its signature algorithm's
				// lowercased friendly name contains this word; any load failure is logged and
				// returns false instead of throwing.
				return certificate.SignatureAlgorithm.FriendlyName.ToLower().Contains("гост");
			}
			catch (Exception e)
			{
				AutofacBuilder.Get<ILogger>().Error($"Данный файл не является сертификатом - {Path.GetFileName(file)} - Error {e.Message} ", true);
				return false;
			}
		}

		public static CertificatePackage Parse(string fileName, int stationRegion, out int packageRegion, out DateTime packageDate)
		{
			var package = new CertificatePackage();

			var region = 0;
			var dt = DateTime.MinValue;

			var expired = new List<X509Certificate2>();

			// Layout is an Int32 region, Int64 DateTime ticks and an Int32 entry count, then for
			// each entry an Int32 byte length followed by that many certificate bytes.
			using (var reader = new BinaryReader(File.Open(fileName, FileMode.Open)))
			{
				try
				{
					region = reader.ReadInt32();
					dt = new DateTime(reader.ReadInt64());
					var length = reader.ReadInt32();

					// Packages dated more than a year before now, or claiming more than 1000
					// entries, are rejected before any entry is read.
					if (dt < DateTime.Now.AddYears(-1) || length > 1000)
					{
						throw new CertificatePackageFormatException(fileName);
					}

					// The value is assigned before the region check, so the caller's variable
					// holds the file's region even when WrongRegionException is thrown.
					packageRegion = region;
					if (stationRegion != region)
					{
						throw new WrongRegionException(fileName);
					}

					package.PackageDateTime = dt;
					packageDate = dt;

					for (var j = 0; j < length; j++)
					{
						var count = reader.ReadInt32();
						var bytes = reader.ReadBytes(count);

						var cert = new X509Certificate2(bytes);

						// Expired certificates don't stop the loop. With three entries and one
						// expired, two are added, and the exception at the end lists the expired
						// one, so the package is not returned.
						if (cert.NotAfter < DateTime.Now)
						{
							expired.Add(cert);
						}
						else
						{
							package.Add(bytes);
						}
					}
				}
				catch (EndOfStreamException)
				{
					throw new CertificatePackageFormatException(fileName);
				}
				catch (ArgumentOutOfRangeException)
				{
					throw new CertificatePackageFormatException(fileName);
				}
				catch (System.Security.Cryptography.CryptographicException)
				{
					// A malformed certificate entry is reported with the region and date already
					// read from the header.
					throw new IncorruptCertificateException(fileName, region, dt);
				}
			}

			if (expired.Any())
			{
				throw new CertificatePackageExpiredException(expired);
			}

			return package;
		}
	}
}
