/*
 * Wizard step view that turns its three buttons into presenter events and shows error text. The
 * designer starts bt_Next hidden and btnRetry disabled, so a presenter must call SetupStep and
 * ShowStart before the user can finish or open the preview. All error methods write to the same
 * red label, lbMessage. contentRTF_SizeChanged keeps the read-only text box and its panel sized to
 * fit the text.
 */
using System;
using System.Windows.Forms;

using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.Base;

using Evvetia.Common.Controls;
using Evvetia.Common.AutofacImpl;

namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaShowEvvetia
{
    public partial class DemoEvvetiaPrepareView : WizardViewBase, IDemoEvvetiaPrepareView, IAutoRegystry<IDemoEvvetiaPrepareView>
    {
        public DemoEvvetiaPrepareView()
        {
            InitializeComponent();
            // Clears the designer placeholder text so no message shows until an error method sets
            // one.
            lbMessage.Text = "";
        }

        /// <summary>
        /// Each event starts with an empty handler, so invoking it never meets null even when
        /// nothing subscribed.
        /// </summary>
        public event Action OnFailure = () => { };
        public event Action OnComplete = () => { };
        public event Action OnShowEvvetia = () => { };

        public void SetupStep(bool demoEvvetiaShowAllPages)
        {
            // bt_Next starts hidden and shows only when demoEvvetiaShowAllPages is true.
            bt_Next.Visible = demoEvvetiaShowAllPages;
        }

        private void bt_Next_Click(object sender, EventArgs e)
        {
            OnComplete?.Invoke();
        }

        private void btn_Previos_Click(object sender, EventArgs e)
        {
            OnFailure?.Invoke();
        }

        private void btn_ShowEvvetia_Click(object sender, EventArgs e)
        {
            OnShowEvvetia?.Invoke();
        }

        /// <summary>
        /// MessageError, FontSizeError and FontNotFoundError all behave the same: each call
        /// replaces the previous text.
        /// </summary>
        public void MessageError(string message)
        {
            lbMessage.Visible = true;
            lbMessage.Text = message;
        }

        public void ShowStart(bool flag)
        {
            // btnRetry raises OnShowEvvetia and starts disabled.
            btnRetry.Enabled = flag;
        }

        public  void FontSizeError(string message)
        {
            lbMessage.Visible = true;
            lbMessage.Text = message;
        }

        public  void FontNotFoundError(string message)
        {
            lbMessage.Visible = true;
            lbMessage.Text = message;
        }

        /// <summary>
        /// Обработка события изменения размера текстового блока
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contentRTF_SizeChanged(object sender, EventArgs e)
        {
            // Pixel position of the end of the text, relative to the box's top.
            var point = contentRTF.GetPositionFromCharIndex(contentRTF.Text.Length);
            var maxHeight = contentRTF.Height;
            if (point.Y >= maxHeight)
            {
                // When the end sits exactly on the bottom edge the gap is 0, so 20 px is added
                // instead. For example, height 308 and Y 350 give 42: pn_Text grows to 402 and
                // contentRTF to 350.
                var diff = point.Y - maxHeight > 0 ? point.Y - maxHeight : 20;

                // увеличиваем размер главной панели
                pn_Text.Size = new System.Drawing.Size(pn_Text.Size.Width, pn_Text.Size.Height + diff);
                // увеличиваем размер контейнера
                contentRTF.Size = new System.Drawing.Size(contentRTF.Size.Width, contentRTF.Height + diff);
            }
            // Shrinks only when more than 85 px is empty. For example, height 308 and Y 200 give
            // 108, leaving contentRTF 200 high. Setting Size raises SizeChanged again, so the
            // check repeats.
            if (maxHeight - point.Y > 85)
            {
                int diff = maxHeight - point.Y;
                // уменьшаем размер главной панели
                pn_Text.Size = new System.Drawing.Size(pn_Text.Size.Width, pn_Text.Size.Height - diff);
                // уменьшаем размер контейнера
                contentRTF.Size = new System.Drawing.Size(contentRTF.Size.Width, contentRTF.Height - diff);
            }
        }

        /// <summary>
        /// Explicit implementation mapping IWizardView.Visible onto the control's own Visible
        /// property.
        /// </summary>
        bool IWizardView.Visible { get => Visible; set => Visible = value; }
    }

}
