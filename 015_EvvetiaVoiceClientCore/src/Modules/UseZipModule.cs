/*
 * Autofac module that registers KeyUploadForZipArchivePresenter as a single shared IWizardStep
 * under the same KEYS key as UseCspModule. If both modules load, Autofac resolves that key to the
 * later registration.
 */
using Autofac;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.MVP.Presenters;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Modules
{
    /// <summary>
    /// Модуль реализации механизма использования zip-архива ключей
    /// </summary>
    public class UseZipModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder
                .RegisterType<KeyUploadForZipArchivePresenter>()
                .Keyed<IWizardStep>(WizardPresenterStepEnum.KEYS)
                .AutoActivate()
                .SingleInstance();
        }
    }
}
