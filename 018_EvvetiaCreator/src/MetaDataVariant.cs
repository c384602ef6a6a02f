/*
 * Root of the parsed metadata: exam date, variant and subject codes as raw attribute strings, the
 * OVZ duration, and a lazily created task list.
 */
using System.Collections.Generic;

namespace Evvetia.Creator
{
  public class MetaDataVariant
  {
    private IList<MetaDataTask> _tasks;

    public string ExamDate { get; set; }

    public string VariantCode { get; set; }

    public string SubjectCode { get; set; }

    public int DurationOvz { get; set; }

    public IList<MetaDataTask> Tasks
    {
      get { return _tasks ?? (_tasks = new List<MetaDataTask>()); }
      set { _tasks = value; }
    }

  }
}
