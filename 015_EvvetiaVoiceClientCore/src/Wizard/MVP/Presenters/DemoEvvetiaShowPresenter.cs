using Evvetia.Common;
using Evvetia.Common.Extensions;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Services.Evvetia;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Common.Infrastructure;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
  /// <summary>
  /// Представлнение шага демонстрации тестового КИМ
  /// </summary>
  public class DemoEvvetiaShowPresenter : WizardPresenterBase<IDemoEvvetiaShowView>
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
    /// Отображение кнопки "настройки".
    /// Отключаем кнопку
    /// </summary>
    public override bool SettingsIsVisible => false;

    /// <summary>
    /// Кнопка "печать экзаменационных работ"
    /// </summary>
    public override bool FinishPrintIsVisible => false;

    /// <summary>
    /// Отображения кнопок навигации. 
    /// Отключаем кнопки "Назад" и "Далее"
    /// </summary>
    public override bool WizardButtonsIsVisible => false;

    /// <summary>
    ///  шапка мастера
    /// </summary>
    public override bool WizardHeaderIsVisible => false;

    /// <summary>
    ///  Breadcumb мастера
    /// </summary>
    public override bool WizardBreadcumbIsVisible => false;

    /// <summary>
    /// Находится ли мастер в полноэкранном режиме
    /// </summary>
    public override bool ShowInFullScreenMode => true;
    /// <summary>
    /// One waiting form for the presenter's lifetime is reused on every DisplayStep.
    /// </summary>
    private readonly WaitingForm _waiting = new WaitingForm(false);

    #region Fields

    /// <summary>
    /// Сервис по работе с КИМ
    /// </summary>
    private readonly IDemoEvvetiaService _demoEvvetiaService;

    /// <summary>
    /// Процессор демо КИМ
    /// </summary>
    EvvetiaDemoService service;

    /// <summary>
    /// Процессор 
    /// </summary>
    WorkerProcessor _startupProcessor;

    /// <summary>
    /// Версия приложения
    /// </summary>
    private readonly IVersionConfiguration _versionConfiguration;
    #endregion Fields
    /// <summary>
    /// Конструктор класса
    /// </summary>
    /// <param name="datasource">Сервис данных</param>
    /// <param name="demoEvvetiaService">Сервис работы с КИМ</param>
    /// <param name="logger">Интерфейс работы с журналом (логом)</param>
    /// <param name="form">Представление шага по валидации технического оборудования</param>
    /// <param name="versionConfiguration">Версия приложения</param>
    public DemoEvvetiaShowPresenter(IVoiceDatasourceService datasource, IDemoEvvetiaService demoEvvetiaService,
      ILogger logger, IDemoEvvetiaShowView form, IVersionConfiguration versionConfiguration)
        : base(datasource, logger, form, WizardType.DemoEvvetiaShow)
    {
      _demoEvvetiaService = demoEvvetiaService;
      _versionConfiguration = versionConfiguration;
      this.View.OnPreviosWindow += View_OnPreviosWindow;
    }

    /// <summary>
    /// The view is cleared after the step change so the shown material does not stay in the
    /// control.
    /// </summary>
    private void View_OnPreviosWindow()
    {
      ToStep(WizardPresenterStepEnum.DemoEvvetiaShowKeyPresenter);
      View.Clear();
    }

    /// <summary>
    /// Метод отображения шага
    /// </summary>
    public override void DisplayStep()
    {
      // Clears the previous page before loading, so returning to this step never shows stale
      // material during the wait.
      View.Clear();
      // The wait is shown before the worker starts; the worker's OnComplete hides it.
      _waiting.Run(this.View as UserControl, $"Подождите, идет чтение КИМ ...", false);
      this._startupProcessor = new WorkerProcessor(_waiting);
      this._startupProcessor.OnComplete += (a) =>
      {
        _waiting.Hide();
      };
      // Loading runs on the worker; the page is shown on the UI thread in PrepareDisplayNextImage.
      _startupProcessor.RunProcess(() => PrepareDisplayNextImage());
      base.DisplayStep();
    }

    /// <summary>
    /// Подготовка 
    /// </summary>
    private void PrepareDisplayNextImage()
    {
      var result = Events.GetAuditoriumInfo();
      // The test material is chosen by the auditorium's subject code.
      var demoEvvetia = GetDemoEvvetia(result.SubjectCode.SubjectCode);
      service = EvvetiaDemoService.Instance(demoEvvetia);
      (this.View as UserControl).DoInvoke(() =>
      {
        View.ShowPage(service.GetDocument());
      });
    }

    /// <summary>
    /// Возвращает тестовый КИМ
    /// </summary>
    /// <param name="subjectCode">код предмета</param>
    /// <returns></returns>
    private byte[] GetDemoEvvetia(int subjectCode)
    {
      return _demoEvvetiaService.GetDemoEvvetia(subjectCode);
    }
  }
}
