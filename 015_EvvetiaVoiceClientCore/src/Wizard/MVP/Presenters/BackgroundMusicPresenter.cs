/*
 * Presenters for two full-screen steps of the participant's part: choosing the background melody
 * and starting the exam. The melody step fills the view with three melodies on load. On completion
 * it stores the chosen index in the auditorium record and, when a current participant record
 * exists, the index and volume there as well, writes both to the journal and moves on. The start
 * step shows the variant currently selected in the data service and leaves through the view's
 * start and back events.
 */
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Resources;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Loggers;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    /// <summary>
    /// Выбор фоновой мелодии участником; шаг пропускается, когда мелодия отключена
    /// </summary>
    public class BackgroundMusicPresenter : WizardPresenterBase<IBackGroundMusicView>
    {
        public BackgroundMusicPresenter(IVoiceDatasourceService datasource, ILogger logger, IBackGroundMusicView form)
            : base(datasource, logger, form)
        {
            View.OnViewLoad += View_OnViewLoad;
            View.OnComplete += View_OnComplete;
        }

        private void View_OnViewLoad()
        {
            View.ClearMelody();
            View.AddMelody(Waves.Melody1);
            View.AddMelody(Waves.Melody2);
            View.AddMelody(Waves.Melody3);
        }

        /// <summary>
        /// The index is the zero-based position in the list filled by View_OnViewLoad, so 0 is
        /// Melody1.
        /// </summary>
        private void View_OnComplete(int melodyIndex, float volume)
        {
            var examInfo = Events.GetAuditoriumInfo();
            examInfo.MelodyIndex = melodyIndex;
            Events.SaveAuditoriumInfo(examInfo);
            // Without a current participant record, only the auditorium record and the journal get
            // the choice.
            var evvetiaInfo = Events.GetCurrentEvvetiaInfo();
            if (evvetiaInfo != null)
            {
                evvetiaInfo.MelodyIndex = melodyIndex;
                evvetiaInfo.Volume = volume;
                Events.SaveEvvetiaInfo(evvetiaInfo);
            }
            // The journal gets the index plus one, so the first melody is logged as 1.
            Datasource.SaveJournal(ActionEnum.BackGroundMelody.Set(melodyIndex + 1));
            Datasource.SaveJournal(ActionEnum.BackGroundMelodyVolume.Set(volume));
            ToNextStep();
        }

        public override void DisplayStep()
        {
            // A missing auditorium record counts as not muted, since null compared with true is
            // false.
            if (Events.GetAuditoriumInfo()?.MuteMelody == true)
            {
                // Deferred through BeginInvoke so the move to the next step runs after DisplayStep
                // has returned, not inside it.
                CurrentView.DoBeginInvoke(ToNextStep);
                return;
            }
            // A shown step starts with no melody selected, even if one was chosen on an earlier
            // visit.
            View.ClearSelection();
        }

        public override string StepName => "Выбор фоновой мелодии";

        public override string Description => "Выбор фоновой мелодии";

        public override bool FinishPrintIsVisible => false;

        public override bool WizardButtonsIsVisible => false;

        public override bool WizardHeaderIsVisible => false;

        public override bool WizardBreadcumbIsVisible => false;

        public override bool ShowInFullScreenMode => true;
    }

    /// <summary>
    /// Начало экзамена участника с выбранным КИМ
    /// </summary>
    public class ActivationExamPresenter : WizardPresenterBase<IActivationExam>
    {
        public ActivationExamPresenter(IVoiceDatasourceService datasource, ILogger logger, IActivationExam form)
            : base(datasource, logger, form)
        {
            View.OnStart += ToNextStep;
            View.OnPrev += ToBackStep;
        }

        public override void DisplayStep()
        {
            base.DisplayStep();
            // Read each time the step is shown, so the view gets the variant selected at that
            // moment.
            View.InitData(AutofacBuilder.Get<IEvvetiaDataService>().Container.SelectedVariant);
        }

        public override string StepName => "Начало экзамена";

        public override string Description => "Начало экзамена";

        public override bool WizardButtonsIsVisible => false;

        public override bool ShowInFullScreenMode => true;
    }
}
