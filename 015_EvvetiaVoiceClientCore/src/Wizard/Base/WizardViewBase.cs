using System;
using System.Configuration;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.Workflow.Base;
using Evvetia.Voice.Datasource;
using AutofacBuilder = Evvetia.Common.AutofacImpl.AutofacBuilder;

namespace Evvetia.Voice.Client.Core.Wizard.Base
{
    /// <summary>
    /// Базовая реализация представления.
    /// Все представления (WizardViewXX), доступные во время выполнения, наследуются от этого класса
    /// </summary>
    public abstract partial class WizardViewBase : UserControl, IWizardView
    {

        /// <summary>
        /// Текущий загруженный конфиг
        /// </summary>
        IApplicationConfiguration _applicationConfiguration;

        public event Action OnViewLoad;
        public event Action<IWizardStep> OnSwitchToStep;


        /// <summary>
        /// Each view decides what counts as complete input; showMessages is false when the caller
        /// wants the result without any message boxes.
        /// </summary>
        public virtual bool ValidateForm(bool showMessages) => true;

        /// <summary>
        /// Показать модальный диалог
        /// </summary>
        /// <param name="dialog"></param>
        public void ShowModalDialog(IModalDialog dialog)
        {
            // Only dialogs that are UserControls can be attached to the parent form; other
            // IModalDialog implementations are shown as they are.
            var dbg = dialog as UserControl;
            if (dbg != null) dbg.Parent = this.ParentForm; // без этого назначения модальный диалог будет показан
            // за пределами формы и не будет доступен для закрытия
            dialog.ShowModalDialog();
        }

        /// <summary>
        /// Выполняется только при запуске в боевом режиме. При перевыборе варианта выполняется только в HtmlTestViewBase
        /// </summary>
        /// <param name="startupParams"></param>
        public virtual void BeforeStartExam(StartupParams startupParams)
        {
            // Overrides must call the base method, or OnViewLoad is never raised.
            OnViewLoad?.Invoke();
        }

        public IApplicationConfiguration Configuration
        {
            // Resolved from the container on the first read and then reused for the life of the
            // view.
            get { return _applicationConfiguration ?? (_applicationConfiguration = AutofacBuilder.Get<IApplicationConfiguration>()); }
        }

        public virtual bool PackWorkedFilesOnSwitchToStep(IWizardStep step)
        {
            /*             
            * в классах представлений (WizardViewXX) не должно быть никаких ссылок на класс ExamContext.FileManager и
            * подобных. Сейчас это не исправить, т.к. архитектура перегружена и мат. обеспечение завязано на таких
            * ссылках.
            * Пишу этот переопределяемый метод для базового представления, чтобы когда там окажется  
            * FileManager.SetCatalogState(CatalogStates.ReadOnly); можно было переделать только базовое представление, 
            * а изменения затронули бы всех наследников 
            */
            return true;
        }

        public IWizardStep CurrentStep { get; set; }

        #region Работа с кнопками

        /// <summary>
        /// The flag passed to DisableButtons is inverted: false enables the listed buttons, true
        /// disables them.
        /// </summary>
        public virtual void CtrlEnabled(params ButtonType[] args)
        {
            WizardButtonsControl.DisableButtons(false, args);
        }

        public virtual void CtrlDisabled(params ButtonType[] args)
        {
            WizardButtonsControl.DisableButtons(true, args);
        }

        public virtual void CtrlVisible(params ButtonType[] args)
        {
            WizardButtonsControl.ShowButtons(true, args);
        }

        /// <summary>
        /// ShowButtons(false) hides the listed buttons and ShowButtons(true) shows them.
        /// </summary>
        public virtual void CtrlHidden(params ButtonType[] args)
        {
            WizardButtonsControl.ShowButtons(false, args);
        }

        #endregion
    }
}
