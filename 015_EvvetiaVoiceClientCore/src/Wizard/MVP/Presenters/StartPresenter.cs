/*
 * Shows the full-screen welcome step that opens the exam, with the wizard header, breadcrumb,
 * buttons and finish-print hidden. Pressing Next on the view marks the current EVVETIA info as
 * IsShowing through the shared Events store and then moves the wizard on.
 */
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Common.Infrastructure;
using Evvetia.Extension;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    /// <summary>
    /// Приветсвие
    /// </summary>
    public class StartPresenter : WizardPresenterBase<IStartView>
    {

        /// <summary>
        /// Uses the base constructor that takes no wizard type; only the view's Next event is
        /// wired.
        /// </summary>
        public StartPresenter(IVoiceDatasourceService datasource, ILogger logger, IStartView form)
         : base(datasource, logger, form)
        {
            View.Next += View_Next;
        }

        /// <summary>
        /// Marks the current EVVETIA as being shown, and saves it only when its status actually
        /// changes, then advances.
        /// </summary>
        private void View_Next()
        {
            var evvetiaInfo = Events.GetCurrentEvvetiaInfo();
            if (evvetiaInfo.Status != EvvetiaInfoStatusEnum.IsShowing)
            {
                // Logs the EVVETIA and registration numbers together with the new and old
                // statuses, each as its description and its enum value.
                Logger.Debug("Изменен статус КИМ № {0} БР № {1} новый статус '{2}'({3}) старый статус '{4}'({5}) ", evvetiaInfo.EvvetiaNumber, evvetiaInfo.RegistrationNumber, EvvetiaInfoStatusEnum.IsShowing.GetDescription(", "), EvvetiaInfoStatusEnum.IsShowing, evvetiaInfo.Status.GetDescription(", "), evvetiaInfo.Status);
                evvetiaInfo.Status = EvvetiaInfoStatusEnum.IsShowing;
                Events.SaveEvvetiaInfo(evvetiaInfo);
            }
            ToNextStep();
        }

        public override string StepName => "Начало экзамена";


        public override string Description => "Начало экзамена";


        public override bool FinishPrintIsVisible => false;

        public override bool WizardButtonsIsVisible => false;

        public override bool WizardHeaderIsVisible => false;

        public override bool WizardBreadcumbIsVisible => false;

        /// <summary>
        /// Together with the hidden-chrome flags above, this makes the step a bare full-screen
        /// page.
        /// </summary>
        public override bool ShowInFullScreenMode => true;
    }
}
