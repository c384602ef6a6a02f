using System.Windows.Forms;
using Evvetia.Common.Infrastructure;
using ILogger = Evvetia.Common.Infrastructure.ILogger;

namespace Evvetia.Common.MVP
{
    /// <summary>
    /// Базовый класс для презентеров 
    /// путем насследования которого создается
    /// конкретный объект View и соответствующий ему конкретный Presenter
    /// 
    /// До использования необходимо выполнить объявление фабрики  
    /// путем вызова статического метода класса FastObjectFactory.CreateObjectFactory(Type t);
    /// </summary>
    public abstract class Presenter<T1, T2> : IPresenter
       where T1 : class, IViewBase
       where T2 : Control, new()
    {
        public T2 CurrentView { get; set; }

        public T1 View { get; private set; }

        /// <summary>
        /// Protected базовый конструктор
        /// </summary>
        /// <param name="form">Control Forms.UserControl</param>
        protected Presenter(System.Type form)
        {
            // form needs a parameterless constructor. Its instance must also be a T2, otherwise
            // CurrentView and View stay null and no Load handler is attached.
            FastObjectFactory.CreateObject createForm = FastObjectFactory.CreateObjectFactory(form);

            CurrentView = createForm() as T2;
            if (CurrentView == null) return;

            // View is null when the created control does not implement T1.
            View = CurrentView as T1;

            if (View != null) View.Load += ViewLoad;
            
        }

        /// <summary>
        /// Вызывается при загрузке загрузки View
        /// </summary>
        private void ViewLoad(object sender, System.EventArgs e)
        {
            //установка контрола по ширине границ
            var ctrl = CurrentView as UserControl;
            // Fill docking is applied only when the view is a UserControl; other controls keep
            // their own layout.
            if (ctrl == null)
            {
                return;
            }

            ctrl.Dock = DockStyle.Fill;
            ctrl.AutoSize = true;
        }

        public Control ViewControl
        {
            get { return (Control)CurrentView; }
        }

        public IViewBase ViewInterface
        {
            get { return (IViewBase)View; }
        }

        /// <summary>
        /// Resolved from the Autofac container on every access, not cached.
        /// </summary>
        protected ILogger Logger { get { return AutofacImpl.AutofacBuilder.Get<ILogger>(); } }
    }

    public abstract class ContextMenuPresenter<T1, T2> : Presenter<T1, T2>, IContextMenuPresenter
        where T1 : class, IViewBase
        where T2 : Control, new()
    {
        protected ContextMenuPresenter(System.Type form) : base(form)
        {

        }

        public IContextMenuStrip GrigContextMenu { get; set; }
    }
}
