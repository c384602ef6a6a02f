using Evvetia.Common;
using Evvetia.Voice.Client.Core.Core.Entity;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using System.Linq;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Common.Infrastructure;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
  /// <summary>
  /// Представлнение дополнительной настройки станции записи шаг 2
  /// </summary>
  public class DemoEvvetiaPreparePresenter : WizardPresenterBase<IDemoEvvetiaPrepareView>
  {
    /// <summary>
    /// Конфигруация приложения 
    /// </summary>
    private readonly IApplicationConfiguration _applicationConfiguration;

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
    /// Отключаем кнопку
    /// </summary>
    public override bool SettingsIsVisible => false;

    /// <summary>
    /// Конструктор класса
    /// </summary>
    /// <param name="datasource">Сервис данных</param>
    /// <param name="applicationConfiguration">конфигурация приложения</param>
    /// <param name="logger">Интерфейс работы с журналом (логом)</param>
    /// <param name="form">Представление страницы предварительной настройки станции записи (Шаг 2)</param>
    public DemoEvvetiaPreparePresenter(
      IVoiceDatasourceService datasource,
      IApplicationConfiguration applicationConfiguration,
      ILogger logger,
      IDemoEvvetiaPrepareView form)
      : base(datasource, logger, form, WizardType.DemoEvvetiaShow)
    {
      _applicationConfiguration = applicationConfiguration;      
      this.View.OnComplete += View_OnComplete;
      this.View.OnFailure += View_OnFailure;
      this.View.OnShowEvvetia += View_OnShowEvvetia;
    }

    /// <summary>
    /// Метод отображения шага
    /// </summary>
    public override void DisplayStep()
    {
      // The page mode comes from the auditorium setting for showing all pages of the test
      // material.
      View.SetupStep(Events.GetAuditoriumInfo().TestEvvetiaShowAllPages);
      // Start is offered only when scaling and fonts pass the check. Otherwise the view shows the
      // error and stays without a start.
      if (CheckFontVoice())
      {
        View.ShowStart(true);
      }
      base.DisplayStep();
    }

    /// <summary>
    /// A failure moves to the same next step as completion but does not mark the test shown, so the
    /// result stays unrecorded.
    /// </summary>
    private void View_OnFailure()
    {
      ToStep(WizardPresenterStepEnum.StartupTestFont32Presenter);
    }

    private void View_OnComplete()
    {
      Events.TestEvvetiaShowComplete(true);
      ToStep(WizardPresenterStepEnum.StartupTestFont32Presenter);
    }

    private void View_OnShowEvvetia()
    {
      ToStep(WizardPresenterStepEnum.DemoEvvetiaShowPresenter);
    }

    private bool CheckFontVoice()
    {
      var owner = AppManager.Instance.Owner;
      // The Graphics comes from the owner window, so the check measures the display the station
      // runs on; using disposes the checker.
      using (var fontSize = new VoiceFontSize(owner.CreateGraphics()))
      {
        // Scaling is checked before fonts, so only one error is shown at a time.
        if (!fontSize.CheckFontWindows())
        {
          View.FontSizeError("Перед началом просмотра КИМ необходимо установить обычный размер шрифта и других элементов на экране (100%, значение по умолчанию).");
          return false;
        }
        else
        {
          // Both font names must be present. The message lists the same two names, so a change to
          // the array needs the same change in the message.
          if (!fontSize.CheckListFont(new[] { "Segoe UI", "segoeuil" }))
          {
            var message = $"Отсутствуют шрифты, необходимые для корректного отображения КИМ: {string.Join(", ", "Segoe UI", "segoeuil")}. Переустановите Станцию записи ответов от пользователя с правами администратора.";
            View.FontNotFoundError(message);
            return false;
          }
        }
      }
      return true;
    }


  }
}
