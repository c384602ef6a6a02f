/*
 * Turns key-exchange records into other shapes. It builds the exported key for one certificate
 * from a KeyExchange, copies a KeyExchange under a fresh creation time, and groups flat
 * KeyExchangeInnerDto rows into KeyExchangeMetadata. Both grouping methods key on region, time
 * zone, exam date and station, and copy the same per-row fields into each KeyExchange.
 */
using Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities;
using System;
using System.Linq;
using Evvetia.Crypto.Interfaces.Entities;

namespace Evvetia.Crypto.Infrastructure.Extensions
{
    public static class KeyExchangeInnerExtensions
    {
        public static ExportedKey ToCspKey(this KeyExchange item, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
        {
            // The certificate must be one of the receivers: when no serial number matches, key is
            // null and reading key.SessionKey below throws.
            var key = item.Receivers.FirstOrDefault(x => x.SerialNumber == certificate.SerialNumber);

            var exportedKey = new ExportedKey
            {
                SerialNumber = certificate.SerialNumber,
                PublicKey = item.SenderPublicKey,
                SessionKey = key.SessionKey,
                Vector = item.IV
            };

            return exportedKey;
        }

        public static KeyExchange Clone(this KeyExchange item)
        {
            // CreateDate takes the current local time instead of the source value, and
            // PackageNumbers and Dbo2Numbers are left unset.
            return new KeyExchange
            {
                PackageId = item.PackageId,
                SubjectCode = item.SubjectCode,
                AuditoryCode = item.AuditoryCode,
                IV = item.IV,
                SenderPublicKey = item.SenderPublicKey,
                Receivers = item.Receivers,
                ComputerUniqueHash = item.ComputerUniqueHash,
                CreateDate = DateTime.Now,
                IsReserveKey = item.IsReserveKey
            };
        }

        public static KeyExchangeMetadata ConvertToKeyExchange(this KeyExchangeInnerDto[] items)
        {
            // GroupBy keeps groups in the order their first rows appear, so rows for stations A,
            // A, B give group A first.
            var groupsByStation = items.GroupBy(x => new { x.RegionCode, x.TimeZone, x.ExamDate, x.StationCode });
            // The return inside the loop means only the first group is converted. With rows for
            // stations A, A, B, the result holds A's two KeyExchanges and B is dropped.
            foreach (var group in groupsByStation)
            {
                return new KeyExchangeMetadata
                {
                    RegionCode = group.Key.RegionCode,
                    TimeZone = group.Key.TimeZone,
                    ExamDate = group.Key.ExamDate,
                    StationCode = group.Key.StationCode,
                    KeyExchanges = group.Select(z => new KeyExchange
                    {
                        PackageId = z.PackageId,
                        SubjectCode = z.SubjectCode,
                        AuditoryCode = z.AuditoryCode,
                        IV = z.IV,
                        SenderPublicKey = z.SenderPublicKey,
                        Receivers = z.Receivers,
                        ComputerUniqueHash = z.ComputerUniqueHash,
                        CreateDate = z.CreateDate,
                        PackageNumbers = z.PackageNumbers,
                        Dbo2Numbers = z.Dbo2Numbers?.ToArray(),
                        IsReserveKey = z.IsReserveKey
                    }).ToArray(),
                    AuditoiesInfo = group.Where(z => z.AuditoryPlanning != null).SelectMany(z => z.AuditoryPlanning).Distinct().ToArray()
                };
            }

            // Reached only when items is empty.
            return null;
        }

        public static KeyExchangeMetadata[] ConvertToOriginalKeyExchange(this KeyExchangeInnerDto[] items, System.Collections.Generic.IEnumerable<AuditoryPlanning> planningData)
        {
            var groupsByStation = items.GroupBy(x => new { x.RegionCode, x.TimeZone, x.ExamDate, x.StationCode });

            var result = new System.Collections.Generic.List<KeyExchangeMetadata>();

            foreach (var item in groupsByStation)
            {
                var resultItem = new KeyExchangeMetadata
                {
                    RegionCode = item.Key.RegionCode,
                    TimeZone = item.Key.TimeZone,
                    ExamDate = item.Key.ExamDate,
                    StationCode = item.Key.StationCode,
                };

                // Planning is matched on station code alone, so groups with the same station but a
                // different region or date receive the same entries.
                resultItem.AuditoiesInfo = planningData.Where(x => x.StationCode == item.Key.StationCode).ToArray();

                // Unlike ConvertToKeyExchange, PackageNumbers and Dbo2Numbers are not carried over
                // here.
                resultItem.KeyExchanges = item.Select(z => new KeyExchange
                {
                    PackageId = z.PackageId,
                    SubjectCode = z.SubjectCode,
                    AuditoryCode = z.AuditoryCode,
                    IV = z.IV,
                    SenderPublicKey = z.SenderPublicKey,
                    Receivers = z.Receivers,
                    ComputerUniqueHash = z.ComputerUniqueHash,
                    CreateDate = z.CreateDate,
                    IsReserveKey = z.IsReserveKey
                }).ToArray();

                // The rows' own planning is used only when planningData has nothing for this
                // station.
                if (resultItem.AuditoiesInfo.Length == 0)
                    resultItem.AuditoiesInfo = item.Where(z => z.AuditoryPlanning != null).SelectMany(z => z.AuditoryPlanning).Distinct().ToArray();

                result.Add(resultItem);
            }

            // Gives one metadata per group, or an empty array for empty input.
            return result.ToArray();
        }
    }
}
