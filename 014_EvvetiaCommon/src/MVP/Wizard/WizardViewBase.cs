/*
 * Serves as the base for wizard step views. It owns a WorkerProcessor whose start, cancel and
 * complete events disable and re-enable the wizard buttons, stores the shared header, button,
 * breadcrumb and link controls handed over by the step presenter, and asks for confirmation before
 * closing. Subclasses override ValidateForm, the process handlers and OnClosing. EndProcess feeds
 * ValidateForm back into SetStepCompleted, so the Next button reflects whether the step is
 * complete. The link controls are only referenced and enabled or disabled here, never created.
 */
using Evvetia.Common.Services;

namespace Evvetia.Common.MVP.Wizard
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using AutofacImpl;
    using Extensions;

    /// <summary>
    /// Базовый класс Представления который устанавливает общие обработчики
    /// ошибок 
    /// и обработки сообщений
    /// 
    /// также ответственен за обработку процесса
    /// в дочерних классах необходимо переопределить обработчик процесса
    /// </summary>
    public class WizardViewBase : UserControl, IWizardView
    {
        /// <summary>
        /// Базовый конструктор
        /// </summary>
        protected WizardViewBase()
        {
            ProcessorInitialize();
        }

        private void ProcessorInitialize()
        {

            // Processor is created and wired only when DesignMode is false; otherwise it stays
            // null.
            if (!DesignMode)
            {
                Processor = new WorkerProcessor();
                // The virtual handlers below receive these events, so overriding StartProcess,
                // CancelProcess or CompleteProcess changes what happens around every run.
                Processor.OnStart += StartProcess;
                Processor.OnCancel += CancelProcess;
                Processor.OnComplete += CompleteProcess;
            }
        }

        /// <summary>
        /// Обработчик процесса
        /// </summary>
        protected WorkerProcessor Processor { get; set; }

        /// <summary>
        /// Обработчик события прерывания процесса 
        /// </summary>
        public void BreakProcess()
        {
            // Stops a running process, then replaces Processor with a new, freshly wired instance,
            // so the next run starts from a clean state.
            if (Processor.InProgress) Processor.BreakProcess();
            ProcessorInitialize();
        }

        /// <summary>
        /// Обработчик события - переход на определённый шаг
        /// </summary>
        public void ToStep(IWizardStep step)
        {
            // Events start with empty handlers, so Invoke never meets null even when nothing has
            // subscribed.
            OnSwitchToStep.Invoke(step);
        }

        /// <summary>
        /// Событие переход на определённый шаг
        /// </summary>
       public event Action<IWizardStep> OnSwitchToStep = a => { };

        public event Action OnViewLoad = () => { };

        protected override void OnLoad(EventArgs e)
        {
            // Raises OnViewLoad; base.OnLoad is not called here, so handlers on the standard Load
            // event do not run.
            OnViewLoad.Invoke();
        }

        public void ShowErrorMessage(string message, string caption)
        {
            // Shown through DoInvoke, with this control as owner and a Hand icon.
            this.DoInvoke(() =>
            {
                MessageBox.Show(this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            });
        }

        public void SetTitle(string text)
        {
            // Does nothing while the view is not inside a form, or after that form has been
            // disposed.
            if (ParentForm!=null && !ParentForm.IsDisposed)
            {
                ParentForm.Text = text;
            }
        }

        public void SetBackColor(Color color)
        {
            if (ParentForm != null && !ParentForm.IsDisposed)
            {
                ParentForm.BackColor = color;
            }
        }

        public UserControl ViewControl { get { return this; } }

        public virtual bool ValidateForm(bool showMessages)
        {
            return true;
        }

        public virtual void SetStepCompleted(bool completed)
        {
            // Skipped until SetupButtonsControl has supplied the buttons panel.
            if (WizardButtonsControl != null)
            {
                WizardButtonsControl.VisaulNextComplete(completed);
            }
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
        /// Контрол служащий для смены активного принтера
        /// </summary>
        protected LinkLabel WizardChangePrinterControl { get; set; }

        /// <summary>
        /// Контрол для закачки ключей
        /// </summary>
        protected LinkLabel WizardKeyUploadControl { get; set; }

        /// <summary>
        /// Контрол для завершения печати
        /// </summary>
        protected LinkLabel WizardPrintCompleteControl { get; set; }

        /// <summary>
        /// Контрол для загрузки зарезервированного пакета
        /// </summary>
        protected LinkLabel WizardLoadReservedPackageControl { get; set; }

        /// <summary>
        /// Контрол для отображения сведений о программе
        /// </summary>
        protected LinkLabel WizardAboutControl { get; set; }

        public void SetupHeaderControl(IWizardHeader ctrl)
        {
            // These setters only store references; the presenter's matching Setup methods keep
            // their own copy and then call them.
            WizardHeaderControl = ctrl;
        }

        public void SetupButtonsControl(IButtonsControl ctrl)
        {
            WizardButtonsControl = ctrl;
        }

        public void SetupBreadcumbControl(IBreadcrumb ctrl)
        {
            WizardBreadcrumbControl = ctrl;
        }

        public void SetupWizardKeyUploadControl(LinkLabel ctrl)
        {
            WizardKeyUploadControl = ctrl;
        }

        public void SetupWizardChangePrinterControl(LinkLabel ctrl)
        {
            WizardChangePrinterControl = ctrl;
        }

        public void SetupWizardPrintCompleteControl(LinkLabel ctrl)
        {
            WizardPrintCompleteControl = ctrl;
        }

        public void SetupWizardLoadReservedPackageControl(LinkLabel ctrl)
        {
            WizardLoadReservedPackageControl = ctrl;
        }

        public void SetupAboutControl(LinkLabel ctrl)
        {
            WizardAboutControl = ctrl;
        }

        public void DisableWizardSettings(bool disable)
        {
            // Passing true turns Enabled off on each of these links that has been set. The
            // print-complete link is left alone here and has its own method below.
            if (WizardChangePrinterControl != null)
            {
                WizardChangePrinterControl.Enabled = !disable;
            }

            if (WizardKeyUploadControl != null)
            {
                WizardKeyUploadControl.Enabled = !disable;
            }

            if (WizardLoadReservedPackageControl != null)
            {
                WizardLoadReservedPackageControl.Enabled = !disable;
            }

            if (WizardAboutControl != null)
            {
                WizardAboutControl.Enabled = !disable;
            }
        }

        public void DisableWizardPrintComplete(bool disable)
        {
            if (WizardPrintCompleteControl != null)
            {
                WizardPrintCompleteControl.Enabled = !disable;
            }
        }

        public virtual void SizeChanged()
        {
        }

        public bool TryToClose(string stationName)
        {
            bool result = false;
         
            this.DoInvoke(() =>
            {

                // While a process runs, the user is asked whether to interrupt it; on OK the
                // process is broken off, OnClosing runs and result becomes true. With no process
                // running, a plain exit question is asked instead. A disposed view or a Cancel
                // answer leaves result false.
                if (!IsDisposed && Processor.InProgress && MessageBox.Show(this, "Вы действительно хотите прервать текущий процесс и выйти?", stationName, MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    Processor.BreakProcess();
                    OnClosing();
                    result = true;

                }
                else
                    if(!IsDisposed && !Processor.InProgress && MessageBox.Show(this, "Вы действительно хотите завершить работу приложения?", stationName, MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    OnClosing();
                    result = true;

                }



            });
            return result;
        }

        /// <summary>
        /// Resolved through AutofacBuilder.Get on every access, not cached.
        /// </summary>
        protected Infrastructure.ILogger Logger { get { return AutofacBuilder.Get<Infrastructure.ILogger>(); } }
        /// <summary>
        /// Explicit interface implementation that maps IWizardView.Visible onto the control's own
        /// Visible property.
        /// </summary>
        bool IWizardView.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }


        public virtual void StartProcess()
        {
            // Requires SetupButtonsControl to have run; with no buttons panel this line throws.
            WizardButtonsControl.DisableButtons(true);
        }

        public virtual void CancelProcess()
        {
            EndProcess();
        }

        public virtual void CompleteProcess()
        {
            EndProcess();
        }

        public virtual void EndProcess()
        {
            // Re-enables the buttons, then re-checks the form without showing messages, so after
            // the process the Next button shows whether the step is complete.
            WizardButtonsControl.DisableButtons(false);
            SetStepCompleted(ValidateForm(false));
        }

        /// <summary>
        /// Hook run after the user confirms closing in TryToClose; it does nothing by default.
        /// </summary>
        public virtual void OnClosing()
        {
        }
    }
}
