/*
 * Ties a view to a data source service and keeps the hosting form 40 pixels taller than the view
 * whenever the view resizes.
 */
using System;
using System.Windows.Forms;
using Evvetia.Common.Services;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.Infrastructure;

namespace Evvetia.Common.MVP.Presenters
{
    public class BasePresenter<T> where T : IView
    {
        protected IDatasourceService Datasource;
        public T View { get; private set; }

        public BasePresenter(T view, IDatasourceService datasource)
        {
            Datasource = datasource;
            View = view;
            ViewControl = view as Control;
            // The view must be a Control; otherwise ViewControl is null and this subscription
            // throws.
            ViewControl.SizeChanged += ViewControl_SizeChanged;
        }

        private void ViewControl_SizeChanged(object sender, EventArgs e)
        {
            var form = ViewControl.Parent as Form;
            if (form == null)
            {
                return;
            }

            // For example, a view 400 pixels high makes the form 440 high; views not placed
            // directly on a Form are ignored.
            form.Height = ViewControl.Height + 40;
        }

        public Control ViewControl { get; private set; }

        public virtual void DisplayStep() { }

    }
}
