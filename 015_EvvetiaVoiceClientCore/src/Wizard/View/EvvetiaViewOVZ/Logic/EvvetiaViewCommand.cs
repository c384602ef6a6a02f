/*
 * Drives a page-by-page walk through a list of tasks as a state machine over EvvetiaStep, where
 * each task holds preparations and each preparation holds answers. NextStep advances the step and
 * moves the task, preparation and answer cursors. It then copies the page number of the item it
 * lands on, logs the change and raises OnStepChange. ChooseVariant jumps straight to a chosen
 * preparation. The duration and position properties read those same cursors, so they need a
 * current task to be set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvetia.Common.Infrastructure;
using Evvetia.Creator;
using Evvetia.Integrations.Enums;

namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ.Logic
{
    public class EvvetiaViewCommand : IEvvetiaViewCommand
    {
        private readonly IList<MetaDataTask> _tasks;
        private readonly ILogger _logger;
        public EvvetiaViewCommand(IList<MetaDataTask> tasks, ILogger logger)
        {
            _tasks = tasks;
            _logger = logger;
            // A new instance has no task; the first NextStep call from Start selects the
            // lowest-numbered task.
            EvvetiaStep = EvvetiaStep.Start;
            CurrentTask = null;
        }

        public MetaDataTask CurrentTask { get; set; }
        public MetaDataPreparation CurrentPreparation { get; set; }
        public MetaDataAnswer CurrentAnswer { get; set; }
        public int CurrentPageNumber { get; private set; }

        public EvvetiaStep EvvetiaStep { get; private set; }
        public event Action OnStepChange;
        /// <summary>
        /// True only when the current task carries the highest Number in the list; false with no
        /// tasks or no current task.
        /// </summary>
        public bool CurrentTaskIsLast
        {
            get
            {
                if (_tasks != null && _tasks.Count > 0 && CurrentTask != null)
                    return _tasks.Max(x => x.Number) == CurrentTask.Number;
                return false;
            }
        }
        public void NextStep()
        {
            bool next;
            switch (EvvetiaStep)
            {
                case EvvetiaStep.Start:
                    EvvetiaStep = EvvetiaStep.TitlePreparator;
                    MoveToNextTask();
                    break;
                // The title page is followed by the task's first preparation, whose page becomes
                // current.
                case EvvetiaStep.TitlePreparator:
                    CurrentPreparation = CurrentTask.Preparations[0];
                    CurrentPageNumber = CurrentPreparation.PageNumber;
                    EvvetiaStep = EvvetiaStep.Preparator;
                    break;
                case EvvetiaStep.Preparator:
                case EvvetiaStep.ChooseVariantPreparator:
                    // After ChooseVariant the preparation is never advanced, so the walk goes
                    // straight to the question title; otherwise it tries the next preparation and
                    // moves to the question title only when none is left.
                    next = EvvetiaStep != EvvetiaStep.ChooseVariantPreparator && MoveToNextPreparator();
                    // The page number is refreshed even when the preparation did not change.
                    CurrentPageNumber = CurrentPreparation.PageNumber;
                    if (!next)
                    {
                        EvvetiaStep = EvvetiaStep.TitleQuestion;
                    }
                    break;
                case EvvetiaStep.TitleQuestion:
                    // Questions start from the first answer of whichever preparation is current at
                    // this point.
                    CurrentAnswer = CurrentPreparation.Answers[0];
                    CurrentPageNumber = CurrentAnswer.PageNumber;
                    EvvetiaStep = EvvetiaStep.Question;
                    break;
                case EvvetiaStep.Question:
                    next = MoveToNextAnswer();
                    CurrentPageNumber = CurrentAnswer.PageNumber;
                    if (!next)
                    {
                        // When the preparation's answers are used up, the next task restarts the
                        // cycle at its title page; with no next task the walk ends at Abort.
                        next = MoveToNextTask();
                        EvvetiaStep = next ? EvvetiaStep.TitlePreparator : EvvetiaStep.Abort;
                    }
                    break;
            }
            // Logs the new step and the task number (0 with no task) before subscribers are told.
            _logger.Info($"Переход на страницу с типом {EvvetiaStep} КИМ {TaskNumber}");
            OnStepChange?.Invoke();
        }
        public int QuestionNumber => CurrentAnswer.Number;
        public int TaskNumber => CurrentTask?.Number ?? 0;
        private bool MoveToNextTask()
        {
            // Returns false once the current task is the highest-numbered one. From null it starts
            // at the lowest Number; after that it moves by list position, so tasks numbered 1, 2,
            // 3 stored in that order are visited 1, 2, 3.
            if (CurrentTask == _tasks.OrderBy(z => z.Number).Last())
                return false;
            if (CurrentTask == null)
            {
                CurrentTask = _tasks.OrderBy(z => z.Number).FirstOrDefault();
                return CurrentTask != null;
            }
            var index = _tasks.IndexOf(CurrentTask) + 1;
            CurrentTask = index < _tasks.Count ? _tasks[index] : null;
            return CurrentTask != null;
        }
        private bool MoveToNextPreparator()
        {
            // Stops at the last preparation. A Voice task may only leave the first preparation of
            // the first listed task, so such a task with preparations A and B moves from A to B
            // and then stops.
            if (CurrentTask.Preparations.LastOrDefault() == CurrentPreparation)
                return false;
            if (TaskType == TaskType.Voice && !FirstPreparation)
                return false;
            if (CurrentTask.Preparations.Count > 1)
            {
                var firstPreparationCurrent = CurrentTask.Preparations.IndexOf(CurrentPreparation);
                CurrentPreparation = CurrentTask.Preparations[firstPreparationCurrent + 1];
            }
            return true;
        }
        private bool MoveToNextAnswer()
        {
            // Steps to the following answer by list position; false when the current answer is the
            // last one.
            if (CurrentPreparation.Answers.LastOrDefault() == CurrentAnswer)
                return false;
            var index = CurrentPreparation.Answers.IndexOf(CurrentAnswer);
            CurrentAnswer = CurrentPreparation.Answers[index + 1];
            return true;
        }
        public bool PreparationNumber => CurrentPreparation != null && CurrentTask.Preparations.First().Number == CurrentPreparation.Number;
        public TaskType TaskType => CurrentTask.Type;
        public int PreparationCount => CurrentTask.Preparations.Count;
        /// <summary>
        /// Compares the current task with the first task in list order, not the lowest-numbered
        /// one.
        /// </summary>
        public bool FirstPreparation => CurrentPreparation != null && _tasks.First().Number == CurrentTask.Number && CurrentTask.Preparations.First().Number == CurrentPreparation.Number;
        public bool FirstQuestion => CurrentAnswer != null && CurrentPreparation.Answers.First() == CurrentAnswer;
        public bool LastQuestion => CurrentAnswer != null && CurrentPreparation.Answers.Last() == CurrentAnswer;
        /// <summary>
        /// variant is a zero-based index into the current task's preparations; the answer cursor
        /// resets to that preparation's first answer and subscribers are notified, without a log
        /// entry.
        /// </summary>
        public void ChooseVariant(int variant)
        {
            CurrentPreparation = CurrentTask.Preparations[variant];
            CurrentPageNumber = CurrentPreparation.PageNumber;
            CurrentAnswer = CurrentPreparation.Answers[0];
            EvvetiaStep = EvvetiaStep.ChooseVariantPreparator;
            OnStepChange?.Invoke();
        }
        /// <summary>
        /// Understanding tasks add up all preparation durations, so preparations of 60 and 90 give
        /// 150; other types use the first preparation only.
        /// </summary>
        public int PreparationDuration => CurrentTask.Type != TaskType.Understanding ? CurrentTask.Preparations.First().Duration : CurrentTask.Preparations.Sum(p => p.Duration);
        public int AnswerDuration
        {
            get
            {
                // Voice and Speech use only the first answer of the first preparation;
                // Understanding sums the first preparation's answers, or every answer of every
                // preparation when the first has none; other types give 0.
                if (CurrentTask.Type == TaskType.Voice || CurrentTask.Type == TaskType.Speech)
                {
                    return CurrentTask.Preparations.First().Answers.First().Duration;
                }
                if (CurrentTask.Type == TaskType.Understanding)
                {
                    var any = CurrentTask.Preparations.First().Answers.Any();
                    return any ? CurrentTask.Preparations.First().Answers.Sum(x => x.Duration) : CurrentTask.Preparations.SelectMany(p => p.Answers).Sum(a => a.Duration);
                }
                return 0;
            }
        }
        /// <summary>
        /// Only sets the step; no log entry or OnStepChange event follows.
        /// </summary>
        public void Abort()
        {
            EvvetiaStep = EvvetiaStep.Abort;
        }
    }
}
