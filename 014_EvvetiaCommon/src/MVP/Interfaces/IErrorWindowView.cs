/*
 * Error view with write-only message, state and error text, a flag to hide the error text, and a
 * save-certificate event.
 */
namespace Evvetia.Common.MVP.Interfaces
{
    using System;

    public interface IErrorWindowView : IView
    {
        string Message { set; }
        ErrorState State { set; }
        string ErrorString { set; }
        event Action OnSaveCertificate;
        bool HideTextError { set; }
    }
}
