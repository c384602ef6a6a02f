/*
 * Password dialog, shown with or without an owner window; IsSuccess holds the outcome, and the
 * Success or Cancel event reports it.
 */
using System;
using System.Windows.Forms;

namespace Evvetia.Voice.Client.Core.Wizard.Dialogs.MVP
{
    public interface IAuthorization : IWin32Window
    {
        string Password { get; set; }

        bool IsSuccess { get; }

        void Dialog();

        void Dialog(IWin32Window owner);

        void Close();

        event Action Cancel;
        event Action Success;
    }
}
