/*
 * Holds one answer's number, duration, PDF page and wav name; MetaDataService sets IsLast for
 * answers of the highest task number.
 */
using Evvetia.Integrations;

namespace Evvetia.Creator
{
  public class MetaDataAnswer : IMetaDataAnswer
  {
    #region Implementation of IMetaDataAnswer

    public int Number { get; set; }

    public int Duration { get; set; }

    public int PageNumber { get; set; }

    public bool IsLast { get; set; }

    public string WavName { get; set; }

    #endregion
  }
}
