/*
 * Task view with preparation and answer stages. A caller drives it through ExecuteCommand with the
 * shared IEvvetiaViewCommand, loads the document, attaches and stops the timer and sets
 * LevelUpdated. The view raises events for variant choice, next task, next, record start, timer
 * step and abort.
 */
using System;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ.Logic;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    /// <summary>
    /// EVVETIA step with preparation and answer timers and answer recording.
    /// </summary>
    public interface IEvvetiaViewOvz : IWizardView
    {
        void EndQuestionRequest();

        void ExecuteCommand(IEvvetiaViewCommand command);

        void StopTimer();

        void OnRecordComplete();

        LevelUpdatedEventArgs LevelUpdated { set; }

        event Action<int> ChooseVariant;

        event Action NextTask;

        event Action Next;

        event Action StartRecord;

        event Action OnTimerStep;

        event Action Abort;

        void AttachTimer();

        void LoadDocument(byte[] getDocument);
    }
}
