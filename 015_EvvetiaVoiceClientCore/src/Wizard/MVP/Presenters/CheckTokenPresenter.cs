using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Extensions;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Common;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Loggers;
using System.IO;
using Evvetia.ValidationMessage;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Extension;
using Evvetia.Entities.Packages;
using Evvetia.Entities.Entity;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.Extensions;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Dto;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
  /// <summary>
  /// Представлнение страницы подготовки станции записи (Шаг 7)
  /// </summary>
  public class CheckTokenPresenter : WizardPresenterBase<ICheckTokenView>
  {

    #region Fields
    /// <summary>
    /// Format template for the damaged-file dialog: {0} takes the bad file name and {1} the key
    /// file name without its directory, which is empty when no key file is known.
    /// </summary>
    private const string InvalidFileText = "Пригласите технического специалиста.\r\n" +
                                       "Дальнейшие действия:\r\n" +
                                       "Проверьте работоспособность и содержимое ФЛЕШ-НАКОПИТЕЛЯ средствами операционной системы. При необходимости используйте другой флеш-накопитель с ЭМ.\r\n" +
                                       "\r\n" +
                                        "При обращении на горячую линию необходимо сообщить следующие сведения:\r\n" +
                                        "\tКод ошибки «306»\r\n" +
                                        "\tНаименование файла ЭМ: {0}\r\n" +
                                        "\tНаименование ключа: {1}";
    /// <summary>
    /// Сервис работы с ключами
    /// </summary>
    IEvvetiaDataService _evvetiaDataService;
    /// <summary>
    /// Управляет интерфейсом 
    /// </summary>
    IUIManager _uiManager;
    /// <summary>
    /// Сервис проверки ключей 
    /// </summary>
    IEvvetiaValidatorService _evvetiaValidatorService;
    /// <summary>
    /// Управляет файлами
    /// </summary>
    private IFullPackageManager _fullPackageManager;

    /// <summary>
    /// Процессор 
    /// </summary>
    WorkerProcessor _startupProcessor;
    /// <summary>
    /// Filled by LoadEvvetiaPackage through GetPackage's out parameter, and used later for journal
    /// entries about the package in use or deleted.
    /// </summary>
    private ReservePackage _packageInfo;
    #endregion Fields

    #region Propertyes

    /// <summary>
    /// Название шага мастера
    /// </summary>
    public override string StepName
    {
      get { return "Подготовка станции записи"; }
    }
    /// <summary>
    /// Описание шага мастера
    /// </summary>
    public override string Description
    {
      get { return _uiManager.ActivateTokenLabel; }
    }
    /// <summary>
    /// Отображения кнопок навигации. 
    /// Отключаем кнопки "Назад" и "Далее"
    /// </summary>
    public override bool WizardButtonsIsVisible
    {
      get { return false; }
    }
    /// <summary>
    /// Non-null means a reserve package exists for this auditorium, so ReadEvvetia decrypts from it
    /// instead of reading the drive.
    /// </summary>
    private IEnumerable<PackageEvvetia> _evvetiaPackage { get; set; }
    public override bool WizardBreadcumbIsVisible => true;
    #endregion Propertyes

    /// <summary>
    /// Конструктор класса
    /// </summary>
    /// <param name="datasource">Сервис данных</param>
    /// <param name="evvetiaDataService">Сервис работы с КИМ</param>
    /// <param name="uiManager">Управляет интерфейсом</param>
    /// <param name="evvetiaValidatorService">Сервис проверки ключей </param>
    /// <param name="logger">Интерфейс работы с журналом (логом)</param>
    /// <param name="fullPackageManager">Управляет файлами</param>
    /// <param name="form">Представление страницы подготовки станции записи</param>
    public CheckTokenPresenter(
      IVoiceDatasourceService datasource,
      IEvvetiaDataService evvetiaDataService,
      IUIManager uiManager,
      IEvvetiaValidatorService evvetiaValidatorService,
      ILogger logger,
      IFullPackageManager fullPackageManager,
      ICheckTokenView form)
      : base(datasource, logger, form, WizardType.Organizator)
    {
      _evvetiaDataService = evvetiaDataService;
      _uiManager = uiManager;
      // Service and validator messages can come from the worker thread, so both handlers marshal
      // onto the UI thread through DoInvoke.
      _evvetiaDataService.Message += EvvetiaDataService_Message;
      _evvetiaValidatorService = evvetiaValidatorService;
      _fullPackageManager = fullPackageManager;
      View.OnTryDecryptEvvetia += View_OnTryDecryptEvvetia;
      View.OnDeletePackage += View_DeletePackate;
      this.View.OnDeleteReservePackage += View_OnDeleteReservePackage;
      View.OnComplete += View_OnComplete;
      View.OnStartExam += StartExam;
      View.ChangeKey += View_ChangeKey;
      View.OnDisplayStatus += View_OnDisplayStatus;
      _evvetiaValidatorService.Message += _evvetiaValidatorService_Message;
      // When a package arrives through the wizard form, the package info and view are reloaded so
      // the step matches what is now on disk.
      WizardForm.OnEvvetiaPackageLoaded +=new EvvetiaPackageLoaded(View_OnPackageLoaded);
    }

    /// <summary>
    /// The file name is ignored; the current package is always re-read from the auditorium info.
    /// </summary>
    private void View_OnPackageLoaded(string fullFileName)
    {
      LoadEvvetiaPackage();
    }

    /// <summary>
    /// Clears first so the key status is redrawn once, followed by the extra message, and does not
    /// pile up on older lines.
    /// </summary>
    private void View_OnDisplayStatus(EvvetiaValidatorMessage obj)
    {
      View.ClearStatus();
      DisplayStatus(obj);
    }

    private void  View_ChangeKey()
    {
      ToStep(WizardPresenterStepEnum.KeyProcessingPresenter);      
    }

    /// <summary>
    /// Возникает для оповещения в процессе чтения и декодирования КИМ
    /// </summary>
    /// <param name="message">Сообщение</param>
    /// <param name="checkRuleResult">Результат проверки</param>
    /// <param name="dataError">Данные об ошибки для всплывающего окна</param>
    private void EvvetiaDataService_Message(string message, Evvetia.ValidationMessage.Enums.CheckRuleResult checkRuleResult, DataError dataError = null)
    {
      CurrentView.DoInvoke(() =>
      {
        View.SetEvvetiaError(message, checkRuleResult, dataError);
      });    
    }

    /// <summary>
    /// isEvvetia selects the channel: exam-material errors go to the error panel with dialog data, and
    /// other messages are plain status lines without it.
    /// </summary>
    private void _evvetiaValidatorService_Message(string message, Evvetia.ValidationMessage.Enums.CheckRuleResult checkRuleResult, bool isEvvetia, DataError dataError)
    {
      CurrentView.DoInvoke(() =>
      {
        if (isEvvetia)
        {
          View.SetEvvetiaError(message, checkRuleResult, dataError);
        }
        else
        {
          View.SetMessage(message, checkRuleResult, null);
        }
      });
    }

    /// <summary>
    /// Обработчик нажатия кнопки "продолжить"
    /// </summary>
    private void View_OnComplete()
    {
      if (View.ValidateForm())
        ToStep(WizardPresenterStepEnum.SummaryPresenter);
    }
    /// <summary>
    /// Обработчик нажатия кнопки "перейти к экзамену"
    /// </summary>
    private  void StartExam()
    {
      // Temporary package files are cleared only when Events.IsInternet() is true; otherwise they
      // stay in place.
      if (Events.IsInternet())
      {
        _fullPackageManager.ClearTemp();
      }
      CurrentView.DoInvoke(() =>
      {
        ToStep(WizardPresenterStepEnum.SummaryPresenter);
      });
    }
    /// <summary>
    /// The view stays locked until ReadEvvetia unlocks it on both the package path and the drive path.
    /// An exception before those unlocks would leave the view locked.
    /// </summary>
    private void View_OnTryDecryptEvvetia()
    {
      View.LockControl();
      var waiting = new WaitingForm(false);
      this._startupProcessor = new WorkerProcessor(waiting);
      this._startupProcessor.OnComplete += (a) =>
      {
        waiting.Hide();
      };
      _startupProcessor.RunProcess(async () => await ReadEvvetia());
      waiting.Run(CurrentView, $"Подождите, идет чтение ЭМ ...", true);
    }

    private void View_DeletePackate(ReservePackage package)
    {
      // Order matters: the package is removed before anything else so that a restart cannot pick
      // the package being deleted back up.
      Events.RemovePackage(package);// сначала удаляем пакет, чтобы при перезагрузке случайно не взять удаляемый пакет в работу
      // The journal entry records _packageInfo, the package loaded last, and not the package
      // argument, so it relies on the two being the same.
      EnvironmentService.AsyncRun(() => this.Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.DeletePackage, _packageInfo)));
      Logger.Info("Удален пакет {0}", package);
      LoadEvvetiaPackage();
    }

    private void View_OnDeleteReservePackage(FullPackage package)
    {
      _fullPackageManager.RemoveReservePackage(Events.GetAuditoriumInfo());
      Logger.Info("Файл с резервными ЭМ {0} удален", package.FullPackageFileName);
      LoadEvvetiaPackage();
    }

    private void LoadEvvetiaPackage()
    {
      // GetPackage returns null when there is no reserve package, which sends ReadEvvetia down the
      // drive-reading path.
      _evvetiaPackage = Events.GetAuditoriumInfo().GetPackage(out _packageInfo);
      View.SetPackageInfo(_packageInfo, Events.GetAuditoriumInfo().ReservePackage, _evvetiaPackage != null);
     
    }
    private async Task ReadEvvetia()
    {
      if (_evvetiaPackage != null)
      {
        EnvironmentService.AsyncRun(() => this.Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.UsedPackage, _packageInfo)));
        Logger.Info("Используется пакет {0}", _packageInfo);

        var result = false;
        // Decryption runs only if validation passes, so result stays false for an invalid package
        // and the start-exam button decides what happens next.
        if (_evvetiaValidatorService.ValidateEvvetiaPackage(_evvetiaPackage.Select(k => new System.Tuple<string, byte[]>(k.FileName, k.Evvetia)), out var packageItems))
        {
          var handle = IntPtr.Zero;
          result = _evvetiaDataService.DecryptPackage(packageItems, handle);
        }

        CurrentView.DoInvoke(() =>
        {
          View.UnLockControl();
        });

        // The wizard moves on automatically only when every package entry was decrypted. A partial
        // success only shows "start exam" if at least one item is in the container.
        if (_evvetiaDataService.Container.Count == _evvetiaPackage.Count() && result)
        {
          CurrentView.DoInvoke(() =>
          {
            ToStep(WizardPresenterStepEnum.SummaryPresenter);
          });
        }
        else
        {
          CurrentView.DoInvoke(() =>
          {
            View.SetVisibleStartExamBtn(!_evvetiaDataService.Container.IsEmpty);
          });
        }
      }
      else
      {
        EnvironmentService.AsyncRun(() => this.Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.LoadingEvvetiaFrom, $"Источник загрузки КИМ {Events.GetAuditoriumInfo().AuditoriumInfo.Source}")));
        Logger.Info("Источник загрузки КИМ {0}", Events.GetAuditoriumInfo().AuditoriumInfo.Source);

        // invalisFiles lists files that could not be read; FoundKeyInfo is passed on to the
        // validator together with the headers.
        var evvetiaOnDiskHeaders = AutofacBuilder.Get<ICdRomUtils>().ReadEvvetia(out var invalisFiles, out var FoundKeyInfo)
          .Select(i => new EvvetiaValidationItem { FileName = i.Item1, Header = i.Item2, Key = i.Item3 })
          .AsEnumerable();

        // Each damaged file gets its own error with code 306, but the remaining files are still
        // validated and decrypted.
        if ((invalisFiles != null) && (invalisFiles.Count > 0))
        {
          var errorMessage = EvvetiaValidatorMessage.GetByCode(306);
          var keyFile = Events.GetSymmetricKeyFileName();
          foreach (var invalidFile in invalisFiles)
          {
            var keyFileName = keyFile == null ? string.Empty : Path.GetFileName(keyFile);
            var message = $"Файл {invalidFile}. {errorMessage}";
            _evvetiaValidatorService_Message(message, errorMessage.CheckResult, true,
               new DataError
               {
                 Title = errorMessage.ToString(),
                 RedText = $"Файл ЭМ {invalidFile} поврежден",
                 Header = errorMessage.ToString(),
                 Text = string.Format(InvalidFileText, invalidFile, keyFileName)
               });
          }
        }

        // Validation runs after the damaged files are reported, so the user sees both kinds of
        // error.
        var result = _evvetiaValidatorService.Validate(evvetiaOnDiskHeaders, FoundKeyInfo);

        CurrentView.DoInvoke(() =>
        {
          View.UnLockControl();
        });

        // Stop here when validation fails or no headers were read from the drive.
        if (!result || !evvetiaOnDiskHeaders.Any())
        {
          return;
        }

        // The window handle is read on the UI thread because this code runs on the worker.
        var handle = CurrentView.DoInvokeReturn(() => CurrentView.Handle);
        await _evvetiaDataService.DecryptFiles(evvetiaOnDiskHeaders, handle);

        var owner = IntPtr.Zero;
        AppManager.Instance.Invoke(new Action(() => owner = CurrentView.Handle));
      
        // если все найдены, переходим к экзамену
        if ((_evvetiaDataService.Container.Count == evvetiaOnDiskHeaders.Count())
          && ((invalisFiles?.Any() != true)))
        {
          CurrentView.DoInvoke(() =>
          {
            ToStep(WizardPresenterStepEnum.SummaryPresenter);
          });
        }
        else
        {
          CurrentView.DoInvoke(() =>
          {
            View.SetVisibleStartExamBtn(!_evvetiaDataService.Container.IsEmpty);
          });
        }


      }
    }


    /// <summary>
    /// Moving forward is allowed only when the view's form validation passes.
    /// </summary>
    public override bool TryToNext()
    {
      if (!View.ValidateForm()) return false;
      return true;
    }


    #region Переопределяемые методы
    /// <summary>
    /// Метод отображения шага
    /// </summary>
    public override void DisplayStep()
    {

      base.DisplayStep();
      // The package is reloaded on every entry because it may have been deleted or replaced while
      // the step was hidden.
      LoadEvvetiaPackage();
      View.ClearStatus();
      DisplayStatus();
      View.HideReadKimsButton();
    }

    /// <summary>
    /// Shows the key state first, then either the refresh hint or the extra status that was passed
    /// in.
    /// </summary>
    public void DisplayStatus(EvvetiaValidatorMessage tokenExtraStatus = null)
    {
      var status = string.Empty;
      var info =Events.GetSymmetricKeyContainer();
      var keyFile = Events.GetSymmetricKeyFileName();
      var keyFileName = keyFile ==null ? string.Empty : Path.GetFileName(keyFile);

      // No key container loaded: only message 901 is shown, without the refresh hint or any extra
      // status.
      if (info == null)
      {
        var keyMessage = EvvetiaValidatorMessage.GetByCode(901);
        View.SetMessage(keyMessage.MessageType.GetDescription(", "),keyMessage.CheckResult);
        return;
      }

      if (info.Status == Evvetia.Crypto.Interfaces.KeyLoadStatus.Key)
      {
        status = $"Ключ доступа к ЭМ загружен: {keyFileName}";
        // Region name lookup assumes the region code exists in the datasource.
        status += $"{Environment.NewLine}Дата ключа доступа: {info.SymmetricKey.ExamDate:dd.MM.yyyy}. Регион: {info.SymmetricKey.RegionCode}-{Datasource.Get<Region>(x => x.RegionCode == info.SymmetricKey.RegionCode).RegionName}";
      }

      else if (info.Status == Evvetia.Crypto.Interfaces.KeyLoadStatus.Password)
      {
        status = $"Ключ по паролю загружен: {keyFileName}";
      }
      // For a status other than Key or Password this shows an empty success line.
      View.SetMessage($"{status}", Evvetia.ValidationMessage.Enums.CheckRuleResult.Success);

      if (tokenExtraStatus == null)
        View.SetMessage(_uiManager.RefreshTokenMessage, Evvetia.ValidationMessage.Enums.CheckRuleResult.Information);
      else
        View.SetMessage(tokenExtraStatus.ToString(), tokenExtraStatus.CheckResult);
    }
    #endregion Переопределяемые методы
  }
}
