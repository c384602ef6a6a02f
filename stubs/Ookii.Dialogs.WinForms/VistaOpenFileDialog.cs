// Stand-in for Ookii.Dialogs.WinForms.VistaOpenFileDialog (not served by any registry here):
// the members the station calls, over WinForms' OpenFileDialog.
using System.ComponentModel;
using System.Windows.Forms;

namespace Ookii.Dialogs.WinForms
{
    public class VistaOpenFileDialog : Component
    {
        private readonly OpenFileDialog _dialog = new OpenFileDialog();

        public string FileName
        {
            get => _dialog.FileName;
            set => _dialog.FileName = value;
        }

        public string Filter
        {
            get => _dialog.Filter;
            set => _dialog.Filter = value;
        }

        public string InitialDirectory
        {
            get => _dialog.InitialDirectory;
            set => _dialog.InitialDirectory = value;
        }

        public DialogResult ShowDialog(IWin32Window owner) => _dialog.ShowDialog(owner);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _dialog.Dispose();
            base.Dispose(disposing);
        }
    }
}
