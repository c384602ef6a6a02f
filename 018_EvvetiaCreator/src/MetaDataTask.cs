/*
 * One parsed task: number, label, mapped type and preparations; Preparations is created empty on
 * first read, so parsing adds to it directly.
 */
using System.Collections.Generic;
using Evvetia.Integrations.Enums;

namespace Evvetia.Creator
{
  public class MetaDataTask
  {
    private IList<MetaDataPreparation> _preparations;

    public int Number { get; set; }

    public TaskType Type { get; set; }

    public string Label { get; set; }

    public IList<MetaDataPreparation> Preparations
    {
      get { return _preparations ?? (_preparations = new List<MetaDataPreparation>()); }
      set { _preparations = value; }
    }
  }
}
