using Evvetia.Common.Infrastructure;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters.RegistrationNumberPresenters
{
    /// <summary>
    /// The registration number step: the number typed is checked by the build's presenter
    /// (TryNext), which then goes on by the participant's status (EvvetiaStatus); ending the exam
    /// from this step goes to saving the answers.
    /// </summary>
    public abstract class RegistrationNumberPresenterBase : WizardPresenterBase<IRegistrationNumberView>
    {
        protected RegistrationNumberPresenterBase(IVoiceDatasourceService datasource, IConfigurator configurator, ILogger logger,
            IRegistrationNumberView view, WizardType wizardType)
            : base(datasource, logger, view, wizardType)
        {
            Configurator = configurator;
            View.Next += () => TryNext();
            View.CloseExam += () => ToStep(WizardPresenterStepEnum.SaveResult);
        }

        protected IConfigurator Configurator { get; }

        public abstract bool TryNext();

        protected abstract void EvvetiaStatus(EvvetiaInfo evvetiaInfo);

        public override bool TryToNext() => TryNext();

        public override void DisplayStep()
        {
            base.DisplayStep();
            View.ClearForm(Events.GetAuditoriumInfo()?.SubjectCode?.SubjectName);
        }
    }
}
