/*
 * Holds the task state that the view's commands act on: the current task, preparation and answer
 * metadata, the position within the task, and the durations. NextStep moves on, and OnStepChange
 * reports each change.
 */
using System;
using Evvetia.Creator;
using Evvetia.Integrations.Enums;

namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ.Logic
{
    /// <summary>
    /// Task state of the EVVETIA view: the current task, preparation and answer, and the current step.
    /// </summary>
    public interface IEvvetiaViewCommand
    {
        MetaDataTask CurrentTask { get; set; }
        MetaDataPreparation CurrentPreparation { get; set; }
        MetaDataAnswer CurrentAnswer { get; set; }
        bool CurrentTaskIsLast { get; }

        /// <summary>
        /// Advances EvvetiaStep and the task counters; listeners learn of it through OnStepChange.
        /// </summary>
        void NextStep();

        EvvetiaStep EvvetiaStep { get; }

        int TaskNumber { get; }

        TaskType TaskType { get; }

        int PreparationCount { get; }

        int QuestionNumber { get; }

        bool LastQuestion { get; }

        bool FirstQuestion { get; }

        bool FirstPreparation { get; }

        bool PreparationNumber { get; }

        event Action OnStepChange;

        int CurrentPageNumber { get; }

        /// <summary>
        /// Preparation and answer durations as ints, read per step.
        /// </summary>
        int PreparationDuration { get; }
        int AnswerDuration { get; }
    }
}
