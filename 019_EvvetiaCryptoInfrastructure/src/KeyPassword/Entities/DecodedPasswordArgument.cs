/*
 * Lookup input: SymmetricKeyContainerService filters records by SubjectCode and ComputerPosition
 * and passes region, station, date and subject to key derivation.
 */
namespace Evvetia.Crypto.Infrastructure.KeyPassword.Entities
{
    using System;

    public class DecodedPasswordArgument
    {
        public int RegionCode { get; set; }

        public int StationCode { get; set; }

        public DateTime ExamDate { get; set; }

        public int SubjectCode { get; set; }

        public int ComputerPosition { get; set; }
    }
}
