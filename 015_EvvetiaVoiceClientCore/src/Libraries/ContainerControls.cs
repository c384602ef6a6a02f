using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Clients.Common.ContainerControls.Core;
using Evvetia.Common.Configurations;
using Evvetia.Common.Infrastructure;
using Evvetia.Voice.Client.Core.Wizard.MVP.Presenters;
using Evvetia.Voice.Datasource;

namespace Clients.Common.ContainerControls
{
    /// <summary>
    /// Shows a control only in the build (Ege or Oge) that it is meant for; Both shows it in every build.
    /// </summary>
    [ProvideProperty("Technology", typeof(Control))]
    public class ExtendControlsOgeEge : Component, IExtenderProvider
    {
        private readonly Dictionary<Control, UiTechnology> _technologies = new Dictionary<Control, UiTechnology>();

        public bool CanExtend(object extendee) => extendee is Control;

        public UiTechnology GetTechnology(Control control) =>
            _technologies.TryGetValue(control, out var technology) ? technology : UiTechnology.Both;

        public void SetTechnology(Control control, UiTechnology technology)
        {
            _technologies[control] = technology;
            if (technology != UiTechnology.Both && technology != ConfigurationService.UiType)
                control.Visible = false;
        }
    }
}

namespace Clients.Common.ContainerControls.Core
{
    /// <summary>
    /// Модель данных простого представления
    /// </summary>
    public abstract class BaseModel
    {
    }

    public class EmptyModel : BaseModel
    {
    }

    public interface ISimpleView<TModel>
    {
        event Action OnViewLoad;

        bool ValidateForm(bool showMessages);

        void SetModel(TModel model);

        BaseModel GetModel();
    }

    /// <summary>
    /// Презентер вложенного представления мастера
    /// </summary>
    public interface IPresenter<TView>
    {
        TView CurrentView { get; set; }

        bool IsStepCompleted { get; }

        void OnLoad();

        void SetModel<TModel>(TModel model) where TModel : BaseModel;

        T GetModel<T>() where T : BaseModel;

        void DisplayStep();

        bool IsValid();

        string ErrorMessage();

        void Save();

        void SetValue(BaseModel arg);
    }

    /// <summary>
    /// A presenter that adds nothing to its view: the model goes to the view and comes back from it.
    /// </summary>
    public class TransparentPresenter<TView, TModel> : SimplePresenterBase<TView, TModel>
        where TView : class, ISimpleView<TModel>
        where TModel : BaseModel
    {
        public TransparentPresenter(IVoiceDatasourceService datasource, ILogger logger, TView view)
            : base(datasource, logger, view)
        {
        }
    }
}
