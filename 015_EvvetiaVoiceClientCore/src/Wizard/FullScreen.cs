/*
 * Switches a wizard form between a borderless, topmost window that covers the screen it is on and
 * its earlier frame and state, optionally hiding the Windows task bar through user32 calls. Going
 * full screen stores the border style and window state in fields that leaving restores, so a call
 * with false relies on an earlier call with true. Leaving always shows the task bar, whether or
 * not it was hidden.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Evvetia.Voice.Client.Core.Wizard
{
    /// <summary>
    /// The wizard over the whole screen, without its frame and above the task bar, and back.
    /// </summary>
    public class FullScreen
    {
        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;
        private readonly Form _form;
        private FormBorderStyle _borderStyle;
        private FormWindowState _windowState;

        public FullScreen(WizardForm form)
        {
            _form = form;
        }

        public void ScreenMode(bool fullScreen, bool hideTaskBar)
        {
            if (fullScreen)
            {
                // Saved before anything changes so the restore gets the form's own frame and
                // state; two calls with true in a row would store the full-screen values instead.
                _borderStyle = _form.FormBorderStyle;
                _windowState = _form.WindowState;
                _form.FormBorderStyle = FormBorderStyle.None;
                // Set to Normal first, so the bounds set next apply to the visible window rather
                // than only to its restore size.
                _form.WindowState = FormWindowState.Normal;
                _form.Bounds = Screen.FromControl(_form).Bounds;
                _form.TopMost = true;
                if (hideTaskBar)
                    ShowTaskBar(SW_HIDE);
            }
            else
            {
                _form.TopMost = false;
                _form.FormBorderStyle = _borderStyle;
                _form.WindowState = _windowState;
                TaskBarShow();
            }
        }

        public static void TaskBarShow() => ShowTaskBar(SW_SHOW);

        private static void ShowTaskBar(int command)
        {
            // Shell_TrayWnd is the class of the main task bar window; when it is not found nothing
            // is done.
            var taskBar = FindWindow("Shell_TrayWnd", null);
            if (taskBar != IntPtr.Zero)
                ShowWindow(taskBar, command);
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string className, string windowName);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    }
}
