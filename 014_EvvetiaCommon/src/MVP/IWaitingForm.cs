/*
 * Waiting form run over an owner with a message and a close-button text; showDialog defaults to
 * false.
 */
using System.Windows.Forms;

namespace Evvetia.Common.MVP
{
    public interface IWaitingForm
    {
        void Run(IWin32Window owner, string message, string closeButtonText, bool showDialog = false);
        void Close();
        bool IsDisposed { get; }
    }
}
