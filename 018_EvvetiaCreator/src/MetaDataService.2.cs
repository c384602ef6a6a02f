/*
 * Parses a variant's XML metadata into a tree of a MetaDataVariant with its tasks, preparations
 * and answers, and keeps the last parsed result in a static instance. Instance(byte[]) loads the
 * XML, parses it and replaces the shared instance. Instance() then returns that same object to any
 * caller, and throws if nothing has been loaded yet. The collections on the model classes are
 * created lazily, so Tasks, Preparations and Answers are never null when read, and parsing can add
 * to them directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Evvetia.Extension;
using Evvetia.Integrations.Enums;

namespace Evvetia.Creator
{
    using Evvetia.Integrations;

    /// <summary>
    /// Работа с метаописанием варианта
    /// </summary>
    public class MetaDataService
    {
        /// <summary>
        /// Shared by all callers. Each Instance(byte[]) call overwrites it, so an earlier reference
        /// keeps the earlier data while Instance() returns the newest.
        /// </summary>
        private static MetaDataService _instance;

        /// <summary>
        /// Данные варианта работы
        /// </summary>
        private MetaDataVariant _data;

        /// <summary>
        /// Получить данные КИМа
        /// </summary>
        /// <param name="document"></param>
        private MetaDataService(XmlDocument document)
        {
            Data = ParceMetaData(document);
        }

        public MetaDataVariant Data
        {
            // Falls back to an empty variant instead of returning null.
            get { return _data ?? (_data = new MetaDataVariant()); }
            private set { _data = value; }
        }

        private MetaDataVariant ParceMetaData(XmlDocument doc)
        {
            var result = new MetaDataVariant();
            var variant = doc.SelectSingleNode("Variant");
            // The root element must be named Variant and carry ExamDate, VariantCode and
            // SubjectCode; if one is missing, the attribute lookup returns null and the Value
            // access throws.
            result.ExamDate = variant.Attributes["ExamDate"].Value;
            result.VariantCode = variant.Attributes["VariantCode"].Value;
            result.SubjectCode = variant.Attributes["SubjectCode"].Value;
            try
            {
                // A missing or non-numeric OVZDuration is caught and stored as 0.
                result.DurationOvz = int.Parse(variant.Attributes["OVZDuration"].Value);
            }
            catch
            {
                result.DurationOvz = 0;
            }

            // This is the highest Number across every Task element anywhere in the document; Max
            // throws if there are no Task elements. For tasks numbered 1, 2 and 4, maxTask is 4.
            var maxTask = doc.SelectNodes("//Task").Cast<XmlNode>().Select((x) => { return int.Parse(x.Attributes["Number"].Value); }).Max((z) => { return z; });
            foreach (XmlNode task in variant.SelectNodes("Task"))
            {
                var taskItem = new MetaDataTask
                {
                    Number = task.Attributes["Number"].Value.To<int>(),
                    Label = task.Attributes["Label"].Value
                };

                // A type outside these three leaves Type at its default value.
                switch (task.Attributes["Type"].Value)
                {
                    case "multiple":
                        taskItem.Type = TaskType.Multy;
                        break;
                    case "simple":
                        taskItem.Type = TaskType.Simple;
                        break;
                    case "select-one":
                        taskItem.Type = TaskType.SelectOne;
                        break;
                }

                result.Tasks.Add(taskItem);
                foreach (XmlNode prepare in task.SelectNodes("Preparation"))
                {
                    // A missing WavFile becomes an empty string, but a missing Number, Duration or
                    // PDFPageNumber throws.
                    var preparation = new MetaDataPreparation()
                    {
                        Number = prepare.Attributes["Number"].Value.To<int>(),
                        Duration = prepare.Attributes["Duration"].Value.To<int>(),
                        PageNumber = prepare.Attributes["PDFPageNumber"].Value.To<int>(),
                        WavName = prepare.Attributes["WavFile"] != null ? prepare.Attributes["WavFile"].Value : string.Empty
                    };

                    taskItem.Preparations.Add(preparation);
                    foreach (XmlNode answer in prepare.SelectNodes("Answer"))
                    {
                        // IsLast is set on every answer of the task whose Number equals maxTask,
                        // not just on its final answer; with tasks 1, 2 and 4, all answers under
                        // task 4 get true.
                        var answerModel = new MetaDataAnswer
                        {
                            Number = answer.Attributes["Number"].Value.To<int>(),
                            Duration = answer.Attributes["Duration"].Value.To<int>(),
                            PageNumber = answer.Attributes["PDFPageNumber"].Value.To<int>(),
                            WavName = answer.Attributes["WavFile"] != null ? answer.Attributes["WavFile"].Value : string.Empty,
                            IsLast = (maxTask == taskItem.Number)

                        };
                        preparation.Answers.Add(answerModel);
                    }
                }
            }

            return result;
        }

        public static MetaDataService Instance(byte[] metadata)
        {
            using (var metaStream = new MemoryStream(metadata))
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, XmlDocument does not fetch external DTDs or entities that the
                // metadata XML refers to.
                doc.XmlResolver = null;
                doc.Load(metaStream);
                _instance = new MetaDataService(doc);
            }

            return _instance;
        }

        public static MetaDataService Instance()
        {
            // Thrown when Instance(byte[]) has not run yet in this process.
            if (_instance == null)
                throw new ArgumentNullException("Нет метаописания КИМ");
            return _instance;
        }
    }

    public class MetaDataItem
    {
        public int PreparePageNumber { get; set; }
        public IEnumerable<AnswerPageItem> AnswerPageItems { get; set; }
        public TaskType TaskType { get; set; }
        public int Duration { get; set; }
    }

    public class MetaDataVariant
    {
        private IList<MetaDataTask> _tasks;

        /// <summary>
        /// Дата проведения ЕГЭ
        /// </summary>
        public string ExamDate { get; set; }

        /// <summary>
        /// Вариант
        /// </summary>
        public string VariantCode { get; set; }

        /// <summary>
        /// Предмет
        /// </summary>
        public string SubjectCode { get; set; }
        public int DurationOvz { get; set; }

        /// <summary>
        /// Задания в работе
        /// </summary>
        public IList<MetaDataTask> Tasks
        {
            get { return _tasks ?? (_tasks = new List<MetaDataTask>()); }
            set { _tasks = value; }
        }
    }

    public class MetaDataTask
    {
        private IList<MetaDataPreparation> _preparations;

        /// <summary>
        /// Номер задания
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Тип задания
        /// </summary>
        public TaskType Type { get; set; }

        /// <summary>
        /// Метка в PDF для задания с подготовкой и записью ответа
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Подготовки
        /// </summary>
        public IList<MetaDataPreparation> Preparations
        {
            get { return _preparations ?? (_preparations = new List<MetaDataPreparation>()); }
            set { _preparations = value; }
        }
    }

    public class MetaDataPreparation : IEquatable<MetaDataPreparation>
    {
        private IList<MetaDataAnswer> _answers;

        /// <summary>
        /// Номер подготовки
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Продолжительность (Сек)
        /// </summary>
        public int Duration { get; set; }

        /// <summary>
        /// Глава в PDF (начиная с 1, а не 0!)
        /// </summary>
        public int PageNumber { get; set; }

        public IList<MetaDataAnswer> Answers
        {
            get { return _answers ?? (_answers = new List<MetaDataAnswer>()); }
            set { _answers = value; }
        }

        /// <summary>
        /// Имя файла записи голоса
        /// </summary>
        public string WavName { get; set; }

        /// <summary>
        /// Two preparations count as equal when their Number matches, whatever their duration,
        /// page, file name or answers.
        /// </summary>
        public bool Equals(MetaDataPreparation other)
        {
            if (other == null) return false;
            return Number == other.Number;
        }
    }

    public class MetaDataAnswer : IMetaDataAnswer
    {
        /// <summary>
        /// Номер ответа
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Продолжительность ответа
        /// </summary>
        public int Duration { get; set; }

        /// <summary>
        /// Глава в PDF (начиная с 1, а не 0!)
        /// </summary>
        public int PageNumber { get; set; }

        /// <summary>
        /// Последний ответ
        /// </summary>
        public bool IsLast { get; set; }

        /// <summary>
        /// Имя файла записи голоса
        /// </summary>
        public string WavName { get; set; }
    }
}
