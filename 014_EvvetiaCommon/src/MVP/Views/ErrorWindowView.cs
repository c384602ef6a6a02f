/*
 * User control that shows an error message, a details text box toggled by a button, and a link
 * that raises OnSaveCertificate; callers configure it through write-only properties.
 */
using System;
using System.Windows.Forms;
using Evvetia.Common.MVP.Interfaces;

namespace Evvetia.Common.MVP.Views
{
    public partial class ErrorWindowView : BaseUserControl, IErrorWindowView
    {
        private bool _hideTextError;

        public ErrorWindowView()
        {
            InitializeComponent();
            Height = 200;
        }

        public event Action OnSaveCertificate;

        /// <summary>
        /// Disconnect enlarges the message label to 142 and hides the link; CertNotFound shrinks it
        /// to 46 and shows the link unless HideTextError is set; any other state hides the link and
        /// leaves the label height unchanged.
        /// </summary>
        public ErrorState State
        {
            set
            {
                if (value == ErrorState.Disconnect)
                {
                    lb_ErrorTextBlock.Height = 142;
                    lb_ErrorNotFoundCert.Visible = false;
                }

                if (value == ErrorState.CertNotFound)
                {
                    lb_ErrorTextBlock.Height = 46;
                    lb_ErrorNotFoundCert.Visible = !_hideTextError;
                }
                else
                {
                    lb_ErrorNotFoundCert.Visible = false;
                }
            }
        }

        public string ErrorString
        {
            set { tb_TextError.Text = value; }
        }

        public string Message
        {
            set { lb_ErrorTextBlock.Text = value; }
        }

        /// <summary>
        /// Setting true hides the link at once; setting false does not show it again until State is
        /// next set to CertNotFound.
        /// </summary>
        public bool HideTextError
        {
            set
            {
                _hideTextError = value;
                if (_hideTextError)
                    lb_ErrorNotFoundCert.Visible = !_hideTextError;
            }
        }

        /// <summary>
        /// Toggles the details box, switches the control's height between 200 and 350, then fits
        /// the parent form to its preferred height.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            tb_TextError.Visible = !tb_TextError.Visible;
            Height = Height >= 350 ? 200 : 350;
            ParentForm.Height = ParentForm.PreferredSize.Height;
        }

        /// <summary>
        /// Forwards IView.Load subscriptions to the control's own Load event.
        /// </summary>
        event EventHandler IView.Load
        {
            add { Load += value; }
            remove { Load -= value; }
        }

        private void lb_ErrorNotFoundCert_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (OnSaveCertificate != null) OnSaveCertificate();
        }
    }
}
