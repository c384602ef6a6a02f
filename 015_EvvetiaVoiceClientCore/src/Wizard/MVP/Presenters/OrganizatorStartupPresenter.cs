/*
 * Runs the wizard step that launches the organizer workstation. Its title is fixed and the
 * breadcrumb and wizard buttons are hidden, so the view's start event is the only way forward.
 * That event sets the shared Events.IsOrganizatorStarted flag, which is also what IsStepCompleted
 * reports. It then queues a startup journal entry and advances the wizard.
 */
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Voice.Client.Core.Common;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Properties;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.View.RecordState;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Loggers;
using System;
using Evvetia.Common;
using Evvetia.Common.Services;
using Evvetia.Extension;
using Evvetia.Voice.Client.Core.Core.FactoryThread;
using MACTrackBarLib;
using VoiceApi;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.AutofacImpl;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration.ApplicationTechnologyText;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public class OrganizatorStartupPresenter : WizardPresenterBase<IOrganizatorStartupView>
    {
        #region Properties

        public override String StepName => "";

        public override string Title => "Запуск АРМ Организатора";



        public override bool WizardBreadcumbIsVisible => false;

        public override bool WizardButtonsIsVisible => false;

        #endregion


        /// <summary>
        /// The form type and wizard type are handed to the base unchanged; only the view's OnStart
        /// event is wired here.
        /// </summary>
        public OrganizatorStartupPresenter(IVoiceDatasourceService datasource, ILogger logger, Type form, WizardType wizardType)
            : base(datasource, logger, form, wizardType)
        {
            View.OnStart += StartOrganizatorArm;
        }

        /// <summary>
        /// Reads the same flag that StartOrganizatorArm sets, so the step counts as complete once
        /// start has been pressed.
        /// </summary>
        public override bool IsStepCompleted => Events.IsOrganizatorStarted;
        private void StartOrganizatorArm()
        {
            // The flag is set before navigation, so the completion check sees the step as done
            // when the wizard moves on.
            Events.IsOrganizatorStarted = true;
            // EnvironmentService.AsyncRun queues the journal write, so advancing does not wait for
            // it to be saved.
            EnvironmentService.AsyncRun(() => Datasource.SaveJournal(ActionEnum.EVVETIA_STARTUP.Set()));
            ToNextStep();
        }



    }
}
