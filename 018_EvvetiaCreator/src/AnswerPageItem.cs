/*
 * Value object for one answer slot: two items are equal when Number, PageNumber and Duration all
 * match, and the hash is built from the same three fields, so equal items hash alike.
 */
using System;

namespace Evvetia.Creator
{
	public class AnswerPageItem : IEquatable<AnswerPageItem>
	{
		public int Number { get; set; }
		public int PageNumber { get; set; }
		public int Duration { get; set; }

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Requires the exact type, so an instance of a derived class is never equal.
			if (obj.GetType() != typeof(AnswerPageItem))
			{
				return false;
			}

			return Equals((AnswerPageItem) obj);
		}

		public bool Equals(AnswerPageItem other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			return other.Number == Number &&
			       other.PageNumber == PageNumber &&
			       other.Duration == Duration;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = Number;
				// Example: Number 1, PageNumber 2, Duration 3 gives 397^2=399, then
				// 399*397^3=158400.
				hashCode = (hashCode * 397) ^ PageNumber;
				hashCode = (hashCode * 397) ^ Duration;
				return hashCode;
			}
		}
	}
}
