/*
 * Answer part of the task view: time line and digit, last-task flag, mic level and NextTask;
 * SetButtonText chooses the text from the task type and whether the question is the last.
 */
using System;
using Evvetia.Integrations.Enums;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ
{
    public interface IViewAnswer
    {
        event Action NextTask;
        float TimeLine { set; }
        string TimeDigit { set; }
        bool IsLastTask { set; }
        LevelUpdatedEventArgs MicIndicator { set; }

        void EndQuestionRequest();

        void SetButtonText(TaskType taskType, bool lastQuestion);
    }
}
