using Evvetia.Common;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using System;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Common.Infrastructure;
using Evvetia.Voice.Datasource.Loggers;
using Evvetia.Common.Infrastructure.Enums;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
  /// <summary>
  /// Представлнение дополнительной настройки станции записи шаг 2
  /// </summary>
  public class DemoEvvetiaResultPresenter : WizardPresenterBase<IDemoEvvetiaResult>
  {
    /// <summary>
    /// Реальное имя шага.Потомок должен переопределить. (Шаг мастера)
    /// </summary>
    public override string StepName => "Проверка тестового КИМ";

    /// <summary>
    /// Описание шага мастера
    /// </summary>
    public override string Description => "Проверка качества отображения и масштабируемости тестового КИМ";

    /// <summary>
    /// Отображения кнопок навигации. 
    /// Отключаем кнопки "Назад" и "Далее"
    /// </summary>
    public override bool WizardButtonsIsVisible => false;

    /// <summary>
    /// Отображение кнопки "настройки".
    /// </summary>
    public override bool SettingsIsVisible => true;

    /// <summary>
    /// Конструктор класса
    /// </summary>
    /// <param name="datasource">Сервис данных</param>
    /// <param name="logger">Интерфейс работы с журналом (логом)</param>
    /// <param name="form">Представление страницы предварительной настройки станции записи (Шаг 2)</param>
    /// <param name="wizardType">wizardType из принимающего класса</param>
    public DemoEvvetiaResultPresenter(
      IVoiceDatasourceService datasource,
      ILogger logger,
      Type form, WizardType wizardType)
      : base(datasource, logger, form, wizardType)
    {
      
      // No view type of its own: the view is built from the form Type and the wizardType the
      // caller passes in.
      View.OnComplete += View_OnComplete;
      View.OnFailure += View_OnFailure;
    }

    private void View_OnFailure()
    {
      // The journal records the verdict as 0 for rejected and 1 for accepted, and the same flag
      // goes to Events.
      EnvironmentService.AsyncRun(() => this.Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.UserResponseOnTestEvvetia, 0)));
      Events.TestEvvetiaShowComplete(false);
      ToStep(WizardPresenterStepEnum.StartupTestFont32Presenter);
    }

    /// <summary>
    /// An accepted verdict writes 1 to the journal and true to Events, then goes to the same next
    /// step as a rejection.
    /// </summary>
    private void View_OnComplete()
    {
      EnvironmentService.AsyncRun(() => this.Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.UserResponseOnTestEvvetia, 1)));
      Events.TestEvvetiaShowComplete(true);
      ToStep(WizardPresenterStepEnum.StartupTestFont32Presenter);
    }
  }
}
