/*
 * The wizard's Back, Next and Close buttons. Clicks come out as events, and callers set the button
 * texts, visibility, the green Next state and which buttons are disabled.
 */
using System;

namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    public interface IButtonsControl
    {
        event Action OnBack;
        event Action OnNext;
        event Action OnClose;

        void SetNextButtonText(string text);

        void SetBackButtonText(string text);

        /// <summary>
        /// Because of params, one call can change any set of ButtonType values.
        /// </summary>
        void DisableButtons(bool disable, params ButtonType[] buttons);

        void HideBackButton(bool hide);

        void HidePanelButton(bool hide);

        void SetNextGreen(bool ok);
    }
}
