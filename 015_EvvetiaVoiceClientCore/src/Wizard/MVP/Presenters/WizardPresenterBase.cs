/*
 * Provides the shared base for wizard step presenters. It creates or adopts the step's view,
 * subscribes to the view's load event and forwards the view's step-switch requests. It also
 * supplies default captions and visibility flags that subclasses override. Control leaves a
 * presenter only through its three events: ToStep resolves the target presenter through the
 * IWizardStepBuilder from the service locator and raises OnSwitchToStep, while ToNextStep and
 * ToBackStep raise their own events. SetupButtonsControl has to run before DisplayStep, because
 * DisplayStep uses the buttons control. DisplayStep reapplies localized resources to the view tree
 * and logs the step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using Evvetia.Extension;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Loggers;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public abstract partial class WizardPresenterBase<TWizardControlView> : IWizardStep
        where TWizardControlView : class, IWizardView
    {
        /// <summary>
        /// Backing value for LabelColor; labels are recolored only when a non-null value is set.
        /// </summary>
        private Color? _labelColor;

        /// <summary>
        /// Each event starts with an empty handler, so the Invoke calls below never meet a null
        /// delegate, even with no subscribers.
        /// </summary>
        public event Action<IWizardStep> OnSwitchToStep = a => { };
        public event Action OnToNextStep = () => { };
        public event Action OnToBackStep = () => { };

        public abstract string StepName { get; }
        public IVoiceDatasourceService Datasource { get; private set; }
        public UserControl CurrentView { get; set; }
        public TWizardControlView View { get; private set; }

        /// <summary>
        /// The view comes from the factory created for the form type. If it is not a UserControl,
        /// the constructor returns at once and leaves View, Logger and WizardType unassigned.
        /// </summary>
        protected WizardPresenterBase(IVoiceDatasourceService datasource, ILogger logger, Type form,
            WizardType wizardType)
        {
            Datasource = datasource;

            var factory = global::Evvetia.Common.MVP.Wizard.ViewFactory.CreateObjectFactory(form);

            CurrentView = factory() as UserControl;

            if (CurrentView == null) return;

            // A UserControl that does not implement TWizardControlView leaves View null while
            // CurrentView, Logger and WizardType are still set.
            View = CurrentView as TWizardControlView;
            if (View != null)
            {
                View.OnViewLoad += OnLoad;
                // Forwards to the handlers OnSwitchToStep holds when the view raises its event, so
                // handlers added later are reached through the view too.
                View.OnSwitchToStep += step => OnSwitchToStep.Invoke(step);
            }

            Logger = logger;
            WizardType = wizardType;
        }

        /// <summary>
        /// Wires the view the same way as the other constructor, but for a view instance supplied
        /// by the caller.
        /// </summary>
        protected WizardPresenterBase(IVoiceDatasourceService datasource, ILogger logger, IWizardView form,
            WizardType wizardType)
        {
            Datasource = datasource;
            CurrentView = form as UserControl;
            if (CurrentView == null) return;

            View = CurrentView as TWizardControlView;
            if (View != null)
            {
                View.OnViewLoad += OnLoad;
                View.OnSwitchToStep += step => OnSwitchToStep.Invoke(step);
            }

            Logger = logger;
            WizardType = wizardType;
        }

        public virtual void OnLoad()
        {
        }

        /// <summary>
        /// The default forward check validates with showMessage true, while IsStepCompleted
        /// validates with false.
        /// </summary>
        public virtual bool TryToNext()
        {
            return View.ValidateForm(true);
        }

        public virtual bool TryToBack()
        {
            return true;
        }

        public virtual bool TryToClose()
        {
            return View.TryToClose();
        }

        public ILogger Logger { get; private set; }

        public WizardType WizardType { get; set; }

        public virtual string Title
        {
            get { return StepName; }
        }

        public virtual string Description
        {
            get { return string.Empty; }
        }

        public virtual string NextButtonName
        {
            get { return "Продолжить > "; }
        }

        public virtual bool HidePanelButton
        {
            get { return false; }
        }

        public virtual string BackButtonName
        {
            get { return "< Назад"; }
        }

        public virtual bool WizardHeaderIsVisible
        {
            get { return true; }
        }

        public virtual bool WizardBreadcumbIsVisible
        {
            get { return true; }
        }

        public virtual bool WizardButtonsIsVisible
        {
            get { return true; }
        }

        public virtual bool SettingsIsVisible
        {
            get { return false; }
        }

        public virtual bool FinishPrintIsVisible
        {
            get { return false; }
        }

        public virtual bool BackButtonIsVisible
        {
            get { return true; }
        }

        public virtual bool AudioSettingsIsVisible
        {
            get { return false; }
        }

        public virtual bool ShowInFullScreenMode
        {
            get { return false; }
        }

        public Color BackColor
        {
            get { return CurrentView.BackColor; }
            set { CurrentView.BackColor = value; }
        }

        public Color? LabelColor
        {
            get { return _labelColor; }
            // Setting a color changes ForeColor on every Label among the view's child controls at
            // that moment. Setting null only clears the stored value and leaves the labels as they
            // are.
            set
            {
                _labelColor = value;
                if (value != null)
                    CurrentView.AllChildControls().Do(x =>
                    {
                        if (x is Label) x.ForeColor = value.Value;
                    });
            }
        }

        public object Tag { get; set; }
        public virtual bool IsStepCompleted
        {
            get { return View.ValidateForm(false); }
        }

        public virtual bool ShowSourceType
        {
            get { return true; }
        }

        /// <summary>
        /// Passes showMessage straight to ValidateForm and stores the result as the view's
        /// completed flag.
        /// </summary>
        public void ValidateStep(bool showMessage)
        {
            View.SetStepCompleted(View.ValidateForm(showMessage));
        }

        public void ToStep(WizardPresenterStepEnum step)
        {
            // The target presenter is resolved by the IWizardStepBuilder registered in the service
            // locator.
            var service = CommonServiceLocator.ServiceLocator.Current.GetInstance<IWizardStepBuilder>();
            var item = service.GetControl(step);

            var checkRequirementsPresenter = item as CheckRequirementsPresenter;

            // The microphone choice is stored only when the target is a CheckRequirementsPresenter
            // and Tag holds a string dictionary. The value under "Микрофон" becomes
            // AudioDeviceRecorder, or null when the key is absent, and AudioDeviceSetup is true
            // only for a non-null value. For example, an empty dictionary stores a null recorder
            // with setup false, and that change is still saved and journaled.
            if (checkRequirementsPresenter != null)
            {
                var selectedItem = Tag as System.Collections.Generic.Dictionary<string, string>;
                if (selectedItem != null)
                {
                    var examInfo = Events.GetAuditoriumInfo();
                    examInfo.AudioDeviceRecorder = selectedItem.ContainsKey("Микрофон")
                        ? selectedItem["Микрофон"]
                        : null;
                    examInfo.AudioDeviceSetup = examInfo.AudioDeviceRecorder != null;
                    Events.SaveAuditoriumInfo(examInfo);
                    checkRequirementsPresenter.SetAudio(examInfo.AudioDeviceRecorder);

                    TaskPool.WorkItem(() =>
                        Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.AudioDeviceSetup,
                            string.Format("Изменен используемый аудио-устройство {0}",
                                examInfo.AudioDeviceRecorder))));
                }
            }

            // The switch is raised for every target, whether or not an audio device was stored.
            OnSwitchToStep.Invoke(item);
        }

        public void ToNextStep()
        {
            OnToNextStep.Invoke();
        }

        public void ToBackStep()
        {
            OnToBackStep.Invoke();
        }

        public IWizardView WizardControl
        {
            get { return View; }
        }

        protected WizardHeader WizardHeaderControl { get; set; }
        protected ButtonsControl WizardButtonsControl { get; set; }
        protected Breadcrumb WizardBreadcrumbControl { get; set; }
        protected LinkLabel WizardPrintCompleteControl { get; set; }

        public void SetupHeaderControl(WizardHeader ctrl)
        {
            WizardHeaderControl = ctrl;
            View.SetupHeaderControl(ctrl);
        }

        public void SetupButtonsControl(ButtonsControl ctrl)
        {
            WizardButtonsControl = ctrl;
            View.SetupButtonsControl(ctrl);
        }

        public void SetupBreadcumbControl(Breadcrumb ctrl)
        {
            WizardBreadcrumbControl = ctrl;
            View.SetupBreadcumbControl(ctrl);
        }

        public virtual void OnKeyDown(object sender, KeyPressedEventArgs keyEventArgs)
        {
        }

        /// <summary>
        /// Reapplies the current culture's resources down the control tree, using resources looked
        /// up under the control's own type. Direct children receive them only if the assembly holds
        /// a resource named after that type's full name. Each child's own children are then visited
        /// again through UpdateCulture with their own types. A control without a created handle
        /// stops the pass for its subtree, and RichTextBox children are skipped entirely.
        /// </summary>
        protected void UpdateCulture(Control ctrl)
        {
            if (ctrl == null || !ctrl.IsHandleCreated)
                return;

            var culture = Application.CurrentCulture;
            var type = ctrl.GetType();
            var manifestResourceNames = type.Assembly.GetManifestResourceNames();
            var hasResourceAnyStep = manifestResourceNames.Any(name => name == type.FullName + ".resources");
            var resources = new ComponentResourceManager(type);

            foreach (Control cc in ctrl.Controls)
            {
                if (cc.GetType() == typeof(RichTextBox))
                    continue;
                if (hasResourceAnyStep)
                {
                    resources.ApplyResources(cc, cc.Name, culture);
                    foreach (Control c in cc.Controls)
                        UpdateControlCulture(c, resources, culture);
                }
                if (cc.Controls.Count == 0)
                    continue;
                foreach (Control c in cc.Controls)
                    UpdateCulture(c);
            }
            // Releases the resource sets loaded for this control's type once its level is done.
            resources.ReleaseAllResources();
        }

        /// <summary>
        /// Applies resources to c and then to its descendants. A RichTextBox is itself updated, but
        /// its children are not, and any RichTextBox child is skipped.
        /// </summary>
        private void UpdateControlCulture(Control c, ComponentResourceManager resources, System.Globalization.CultureInfo culture)
        {
            resources.ApplyResources(c, c.Name, culture);
            foreach (Control cc in c.Controls)
            {
                if (c.GetType() == typeof(RichTextBox))
                    return;
                if(cc.GetType() == typeof(RichTextBox))
                    continue;
                UpdateControlCulture(cc, resources, culture);
            }
        }

        /// <summary>
        /// A view whose handle is not created yet is neither refreshed nor logged.
        /// WizardButtonsControl must already have been set through SetupButtonsControl.
        /// </summary>
        public virtual void DisplayStep()
        {
            if (!CurrentView.IsHandleCreated)
                return;
            AppManager.Instance.Invoke(() =>
                          {
                              UpdateCulture(CurrentView);
                              WizardButtonsControl.SetNextButtonText(NextButtonName);
                              WizardButtonsControl.HidePanelButton(HidePanelButton);
                          });

            LogStep();
        }

        /// <summary>
        /// Any exception from the logger is swallowed, so a logging failure cannot stop
        /// DisplayStep.
        /// </summary>
        public virtual void LogStep()
        {
            try
            {
                Logger.Info(string.Format("Переход на этап: {0}", StepName));
            }
            catch (Exception)
            {
            }
        }
    }
}
