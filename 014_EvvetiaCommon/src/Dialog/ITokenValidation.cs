/*
 * WinForms dialog whose title, captions, message and button texts are set before ShowDialog, which
 * returns a DialogResult, with or without an owner window.
 */
namespace Evvetia.Common.Dialog
{
    using System.Windows.Forms;

    public interface ITokenValidation
    {
        string Title { get; set; }
        string Caption { get; set; }
        string Attention { get; set; }
        string Message { get; set; }
        string CancelButtonText { get; set; }
        string CommitButtonText { get; set; }
        DialogResult ShowDialog(IWin32Window owner);
        DialogResult ShowDialog();
    }
}
