/*
 * Holds one recorded answer's number, PDF page and duration, and gives it value equality: two
 * items are equal when all three integers match. The hash mixes the same three fields, so equal
 * items hash alike.
 */
using System;

namespace Evvetia.Creator
{
    /// <summary>
    /// Ответы голосового кима
    /// </summary>
    public class AnswerPageItem : IEquatable<AnswerPageItem>
    {
        /// <summary>
        /// Номер ответа
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Номер страницы в PDF
        /// </summary>
        public int PageNumber { get; set; }

        /// <summary>
        /// Продолжительность записи
        /// </summary>
        public int Duration { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The check needs the exact type, so an instance of a class derived from this one is
            // never equal to a plain AnswerPageItem, even with the same fields.
            if (obj.GetType() != typeof(AnswerPageItem))
                return false;
            return Equals((AnswerPageItem)obj);
        }

        public bool Equals(AnswerPageItem other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.Number == Number && other.PageNumber == PageNumber && other.Duration == Duration;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The fields are folded in with multiply-by-397 and XOR inside unchecked, so
                // overflow wraps; for Number 1, PageNumber 2 and Duration 3: (1*397) XOR 2 = 399,
                // then 399*397 = 158403, XOR 3 = 158400.
                var hashCode = Number;
                hashCode = (hashCode * 397) ^ PageNumber;
                hashCode = (hashCode * 397) ^ Duration;
                return hashCode;
            }
        }
    }
}
