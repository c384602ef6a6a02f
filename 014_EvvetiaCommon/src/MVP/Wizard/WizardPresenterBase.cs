namespace Evvetia.Common.MVP.Wizard
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Evvetia.Common.Infrastructure;

    /// <summary>
    /// Абстрактный класс предоставляет основу для создания Wizard-программ
    /// так как каждый шаг находится в одной форме-контейнере
    /// то логика открытия шага предполагает сокрытия предыдущего шага
    /// и представления текущего в контейнере
    /// После выполнения настроек вызывается событие перехода на следующий шаг
    /// данное событие обрабатывается контейнером а не формой (предыдущим шагом)
    /// </summary>
    public abstract class WizardPresenterBase<TWizardControlView> : IWizardStep
        where TWizardControlView : class, IWizardView
    {
        /// <summary>
        /// Derived steps supply the logger, and DisplayStep writes to it on every display.
        /// </summary>
        protected abstract ILogger Logger { get; }

        public abstract string StepName { get; }

        /// <summary>
        /// Only this constructor sets AccessDate; the view-taking constructors leave it at
        /// DateTime.MinValue. This one also leaves View null, which the members using View read
        /// without a check.
        /// </summary>
        protected WizardPresenterBase()
        {
            AccessDate = DateTime.Now;
        }

        /// <summary>
        /// Базовый конструктор шага Wizard-программы
        /// через Type создается объект фабрикой - ViewFactory.CreateObjectFactory
        /// </summary>
        /// <param name="form">Control Forms.UserControl</param>
        /// <param name="wizardType">Тип Wizard-а</param>
        protected WizardPresenterBase(Type form, WizardType wizardType)
        {
            // form needs a public parameterless constructor. ViewFactory caches the creation
            // delegate per type.
            ViewFactory.CreateObject createForm = ViewFactory.CreateObjectFactory(form);

            CurrentView = createForm() as UserControl;
            // A view that is not a UserControl ends construction early, leaving View null and
            // WizardType unset.
            if (CurrentView == null) return;

            // View is null when the control does not implement TWizardControlView, and then no
            // events are wired.
            View = CurrentView as TWizardControlView;
            if (View != null)
            {
                // The view's load is routed to this presenter's OnLoad override.
                View.OnViewLoad += OnLoad;
                View.OnSwitchToStep += step => OnSwitchToStep(step);
            }

            WizardType = wizardType;
        }

        protected WizardPresenterBase(IWizardView form, WizardType wizardType)
        {
            // Same wiring as the Type-based constructor, but for a view that already exists.
            CurrentView = form as UserControl;
            if (CurrentView == null) return;

            View = CurrentView as TWizardControlView;
            if (View != null)
            {
                View.OnViewLoad += OnLoad;
                View.OnSwitchToStep += step => OnSwitchToStep(step);
            }
            WizardType = wizardType;
        }

        /// <summary>
        /// Текущий элемент представления
        /// </summary>
        public UserControl CurrentView { get; set; }
        
        /// <summary>
        /// Текущий элемент представления
        /// </summary>
        public TWizardControlView View { get; private set; }

        /// <summary>
        /// Допустимость переход к следующей форме
        /// Основной метод - управляет переходом между формами
        /// </summary>
        /// <returns>переходить или нет на следующую форму</returns>
        public virtual bool TryToNext()
        {
            // Validates with messages shown, so a refused step explains itself to the user.
            return View.ValidateForm(true);
        }

        /// <summary>
        /// Допустимость переход к предыдущей форме
        /// Основной метод - управляет переходом между формами
        /// </summary>
        /// <returns>переходить или нет на предыдущую форму</returns>
        public virtual bool TryToBack()
        {
            // Going back is always allowed unless a derived step overrides this.
            return true;
        }

        /// <summary>
        /// Данные проверки при попытке выйти из программы
        /// </summary>
        /// <returns>закрывать или нет программу</returns>
        public virtual bool TryToClose(string stationName)
        {
            // Delegates to the view, which prompts the user.
            return View.TryToClose(stationName);
        }

        /// <summary>
        /// Название текущего шага
        /// </summary>
        public virtual string Title
        {
            get
            {
                return StepName;
            }
        }

        /// <summary>
        /// Текущий тип Wizard-а
        /// </summary>
        public WizardType WizardType { get; set; }

        /// <summary>
        /// Текст на кнопке "Далее"
        /// </summary>
        public virtual string NextButtonName { get { return "Продолжить > "; } }

        /// <summary>
        /// Текст на кнопке "Назад"
        /// </summary>
        public virtual string BackButtonName { get { return "Назад"; } }

        /// <summary>
        /// Необходимо ли присутствует панелька с хлебными мелкими крошками
        /// </summary>
        public virtual bool WizardBreadcumbIsVisible { get { return true; } }

        /// <summary>
        ///Необходимо ли отображать панель кнопок "Назад" и "Далее"
        /// </summary>
        public virtual bool WizardButtonsIsVisible { get { return true; } }

        //включить панели с кнопками настройки
        public virtual bool ChangePrinterIsVisible { get { return false; } }
        public virtual bool KeyUploadIsVisible { get { return false; } }
        public virtual bool FinishPrintIsVisible { get { return false; } }

        /// <summary>
        /// Unlike the other visibility flags, this one is settable and starts false.
        /// </summary>
        public virtual bool ScanIsVisible { get; set; }
        /// <summary>
        /// Необходимо ли отображать кнопку "Назад(BackButton)"
        /// </summary>
        public virtual bool BackButtonIsVisible { get { return true; } }

        /// <summary>
        /// Полное имя типа текущего шага
        /// </summary>
        public string StepType
        {
            get
            {
                // Returns the full type name of the derived step, namespace included, not of this
                // base class.
                return GetType().ToString();
            }
        }

        /// <summary>
        /// Дата доступа к шагу
        /// </summary>
        public DateTime AccessDate { get; private set; }

        public virtual bool IsStepCompleted
        {
            get
            {
                // Validates silently, unlike TryToNext, which shows messages.
                return View.ValidateForm(false);
            }
        }

        public virtual bool ShowActivePrinter
        {
            get { return false; }
        }
        public virtual bool ShowSourceType
        {
            get { return true; }
        }

        public virtual bool SetListenigDeviceIsVisible { get { return false; } }
        public virtual bool ShowActiveAudioDevice { get { return false; } }

        public IEnumerable<Type> Parents { get; set; }
        public IEnumerable<Type> Children { get; set; }

        public Type PreviousStep { get; set; }

        #region Events
        /// <summary>
        /// Обработка загрузки формы
        /// </summary>
        public virtual void OnLoad() { }

        /// <summary>
        /// Отображение страницы
        /// </summary>
        public virtual void DisplayStep()
        {
            Logger.Info("/---------------------------------------Переход на страницу \"{0}\"---------------------------------------------/", StepName);

            // The null-conditional lets a step be displayed before SetupButtonsControl has been
            // called.
            WizardButtonsControl?.SetNextButtonText(NextButtonName);
        }

        /// <summary>
        /// Проверка правильности заполнения формы
        /// </summary>
        /// <param name="showMessage"></param>
        public void ValidateStep(bool showMessage)
        {
            // Pushes the validation result to the view, which updates the Next button.
            View.SetStepCompleted(View.ValidateForm(showMessage));
        }

        /// <summary>
        /// Переход на определённый шаг
        /// </summary>
        public void ToStep(Type step)
        {
            // Resolving the target step is left to the derived GetStep overloads.
            OnSwitchToStep.Invoke(GetStep(step));
        }

        /// <summary>
        /// Переход на определённый шаг
        /// </summary>
        public void ToStep(string stepTypeFullName)
        {
            OnSwitchToStep.Invoke(GetStep(stepTypeFullName));
        }

        /// <summary>
        /// Событие переход на конкретный шаг
        /// </summary>
        public event Action<IWizardStep> OnSwitchToStep = a => { };

        /// <summary>
        /// Событие переход на следующий шаг
        /// </summary>
        public event Action OnToNextStep = () => { };

        /// <summary>
        /// Событие переход на предыдущий шаг
        /// </summary>
        public event Action OnToBackStep = () => { };
        #endregion Events

        protected abstract IWizardStep GetStep(Type step);

        protected abstract IWizardStep GetStep(string stepTypeFullName);

        /// <summary>
        /// Переход на следующий шаг
        /// </summary>
        public void ToNextStep()
        {
            OnToNextStep.Invoke();
        }

        /// <summary>
        /// Переход на предыдущий шаг
        /// </summary>
        public void ToBackStep()
        {
            OnToBackStep.Invoke();
        }


        public IWizardView WizardControl
        {
            get { return View; }
        }


        /// <summary>
        /// Панель заголовка
        /// </summary>
        protected IWizardHeader WizardHeaderControl { get; set; }

        /// <summary>
        /// Панель с кнопками 
        /// </summary>
        protected IButtonsControl WizardButtonsControl { get; set; }

        /// <summary>
        /// Панель с мелко хлебными крошками
        /// </summary>
        protected IBreadcrumb WizardBreadcrumbControl { get; set; }

        /// <summary>
        /// Контрол для завершения печати
        /// </summary>
        protected LinkLabel WizardPrintCompleteControl { get; set; }

        /// <summary>
        /// Header, buttons, breadcrumb and print-complete controls are kept on both presenter and
        /// view. The printer, key upload, reserved package and about links are passed to the view
        /// only.
        /// </summary>
        public void SetupHeaderControl(IWizardHeader ctrl)
        {
            WizardHeaderControl = ctrl;
            // View must be set; this forwards without a null check.
            View.SetupHeaderControl(ctrl);
        }

        public void SetupButtonsControl(IButtonsControl ctrl)
        {
            WizardButtonsControl = ctrl;
            View.SetupButtonsControl(ctrl);
        }

        public void SetupBreadcumbControl(IBreadcrumb ctrl)
        {
            WizardBreadcrumbControl = ctrl;
            View.SetupBreadcumbControl(ctrl);
        }

        public void SetupChangePrinterControl(LinkLabel ctrl)
        {
            View.SetupWizardChangePrinterControl(ctrl);
        }

        public void SetupKeyUploadControl(LinkLabel ctrl)
        {
            View.SetupWizardKeyUploadControl(ctrl);
        }

        public void SetupPrintCompleteControl(LinkLabel ctrl)
        {
            WizardPrintCompleteControl = ctrl;
            View.SetupWizardPrintCompleteControl(ctrl);
        }

        public void SetupLoadReservedPackageControl(LinkLabel ctrl)
        {
            View.SetupWizardLoadReservedPackageControl(ctrl);
        }

        public void SetupAboutControl(LinkLabel ctrl)
        {
            View.SetupAboutControl(ctrl);
        }

        public Type NextStep { get; set; }

        /// <summary>
        /// Empty by default; only a derived step can replace it.
        /// </summary>
        public virtual string Description { get; protected set; } = string.Empty;

        public virtual bool StepIsVisible { get; set; } = true;
        public virtual bool PrepareForCheckEMIsVisible { get { return false; } }

        public virtual bool IsDirectOnly { get; set; }
    }
}
