/*
 * Generic base for presenters whose view is a WinForms UserControl bound to a model derived from
 * BaseModel. The constructor keeps the datasource, casts the passed view to UserControl and to the
 * typed view, and routes the view's load event to the overridable OnLoad. Models go in and out of
 * the view through as-casts. Validation, display, save and error-message members are virtual
 * defaults for subclasses to override.
 */
using Clients.Common.ContainerControls.Core;
using Evvetia.Common.Infrastructure;
using Evvetia.Voice.Datasource;
using System.Windows.Forms;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public abstract class SimplePresenterBase<TControlView, TModel> : IPresenter<UserControl>
        where TControlView : class, ISimpleView<TModel>
        where TModel : BaseModel
    {

        protected SimplePresenterBase(IVoiceDatasourceService datasource, ILogger logger, TControlView form)
        {
            Datasource = datasource;
            // If the form is not a UserControl, the constructor returns here, and View and Logger
            // stay unassigned; only Datasource is set.
            CurrentView = form as UserControl;
            if (CurrentView == null)
                return;
            View = CurrentView as TControlView;
            if (View != null)
            {
                View.OnViewLoad += OnLoad;
            }
            Logger = logger;
        }

        public IVoiceDatasourceService Datasource { get; private set; }

        public UserControl CurrentView { get; set; }
        public TControlView View { get; private set; }
        public ILogger Logger { get; private set; }

        /// <summary>
        /// Completion is the view's own form validation, called with false.
        /// </summary>
        public virtual bool IsStepCompleted => View.ValidateForm(false);


        public virtual void OnLoad()
        { }


        /// <summary>
        /// The model is cast with as, so a model that is not a TModel reaches the view as null.
        /// </summary>
        public void SetModel<TModel1>(TModel1 model) where TModel1 : BaseModel
        {
            this.View.SetModel(model as TModel);
        }

       
       
        /// <summary>
        /// Returns null when the view's model is not a T.
        /// </summary>
        public T GetModel<T>() where T : BaseModel
        {
            return this.View.GetModel() as T;
        }

        public virtual void DisplayStep()
        {
            /*just nothing*/
        }

        public virtual bool IsValid()
        {
            return true;

        }

        public virtual string ErrorMessage()
        {
            return "";
        }

        public virtual void Save()
        {
        }

        public void SetValue(BaseModel arg)
        {
        }

        public TControlView WizardControl => View;


    }
}
