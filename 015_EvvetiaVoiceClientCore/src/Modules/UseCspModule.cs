/*
 * Autofac module that registers KeyUploadPresenter as a single shared IWizardStep under the KEYS
 * key. AutoActivate makes it be created when the container is built.
 */
using Autofac;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.MVP.Presenters;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Modules
{
    /// <summary>
    /// Модуль реализации механизма КриптоПРО
    /// </summary>
    public class UseCspModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder
                .RegisterType<KeyUploadPresenter>()
                .Keyed<IWizardStep>(WizardPresenterStepEnum.KEYS)
                .AutoActivate()
                .SingleInstance();
        }
    }
}
