/*
 * Runs the full-screen step where the user checks the registration form number and the EVVETIA
 * number. DisplayStep binds the selected variant from the EVVETIA data service, and confirmation
 * sets the current EVVETIA info as verified with the IsTruancy status, queues two journal entries
 * and advances. Going back records the Verifide time step in the configurator resolved from
 * Autofac, then returns to the selection step.
 */
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Extension;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Common.Services;
using Evvetia.Voice.Datasource.Loggers;
using System;
using System.Windows.Forms;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public class VerifideSelectedEvvetiaPresenter : WizardPresenterBase<IVerifideSelectedEvvetiaView>
    {
        private readonly IEvvetiaDataService _evvetiaDataService;

        #region Properties

        public override String StepName => "Учет номера КИМ";


        public override string Description => "Сверьте приведенный номера бланка регистрации и КИМ";


        public override bool FinishPrintIsVisible => false;

        public override bool WizardButtonsIsVisible => false;

        public override bool WizardHeaderIsVisible => false;

        public override bool WizardBreadcumbIsVisible => false;

        public override bool ShowInFullScreenMode => true;


        #endregion



        /// <summary>
        /// The EVVETIA data service is kept for DisplayStep, which reads its selected variant each
        /// time the step is shown.
        /// </summary>
        public VerifideSelectedEvvetiaPresenter(IVoiceDatasourceService datasource, ILogger logger, IVerifideSelectedEvvetiaView form, IEvvetiaDataService evvetiaDataService)
            : base(datasource, logger, form)
        {
            _evvetiaDataService = evvetiaDataService;
            View.OnAllOk += View_OnAllOk;
            View.OnPrev += View_OnPrev;
        }

        public override void DisplayStep()
        {
            // The view is bound before InitStep runs, so initialization sees the current selected
            // variant.
            View.BindData(_evvetiaDataService.Container.SelectedVariant);
            View.InitStep();
            base.DisplayStep();

        }


        /// <summary>
        /// Confirms the paper and form numbers: invalid input stops here; otherwise the EVVETIA is
        /// marked verified and given the IsTruancy status.
        /// </summary>
        private void View_OnAllOk()
        {
            if (!View.ValidateForm(true))
                return;
            var evvetiaInfo = Events.GetCurrentEvvetiaInfo();
            // Verifide is set even when the status is already IsTruancy; only the status change
            // and its log line are skipped.
            evvetiaInfo.Verifide = true;
            if (evvetiaInfo.Status != EvvetiaInfoStatusEnum.IsTruancy)
            {
                Logger.Debug("Изменен статус КИМ № {0} БР № {1} новый статус {2}({3}) старый статус {4}({5}) ", evvetiaInfo.EvvetiaNumber, evvetiaInfo.RegistrationNumber, EvvetiaInfoStatusEnum.IsTruancy.GetDescription(", "), EvvetiaInfoStatusEnum.IsTruancy, evvetiaInfo.Status.GetDescription(", "), evvetiaInfo.Status);
                evvetiaInfo.Status = EvvetiaInfoStatusEnum.IsTruancy;
            }

            // Journal writes run on the task pool; the EVVETIA info is saved and the step advanced
            // without waiting for them.
            TaskPool.WorkItem(() =>
            {
                // The lambda captures evvetiaInfo and reads the auditorium's activation code only
                // when the work item runs, which may be after SaveEvvetiaInfo below.
                Datasource.SaveJournalActiveEvvetiaNumber(evvetiaInfo.EvvetiaNumber, evvetiaInfo.RegistrationNumber);
                Datasource.SaveJournal(ActionEnum.EVVETIA_FOR_SOLVING.Set(1, Events.GetAuditoriumInfo().ActivationCode));
            });

            Events.SaveEvvetiaInfo(evvetiaInfo);
            ToNextStep();
        }


        /// <summary>
        /// The configurator's current step is set to Verifide before navigation, so the previous
        /// step starts from that time step.
        /// </summary>
        private void View_OnPrev()
        {
            Evvetia.Common.AutofacImpl.AutofacBuilder.Get<Configuration.IConfigurator>().AppStep.Step = Configuration.TimeStep.Verifide;
            ToStep(WizardPresenterStepEnum.VerifideSelectedStep);
        }

    }
}
