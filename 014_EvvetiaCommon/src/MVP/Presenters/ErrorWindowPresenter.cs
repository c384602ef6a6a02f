/*
 * Fills an error window view with a message, a state and error text, and re-raises the view's
 * save-certificate request as its own OnSaveCert event for outside listeners.
 */
using System;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.Services;

namespace Evvetia.Common.MVP.Presenters
{
    public class ErrorWindowPresenter : BasePresenter<IErrorWindowView>
    {
        public ErrorWindowPresenter(IErrorWindowView view, IDatasourceService datasource)
            : base(view, datasource)
        {
            View.OnSaveCertificate += View_OnSaveCertificate;
        }

        private void View_OnSaveCertificate()
        {
            // With no subscriber, the view's request is dropped without effect.
            if (OnSaveCert != null)
                OnSaveCert();
        }

        /// <summary>
        /// hideTextError is false when the caller omits it.
        /// </summary>
        public void SetMessage(string message, ErrorState disconnect, bool hideTextError = false)
        {
            View.Message = message;
            View.State = disconnect;
            View.HideTextError = hideTextError;
        }
        public void SetError(string errorstring)
        {
            View.ErrorString = errorstring;
        }

        public event Action OnSaveCert;
    }
}
