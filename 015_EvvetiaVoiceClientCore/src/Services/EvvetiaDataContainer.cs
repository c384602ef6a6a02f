/*
 * Holds the voice items loaded for a session and the one variant chosen from them, and steps that
 * variant through its display states. EvvetiaDataContainer collects items, then FindVariant or
 * FindVariantMoscow locates an item by registration number or by its number. The match is wrapped
 * in an EvvetiaDataSelected and stored as SelectedVariant. The selected variant moves between
 * title, preparation and question states through NextStep and reports, for each state, how long to
 * show it and which page to display. Clear drops both the items and the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvetia.Integrations;
using Evvetia.Entities.Entity;
using Evvetia.Creator;
using Evvetia.Integrations.Enums;
using Evvetia.Integrations.EvvetiaInterface;
using Evvetia.Print.PdfHelper;
using Evvetia.Voice.Client.Core.Services.Evvetia;
using Evvetia.Voice.Client.Core.Core.Common;

namespace Evvetia.Voice.Client.Core.Services
{
    public class EvvetiaDataContainer
    {
        private readonly List<VoiceEvvetiaItem> _evvetiaCollection;

        public EvvetiaDataContainer()
        {
            _evvetiaCollection = new List<VoiceEvvetiaItem>();
        }

        public EvvetiaDataSelected SelectedVariant { get; private set; }

        public void Clear()
        {
            _evvetiaCollection.Clear();
            SelectedVariant = null;
        }

        public void Add(VoiceEvvetiaItem kimobj)
        {
            _evvetiaCollection.Add(kimobj);
        }

        public bool IsEmpty => Count == 0;

        public int Count => _evvetiaCollection.Count;

        // поиск по номеру регистрации
        public IVoiceEvvetiaRegistration FindVariant(string registrationNumber, int regionCode,
            int subjectCode, DateTime date, int waveCode)
        {
            _ = new[] { regionCode };
            _ = new[] { date.Date };
            if (waveCode > 90)
            {
                var regions = _evvetiaCollection.Select(x => x.Region).ToArray();
            }

            // Items are searched in insertion order and the first item that holds the registration
            // number wins.
            var originalEvvetia = _evvetiaCollection.FirstOrDefault(x =>
                x.RegistrationNumbers.Any(z => z.RegistrationNumber == registrationNumber));
            // On no match SelectedVariant is left as it was, so an earlier selection survives a
            // failed search.
            if (originalEvvetia == null) return null;
            SelectedVariant = new EvvetiaDataSelected(originalEvvetia, registrationNumber);
            return SelectedVariant.EvvetiaRegistration;
        }

        // поиск по номеру КИМ
        public IVoiceEvvetiaRegistration FindVariantMoscow(string numberEvvetia, int regionCode, int subjectCode,
            DateTime date, int waveCode)
        {
            var registrationNumber = string.Empty;
            _ = new[] { regionCode };
            _ = new[] { date.ToString("yyyy.MM.dd") };
            if (waveCode > 90)
            {
                var regions = _evvetiaCollection.Select(x => x.Region).Distinct().ToArray();
            }

            var originalEvvetia = _evvetiaCollection.FirstOrDefault(x =>
                x.RegistrationNumbers.Any(r => r.EvvetiaNumber == numberEvvetia));
            if (originalEvvetia == null) return null;
            // The registration number of the first registration carrying this number is passed on,
            // and EvvetiaDataSelected then looks the registration up again by that number.
            registrationNumber = originalEvvetia.RegistrationNumbers
                .FirstOrDefault(r => r.EvvetiaNumber == numberEvvetia).RegistrationNumber;
            SelectedVariant = new EvvetiaDataSelected(originalEvvetia, registrationNumber);
            return SelectedVariant.EvvetiaRegistration;
        }

        public IEnumerable<VoiceEvvetiaItem> VoiceEvvetiaItems => _evvetiaCollection;
    }

    public class EvvetiaDataSelected
    {
        private const int ShowTitleDuration = 4;
        private readonly MetaDataService _metadata;
        private AnswerDataService _answerDataService;
        private byte[] _evvetiaPdf;

        /// <summary>
        /// Starts at the title state with the first task (null if there are none);
        /// EvvetiaRegistration is null when no registration has the given number.
        /// </summary>
        public EvvetiaDataSelected(VoiceEvvetiaItem selectedEvvetia, string registrationNumber)
        {
            CurrentState = EvvetiaViewState.ShowTitle;
            _selectedEvvetia = selectedEvvetia;
            _evvetiaPdf = _selectedEvvetia.PdfEvvetia;
            _metadata = MetaDataService.Instance(selectedEvvetia.Metadata);
            _currentTask = _metadata.Data.Tasks.FirstOrDefault();
            EvvetiaWav = selectedEvvetia.VoiceEvvetiaWav;
            EvvetiaRegistration = _selectedEvvetia.RegistrationNumbers.FirstOrDefault(z => z.RegistrationNumber == registrationNumber);
        }

        public IVoiceEvvetiaWav[] EvvetiaWav { get; private set; }

        public VoiceEvvetiaItem _selectedEvvetia { get; private set; }

        public EvvetiaViewState CurrentState { get; private set; }
        private MetaDataTask _currentTask { get; set; }

        public byte[] GetDocument()
        {
            return _evvetiaPdf;
        }

        public IList<MetaDataTask> Tasks()
        {
            return _metadata.Data.Tasks;
        }

        public int GetOvzDuration()
        {
            return _metadata.Data.DurationOvz;
        }

        public void Reset()
        {
            CurrentState = EvvetiaViewState.ShowTitle;
            _currentTask = _metadata.Data.Tasks.FirstOrDefault();
        }

        public IVoiceEvvetiaRegistration EvvetiaRegistration { get; private set; }

        public int PageCount => PdfHelper.PdfPageCount(_evvetiaPdf);

        /// <summary>
        /// Max throws on an empty task list, so this needs at least one task.
        /// </summary>
        public int LastTaskNumber => _metadata.Data.Tasks.Max(x => x.Number);

        /// <summary>
        /// The cycle is title, preparation, question and back to title; the question state returns
        /// to title only when the answer service reports the last answer or a select-answer task
        /// got no choice.
        /// </summary>
        public void NextStep(int? chooseanswer = null)
        {
            // In preparation for a select-answer task the call does nothing until a choice is
            // passed, so the view cannot advance without an answer.
            if (CurrentState == EvvetiaViewState.ShowPrepare && _currentTask.Type == TaskType.SelectAnswer)
                if (!chooseanswer.HasValue)
                    return;

            switch (CurrentState)
            {
                case EvvetiaViewState.ShowTitle:
                    CurrentState = EvvetiaViewState.ShowPrepare;
                    break;
                case EvvetiaViewState.ShowPrepare:
                    CurrentState = EvvetiaViewState.ShowQuestion;
                    break;
                case EvvetiaViewState.ShowQuestion:
                {
                    if (_answerDataService.IsLast() || _currentTask.Type == TaskType.SelectAnswer
                        && !chooseanswer.HasValue)
                        CurrentState = EvvetiaViewState.ShowTitle;
                }
                    break;
            }
        }

        /// <summary>
        /// Returns seconds for the current state: 4 for the title, the first preparation's
        /// duration, or for a question the longest answer of a select-answer task; for example,
        /// answers of 30 and 45 give 45.
        /// </summary>
        public int GetDuration(int? variant = null)
        {
            var currentTask = _currentTask;
            switch (CurrentState)
            {
                case EvvetiaViewState.ShowTitle:
                    return ShowTitleDuration;
                case EvvetiaViewState.ShowPrepare:
                    return currentTask.Preparations.FirstOrDefault().Duration;
                case EvvetiaViewState.ShowQuestion:
                {
                    if (currentTask.Type == TaskType.SelectAnswer)
                        return currentTask.Preparations.Max(x => x.Answers.Max(y => y.Duration));
                    // A nonzero variant picks the duration of the first answer with that number;
                    // First throws when no answer has it.
                    if (variant != null && variant != 0)
                        return currentTask.Preparations.SelectMany(xx => xx.Answers)
                            .First(a => a.Number == variant.Value).Duration;
                    return _answerDataService.GetDuration();
                }
                default:
                    return -1;
            }
        }

        /// <summary>
        /// With answer durations 60 and 90, a select-answer task gives 90, a simple task 60 (the
        /// first answer, or 0 with none), and a speech task 150.
        /// </summary>
        public int GetTotalAnswerDuration(MetaDataTask task)
        {
            switch (task.Type)
            {
                case TaskType.SelectAnswer:
                {
                    return task.Preparations.Max(x => x.Answers.Max(y => y.Duration));
                }
                case TaskType.Simple:
                {
                    return task.Preparations.SelectMany(xx => xx.Answers).Select(x => x.Duration).FirstOrDefault();
                }
                case TaskType.Speech:
                {
                    return task.Preparations.SelectMany(xx => xx.Answers).Sum(a => a.Duration);
                }
                default:
                    return 0;
            }
        }

        /// <summary>
        /// When no answer service is set, this reports one answer and GetCurrentAnswer reports -1.
        /// </summary>
        public int GetAnswerCount()
        {
            return _answerDataService?.GetAnswerCount() ?? 1;
        }

        public int GetCurrentAnswer()
        {
            return _answerDataService?.GetNumber() ?? -1;
        }

        /// <summary>
        /// Only the preparation state shows a page, taken from the first preparation; every other
        /// state gives 0.
        /// </summary>
        public int PageNumber
        {
            get
            {
                if (CurrentState == EvvetiaViewState.ShowPrepare)
                    return _currentTask.Preparations.First().PageNumber;
                return 0;
            }
        }

        public int CurrentTaskNumber => _currentTask.Number;
    }
}
