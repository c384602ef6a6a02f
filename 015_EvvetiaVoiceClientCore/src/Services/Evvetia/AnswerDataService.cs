/*
 * Steps through the answers of a task for the answer pages, keeping one shared instance and a
 * current answer. Instance(task) builds a new instance from the answers of all the task's
 * preparations, in order, and replaces the previous one; the parameterless Instance returns it
 * afterwards. GetNextAnswer moves the current answer, and IsLast, GetDuration and GetNumber read
 * it.
 */
using Evvetia.Creator;
using Evvetia.Integrations.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evvetia.Voice.Client.Core.Services.Evvetia
{
    public class AnswerDataService
    {
        private readonly TaskType _taskType;

        private static AnswerDataService _instance;

        private MetaDataAnswer _currentAnswerPageItem;

        private LinkedList<MetaDataAnswer> Answers { get; set; }

        private AnswerDataService(List<MetaDataAnswer> answers, TaskType taskType)
        {
            _taskType = taskType;
            Answers = new LinkedList<MetaDataAnswer>(answers);
        }

        public static AnswerDataService Instance(MetaDataTask metaDataItem)
        {
            // The lock is taken on the task object, so it only serializes callers that build from
            // the same task.
            lock (metaDataItem)
            {
                _instance = new AnswerDataService((from xx in metaDataItem.Preparations
                                                   from yy in xx.Answers
                                                   select yy).ToList(),
                                                  metaDataItem.Type);
            }
            return _instance;
        }

        public static AnswerDataService Instance()
        {
            if (_instance == null)
            {
                throw new ArgumentNullException("Нет ответов КИМ");
            }
            return _instance;
        }

        /// <summary>
        /// With no current answer this is false. Any task type other than Reading counts as last as
        /// soon as one answer is current, so only Reading walks past the first answer.
        /// </summary>
        public bool IsLast()
        {
            if (_currentAnswerPageItem == null)
            {
                return false;
            }
            return _taskType != TaskType.Reading || Answers.Last() == _currentAnswerPageItem;
        }

        /// <summary>
        /// Speaking picks the answer whose Number equals currentanswer, or null if none matches.
        /// Other types start at the first answer and then advance: with three Reading answers A, B
        /// and C, successive calls return A, B, C, then null.
        /// </summary>
        public MetaDataAnswer GetNextAnswer(int currentanswer)
        {
            if (this._taskType == TaskType.Speaking)
            {
               this._currentAnswerPageItem =  Answers.FirstOrDefault(x => x.Number == currentanswer);
            }
            else if (_currentAnswerPageItem == null)
            {
                _currentAnswerPageItem = Answers.First.Value;
            }
            else if (!IsLast())
            {
                _currentAnswerPageItem = Answers.Find(_currentAnswerPageItem).Next.Value;
            }
            else
            {
                return null;
            }
            return _currentAnswerPageItem;
        }

        public int GetDuration()
        {
            return _currentAnswerPageItem.Duration;
        }

        public int GetNumber()
        {
            if (_currentAnswerPageItem == null)
            {
                return 0;
            }
            return _currentAnswerPageItem.Number;
        }

        /// <summary>
        /// Speaking reports every answer, and all other types report one.
        /// </summary>
        public int GetAnswerCount()
        {
            if (_taskType == TaskType.Speaking)
            {
                return Answers.Count;
            }
            return 1;
        }
    }
}
