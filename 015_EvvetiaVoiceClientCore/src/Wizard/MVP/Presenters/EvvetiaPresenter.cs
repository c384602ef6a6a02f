/*
 * Runs the exam step on the standard view. DisplayStep clears the view parts, builds an
 * EvvetiaViewCommand from the selected variant's tasks, and starts the background melody only when
 * the version configuration enables it. It then binds the variant document and renders the
 * command. The command re-renders the view on each step change. The view's next-task and
 * choose-variant events and Ctrl+N advance or steer the command, Abort moves it to the Abort step,
 * and Next returns to the EVVETIA info step. This presenter does not record audio.
 */
using System.Windows.Forms;

using Evvetia.Common.Extensions;

using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ.Logic;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Loggers;

using Evvetia.Integrations.Enums;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public class EvvetiaPresenter : WizardPresenterBase<IEvvetiaView>
    {
        private readonly IVersionConfiguration _versionConfiguration;
        private readonly ILogger _logger;
        private int _recordDuration;

        private int numberQuestion;
        /// <summary>
        /// Its Container.SelectedVariant supplies both the task list for the command and the
        /// document bound to the view.
        /// </summary>
        private IEvvetiaDataService _selectedVariant;

        private readonly IBackGroundMelodyConfiguration _melodyConfiguration;

        /// <summary>
        /// Null until DisplayStep; View_Abort checks for null, but NextTask, ChooseVariant and
        /// OnKeyDown assume it has been set.
        /// </summary>
        private EvvetiaViewCommand _command;

        public EvvetiaPresenter(IVoiceDatasourceService datasource, IEvvetiaDataService evvetiaDataService, IBackGroundMelodyConfiguration melodyConfiguration, IVersionConfiguration versionConfiguration, ILogger logger, IEvvetiaView form) : base(datasource, logger, form, WizardType.Organizator)
        {
            _versionConfiguration = versionConfiguration;
            _selectedVariant = evvetiaDataService;
            _melodyConfiguration = melodyConfiguration;
            _logger = logger;
            View.ChooseVariant += View_ChooseVariant;
            View.Next += View_Next;
            View.NextTask += View_NextTask;
            View.Abort += View_Abort;
        }

        private void View_Abort()
        {
            if (_command != null && _command.EvvetiaStep != EvvetiaStep.Abort)
            {
                // The abort is rendered explicitly after the command changes its step.
                _command.Abort();
                View.ExecuteCommand(_command);
            }
        }

        private void View_NextTask()
        {
            _command.NextStep();
        }

        private void View_ChooseVariant(int variant)
        {
            _command.ChooseVariant(variant);
        }

        public override string StepName
        {
            get { return "Экзамен"; }
        }

        public override bool FinishPrintIsVisible
        {
            get { return false; }
        }

        public override bool WizardButtonsIsVisible
        {
            get { return false; }
        }

        public override bool WizardHeaderIsVisible
        {
            get { return false; }
        }

        public override bool WizardBreadcumbIsVisible
        {
            get { return false; }
        }

        public override bool ShowInFullScreenMode
        {
            get { return true; }
        }

        public override void DisplayStep()
        {
            // The view parts are cleared before a new command is created and new data is bound.
            View.ClearParts();
            _command = new EvvetiaViewCommand(_selectedVariant.Container.SelectedVariant.Tasks(), _logger);
            _command.OnStepChange += () => View.ExecuteCommand(_command);

            // The melody is started only when the version configuration enables it, and never for
            // this step otherwise.
            if (_versionConfiguration.UseBackgroundMelody)
            {
                _melodyConfiguration.BackgroundMelodyPlay();
            }
            // Called after the command exists and before the document is bound and the command
            // rendered.
            base.DisplayStep();
            View.BindData(_selectedVariant.Container.SelectedVariant.GetDocument());
            View.ExecuteCommand(_command);
        }


        private void View_Next()
        {
            // The step change runs on whichever thread raises Next, without DoInvoke.
            ToStep(WizardPresenterStepEnum.EvvetiaInfo);
        }

        public override void OnKeyDown(object sender, KeyPressedEventArgs e)
        {
            // Ctrl+N always advances the command, whatever its current step.
            if (e.Modifier == ModifierKeys.Control && e.Key == Keys.N)
            {
                _command.NextStep();
            }
        }
    }
}
