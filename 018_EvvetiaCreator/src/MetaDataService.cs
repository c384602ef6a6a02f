/*
 * Parses variant XML metadata into a tree of MetaDataVariant, MetaDataTask, MetaDataPreparation
 * and MetaDataAnswer objects and keeps the result in one static instance. Instance(byte[]) must
 * run first: it loads the XML, parses it and replaces the shared instance. Instance() then returns
 * that last parsed instance and throws when there is none.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Evvetia.Extension;
using Evvetia.Integrations.EvvetiaInterface;


namespace Evvetia.Creator
{
  public class MetaDataService
  {
    private MetaDataVariant _data;

    public MetaDataVariant Data
    {
      get { return _data ?? (_data = new MetaDataVariant()); }
      private set { _data = value; }
    }

    /// <summary>
    /// Shared by all callers; each Instance(byte[]) call overwrites it.
    /// </summary>
    static MetaDataService _instance;

    private MetaDataService(XmlDocument document)
    {
      Data = ParceMetaData(document);
    }

    private MetaDataVariant ParceMetaData(XmlDocument doc)
    {
      var result = new MetaDataVariant();
      // Selects a root element named Variant; its ExamDate, VariantCode and SubjectCode attributes
      // must exist, or the Value access throws.
      var variant = doc.SelectSingleNode("Variant");

      result.ExamDate = variant.Attributes["ExamDate"].Value;
      result.VariantCode = variant.Attributes["VariantCode"].Value;
      result.SubjectCode = variant.Attributes["SubjectCode"].Value;
      // OVZDuration is optional: a missing attribute or a non-numeric value both fall back to 0.
      try
      {
        result.DurationOvz =
          int.Parse(variant.Attributes["OVZDuration"].Value);
      }
      catch
      {
        result.DurationOvz = default(int);
      }

      // Highest Task Number anywhere in the document; Max throws when there are no Task elements.
      // Example: tasks 1, 2 and 3 give 3.
      var lastTask = doc.SelectNodes("//Task").Cast<XmlNode>().Select(x => int.Parse(x.Attributes["Number"].Value)).Max(z => z);

      foreach (XmlNode metaTask in variant.SelectNodes("Task"))
      {
        var metaDataTask = new MetaDataTask
        {
          Number = metaTask.Attributes["Number"].Value.To<int>(),
          Label = metaTask.Attributes["Label"].Value
        };

        var taskType = metaTask.Attributes["Type"].Value;

        // Any other Type value leaves Type at its default.
        switch (taskType)
        {
          case "multiple":
            metaDataTask.Type = Integrations.Enums.TaskType.MultipleChoiceTask;
            break;

          case "simple":
            metaDataTask.Type = Integrations.Enums.TaskType.SimpleTask;
            break;

          case "select-one":
            metaDataTask.Type = Integrations.Enums.TaskType.QuestionTask;
            break;
        }

        result.Tasks.Add(metaDataTask);

        foreach (XmlNode prepNode in metaTask.SelectNodes("Preparation"))
        {
          // WavFile is optional and becomes an empty string when absent.
          var prep = new MetaDataPreparation
          {
            Number = prepNode.Attributes["Number"].Value.To<int>(),
            Duration = prepNode.Attributes["Duration"].Value.To<int>(),
            PageNumber = prepNode.Attributes["PDFPageNumber"].Value.To<int>(),
            WavName = prepNode.Attributes["WavFile"] != null ? prepNode.Attributes["WavFile"].Value : string.Empty,
          };
          metaDataTask.Preparations.Add(prep);

          foreach (XmlNode answerNode in prepNode.SelectNodes("Answer"))
          {

            // IsLast is true for every answer of the task whose number equals lastTask, e.g. all
            // answers under task 3 above.
            var ans = new MetaDataAnswer
            {
              Number = answerNode.Attributes["Number"].Value.To<int>(),
              Duration = answerNode.Attributes["Duration"].Value.To<int>(),
              PageNumber = answerNode.Attributes["PDFPageNumber"].Value.To<int>(),
              WavName = answerNode.Attributes["WavFile"] != null ? answerNode.Attributes["WavFile"].Value : string.Empty,
              IsLast = lastTask == metaDataTask.Number,
            };
            prep.Answers.Add(ans);
          }
        }
      }
      return result;
    }

    public static MetaDataService Instance(byte[] metadata)
    {
      using (var ms = new MemoryStream(metadata))
      {
        var doc = new XmlDocument();
        doc.Load(ms);
        _instance = new MetaDataService(doc);
      }

      return _instance;
    }

    public static MetaDataService Instance()
    {
      if (_instance == null)
        throw new ArgumentNullException("Нет метаописания КИМ");
      return _instance;
    }
  }
}
