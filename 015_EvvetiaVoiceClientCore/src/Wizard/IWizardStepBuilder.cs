using System;
using System.Collections.Generic;
using System.Threading;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard
{
    /// <summary>
    /// Builds wizard steps and navigates between them, one step at a time.
    /// </summary>
    public interface IWizardStepBuilder
    {
        /// <summary>
        /// Событие, возникающее при инициализации шага
        /// </summary>
        event Action<IWizardStep> OnPreload;

        /// <summary>
        /// Получает тип шага
        /// </summary>
        /// <param name="step"></param>
        /// <returns></returns>
        WizardPresenterStepEnum? GetStepType(IWizardStep step);

        /// <summary>
        /// Скрывает все шаги
        /// </summary>
        void HideAllSteps();

        /// <summary>
        /// Получает начальный шаг в режиме отображения
        /// </summary>
        /// <returns></returns>
        IWizardStep GetStartupControl();

        /// <summary>
        /// Получает следующий шаг в режиме отображения
        /// </summary>
        /// <returns></returns>
        IWizardStep GetNextStepControl();

        /// <summary>
        /// Получает предыдущий шаг в режиме отображения
        /// </summary>
        /// <returns></returns>
        IWizardStep GetPreviousStepControl();

        /// <summary>
        /// Получает шаг мастера по его типу
        /// </summary>
        /// <param name="controlType">Тип шага мастера</param>
        /// <returns></returns>
        IWizardStep GetControl(WizardPresenterStepEnum? controlType);

        /// <summary>
        /// Строит Breadcumb
        /// </summary>
        /// <param name="current"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        List<System.Windows.Forms.Control> BuildBreadcumb(IWizardStep current, CancellationToken token);

        /// <summary>
        /// Активирует построитель
        /// </summary>
        void Activate();

    }

    /// <summary>
    /// Raised with the full name of a loaded package.
    /// </summary>
    public delegate void EvvetiaPackageLoaded(string packageFullName);
}
