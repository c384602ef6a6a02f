/*
 * Shows whether a certificate package is loaded. When it is not, it draws the view button with a
 * red border and a prompt. The button opens the certificate package dialog as a modal window.
 */
namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    using Evvetia.Voice.Client.Core.Wizard.Dialogs;
    using Evvetia.Voice.Client.Core.Wizard.View;
    using Evvetia.Voice.Datasource.Data;
    using System;
    using System.Windows.Forms;

    public partial class CertPackageCtrl : UserControl
    {
        public CertPackageCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A non-null package shows its FileName and clears the red border. Null switches to the
        /// red border and the request to load the package.
        /// </summary>
        public void SetState(CertPackage package)
        {
            if (package != null)
            {
                this.btnView.BorderColor = System.Drawing.Color.Transparent;
                this.lblMessage.Text = "Пакет с сертификатами загружен: " + package.FileName + ".";
            }
            else
            {
                this.lblMessage.Text = "Необходимо выполнить загрузку пакета с сертификатами РЦОИ.";
                this.btnView.BorderColor = System.Drawing.Color.Red;
            }
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            // The dialog is owned by the parent form and is disposed as soon as ShowModal returns.
            using (var dlg = new CertPackageDlg())
                dlg.ShowDialog(this.ParentForm);
        }
    }
}
