using System;
using System.Drawing;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Enum;

namespace Evvetia.Voice.Client.Core.Wizard.Base
{
    /// <summary>
    /// A single screen of the wizard, along with its display flags.
    /// </summary>
    public interface IWizardStep
    {
        /// <summary>
        /// Raised to request a switch to the given step.
        /// </summary>
        event Action<IWizardStep> OnSwitchToStep;

        event Action OnToNextStep;

        event Action OnToBackStep;

        /// <summary>
        /// Пытается перейти к следующему шагу в мастере
        /// </summary>
        /// <returns>Результат перехода</returns>
        bool TryToNext();

        /// <summary>
        /// Пытается перейти к предыдущему шагу в мастере
        /// </summary>
        /// <returns>Результат перехода</returns>
        bool TryToBack();

        /// <summary>
        /// Returns whether the step allows the wizard to close.
        /// </summary>
        bool TryToClose();

        /// <summary>
        /// Получает или задаёт тип мастера
        /// </summary>
        WizardType WizardType { get; set; }

        /// <summary>
        /// Получает заголовок шага
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Получает описание шага
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Получает наименование шага
        /// </summary>
        string StepName { get; }

        /// <summary>
        /// Получает признак того, что шаг был выполнен
        /// </summary>
        bool IsStepCompleted { get; }

        /// <summary>
        /// Отображает шаг
        /// </summary>
        void DisplayStep();

        /// <summary>
        /// showMessage controls whether validation failures are shown to the user.
        /// </summary>
        void ValidateStep(bool showMessage);

        IWizardView WizardControl { get; }

        /// <summary>
        /// Восстанавливает в контрол информацию о экзамене
        /// </summary>
        /// <param name="ctrl">Контрол экзамена</param>
        void SetupHeaderControl(WizardHeader ctrl);

        /// <summary>
        /// Устанавливает в строку кнопок информацию
        /// </summary>
        /// <param name="ctrl">Контрол экзамена</param>
        void SetupButtonsControl(ButtonsControl ctrl);

        /// <summary>
        /// Восстанавливает в панель breadcumb контролы
        /// </summary>
        /// <param name="ctrl">Контрол breadcumb</param>
        void SetupBreadcumbControl(Breadcrumb ctrl);

        /// <summary>
        /// Обозначает необходимость показа контрола экзамена
        /// </summary>
        bool WizardHeaderIsVisible { get; }

        /// <summary>
        /// Обозначает необходимость показа контрола breadcumb
        /// </summary>
        bool WizardBreadcumbIsVisible { get; }

        /// <summary>
        /// Обозначает необходимость показа контрола строки кнопок
        /// </summary>
        bool WizardButtonsIsVisible { get; }
        
        /// <summary>
        /// Возвращает усановленный признак того, что в мастере нужно "Запускать приложение в полноэкранном режиме "
        /// </summary>
        bool ShowInFullScreenMode { get;}

        /// <summary>
        /// Whether the source type is displayed on this step.
        /// </summary>
        bool ShowSourceType { get; }

        /// <summary>
        /// Возвращает усановленный признак того, что в мастере нужно отображать кнопку "Предыдущий шаг"
        /// </summary>
        bool BackButtonIsVisible { get; }

        /// <summary>
        /// Возвращает усановленный признак того, что в мастере нужно отображать синий разворачиваемый блок в котором находятся иконки монитора, музыки и т.д.
        /// </summary>
        bool AudioSettingsIsVisible { get; }

        Color BackColor { get; set; }

        /// <summary>
        /// A null value means no custom label color.
        /// </summary>
        Color? LabelColor { get; set; }

        /// <summary>
        /// Обработчик нажатия на клавиатуру
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="keyEventArgs">Информация о нажатых кнопках</param>
        void OnKeyDown(object sender, KeyPressedEventArgs keyEventArgs);
    }
}
