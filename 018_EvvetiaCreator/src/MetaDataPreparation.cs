/*
 * Holds one preparation step from the variant XML; Answers is created empty on first read, so the
 * parser adds to it without a null check.
 */
using System.Collections.Generic;

namespace Evvetia.Creator
{
  public class MetaDataPreparation:  System.IEquatable<MetaDataPreparation>
  {
    private IList<MetaDataAnswer> _answers;

    public int Number { get; set; }

    public int Duration { get; set; }

    public int PageNumber { get; set; }

    public IList<MetaDataAnswer> Answers
    {
      get { return _answers ?? (_answers = new List<MetaDataAnswer>()); }
      set { _answers = value; }
    }

	public string WavName { get; set; }

	public bool Equals(MetaDataPreparation other)
	{
		if (other == null)
		{
			return false;
		}

		// Only Number is compared; duration, page, wav name and answers are ignored.
		return this.Number == other.Number;
	}
  }
}
