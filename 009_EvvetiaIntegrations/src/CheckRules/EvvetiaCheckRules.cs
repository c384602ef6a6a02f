/*
 * Holds a region, subject, exam date and wave code as a protobuf-net contract, with value
 * equality, hashing and a short Russian description for display.
 */
namespace Evvetia.Integrations.CheckRules
{
    using System;
    using System.Text;

    using ProtoBuf;

    /// <summary>
    /// Field numbers come implicitly from the public members, so renaming, adding or removing one
    /// can change the serialized layout.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public struct EvvetiaCheckRules
    {
        public int Region;
        public int SubjectCode;
        public DateTime ExamDate;
        public int WaveCode;

        /// <summary>
        /// Compares Region, then SubjectCode, then ExamDate, and returns false on the first
        /// mismatch.
        /// </summary>
        public static bool operator ==(EvvetiaCheckRules x, EvvetiaCheckRules y)
        {
            if (x.Region != y.Region)
            {
                return false;
            }

            if (x.SubjectCode != y.SubjectCode)
            {
                return false;
            }

            if (x.ExamDate != y.ExamDate)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mirrors == field for field and returns true on the first mismatch.
        /// </summary>
        public static bool operator !=(EvvetiaCheckRules x, EvvetiaCheckRules y)
        {
            if (x.Region != y.Region)
            {
                return true;
            }

            if (x.SubjectCode != y.SubjectCode)
            {
                return true;
            }

            if (x.ExamDate != y.ExamDate)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares all four fields, WaveCode included.
        /// </summary>
        public bool Equals(EvvetiaCheckRules other)
        {
            return this.Region == other.Region && this.SubjectCode == other.SubjectCode
                                               && this.ExamDate.Equals(other.ExamDate) && this.WaveCode == other.WaveCode;
        }

        /// <summary>
        /// A boxed EvvetiaCheckRules is unboxed and compared by value. Null or any other type gives
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (obj is EvvetiaCheckRules)
            {
                return this.Equals((EvvetiaCheckRules) obj);
            }

            return false;
        }

        /// <summary>
        /// Folds each field in with multiply-by-397-then-XOR, and unchecked lets overflow wrap.
        /// Region 1 and SubjectCode 2 give 1*397 ^ 2 = 399 before the date is mixed in.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = this.Region;
                hashCode = hashCode * 397 ^ this.SubjectCode;
                hashCode = hashCode * 397 ^ this.ExamDate.GetHashCode();
                hashCode = hashCode * 397 ^ this.WaveCode;

                return hashCode;
            }
        }

        /// <summary>
        /// Shows only the exam date, formatted as day.month.four-digit year.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("Дата экзамена {0} ", this.ExamDate.ToString("dd.MM.yyyy"));

            return $"Правило отбора КИМ: {sb}.";
        }
    }
}
