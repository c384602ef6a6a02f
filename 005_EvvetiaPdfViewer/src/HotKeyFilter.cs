/*
 * Installs a process-wide message filter that swallows hotkeys for watched viewer controls. All
 * state is static and shared, with one lazily created instance serving every attached control.
 * Attach switches the filter on, hooks key, mouse-enter, mouse-leave and dispose handlers, adds a
 * wheel handler to any descendant named PdfPageControl, and records the control. PreFilterMessage
 * swallows WM_KEYUP messages whose WParam equals WM_PrintScreen, Ctrl+wheel messages, and key
 * messages while a watched control is current and the focused control is not a TextBox, optionally
 * forwarding those key messages to the redirect handle first. Detach unhooks a control but leaves
 * the filter registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Evvetia.PdfViewer
{
    /// <summary>
    /// Hotkey filter which disables the PDF viewer hotkeys.
    /// </summary>
    public class HotKeyFilter : IMessageFilter
    {
        /// <summary>
        /// Created on first activation and kept when the filter is switched off, so reactivation
        /// reuses it.
        /// </summary>
        private static HotKeyFilter instance = null;
        /// <summary>
        /// Controls whose focus lets PreFilterMessage treat key messages as theirs; a control
        /// attached twice is listed twice.
        /// </summary>
        static private List<Control> _watches = new List<Control>();
        static private bool _active = false;
        /// <summary>
        /// Shared by all watched controls; the last Attach call decides the target.
        /// </summary>
        private static IntPtr? _redirecthotKeyTo = null;
        /// <summary>
        /// The watched control under the mouse, or the focused watched control when none was set on
        /// mouse enter.
        /// </summary>
        private Control currentControl = null;

        IntPtr WM_PrintScreen = new IntPtr(44);

        // Messaging Commands.
        const int WM_MOUSEWHEEL = 522;
        const int WM_KEYDOWN = 256;
        const int WM_KEYUP = 257;

        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        internal static extern IntPtr GetFocus();

        [DllImport("User32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Checks if to filter hot keys for disable hotkeys.
        /// </summary>
        static public bool Active
        {
            get { return _active; }
            set
            {
                // Only a real change acts, so setting true twice does not add the filter twice.
                if (_active != value)
                {
                    _active = value;
                    if (_active)
                    {
                        if (instance == null)
                            instance = new HotKeyFilter();

                        Application.AddMessageFilter(instance);
                    }
                    else if (instance != null)
                        Application.RemoveMessageFilter(instance);
                }
            }
        }

        /// <summary>
        /// Attaches control to the filter.
        /// </summary>
        static public void Attach(Control control, IntPtr? redirecthotKeyTo = null)
        {
            _redirecthotKeyTo = redirecthotKeyTo;
            if (!_active)
                Active = true;

            // instance is non-null here because _active only becomes true through the setter,
            // which creates it.
            control.KeyDown += instance.Control_KeyDown;
            control.KeyUp += instance.Control_KeyUp;
            control.MouseEnter += instance.ControlMouseEnter;
            control.MouseLeave += instance.ControlMouseLeaveOrDisposed;
            control.Disposed += instance.ControlMouseLeaveOrDisposed;
            AttachControlAndChilds(control);
            _watches.Add(control);
        }

        private void Control_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key pressed while exactly Ctrl and Shift are held is marked handled.
            if (Control.ModifierKeys == (Keys.Control | Keys.Shift))
            {
                e.Handled = true;
            }

            if (e.KeyData == (Keys.Add | Keys.Control | Keys.Shift))
            {
                e.Handled = true;
            }

        }

        private void Control_KeyUp(object sender, KeyEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                if (e.KeyData == Keys.P ||
                   e.KeyData == Keys.O ||
                   e.KeyData == Keys.F)
                {
                    e.Handled = true;
                }
            }

            // Any key released while exactly Ctrl and Shift are held is marked handled.
            if (Control.ModifierKeys == (Keys.Control | Keys.Shift))
            {
                e.Handled = true;
            }

            if (e.KeyData == (Keys.Add | Keys.Control | Keys.Shift))
            {
                e.Handled = true;
            }
        }

        private void Control_MouseWheel(object sender, MouseEventArgs e)
        {
            // Ctrl+wheel over the page control is marked handled; the cast relies on the event
            // passing HandledMouseEventArgs.
            if (Control.ModifierKeys == Keys.Control)
            {
                (e as HandledMouseEventArgs).Handled = true;
            }
        }

        /// <summary>
        /// Detaches control from filter.
        /// </summary>
        static public void Detach(Control control)
        {
            if (instance != null)
            {
                control.MouseEnter -= instance.ControlMouseEnter;
                control.MouseLeave -= instance.ControlMouseLeaveOrDisposed;
                control.MouseWheel -= instance.Control_MouseWheel;
                control.Disposed -= instance.ControlMouseLeaveOrDisposed;
                control.KeyDown -= instance.Control_KeyDown;
                // Clearing it stops PreFilterMessage from treating the detached control as
                // current.
                if (instance.currentControl == control)
                    instance.currentControl = null;

                _watches.Remove(control);
            }
        }

        private void ControlMouseEnter(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            // A focused control is left to the focus lookup in PreFilterMessage instead.
            if (!control.Focused)
                currentControl = control;
            else
                currentControl = null;
        }

        private void ControlMouseLeaveOrDisposed(object sender, EventArgs e)
        {
            if (currentControl == sender)
                currentControl = null;
        }

        public bool PreFilterMessage(ref Message m)
        {
            // Checked before all other tests, so this message is swallowed whatever has focus.
            if (m.Msg == WM_KEYUP && m.WParam == WM_PrintScreen)
            {
                return true;
            }

            // Returning false passes every other message on untouched.
            if (m.Msg != WM_KEYDOWN && m.Msg != WM_KEYUP && m.Msg != WM_MOUSEWHEEL)
                return false;

            // With no control under the mouse, a focused watched control becomes current.
            if (currentControl == null && _watches.Contains(GetFocusedControl()))
            {
                currentControl = GetFocusedControl();
            }
            
            // A disposed current control gets its key and wheel messages swallowed.
            if (currentControl?.IsDisposed ?? false)
            {
                return true;
            }
            try
            {
                if (m.Msg == WM_MOUSEWHEEL)
                {
                    // Ctrl+wheel is swallowed application-wide while the filter is active, before
                    // currentControl is consulted.
                    if (Control.ModifierKeys == Keys.Control)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                if (currentControl != null)
                {
                    if (m.Msg == WM_KEYDOWN || m.Msg == WM_KEYUP)
                    {
                        // Key messages reach a focused TextBox so typing still works.
                        if (GetFocusedControl() is TextBox)
                            return false;
                        // Forwarding is skipped when the redirect target already has focus; either
                        // way returning true keeps the key from its original target.
                        if (_redirecthotKeyTo != null && GetFocus() != _redirecthotKeyTo.Value)
                        {
                            SendMessage(_redirecthotKeyTo.Value, m.Msg, m.WParam, m.LParam);
                        }
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                // Any exception makes the message be swallowed.
                return true;
            }
        }

        /// <summary>
        /// Recurses into children first; only controls named PdfPageControl get the wheel handler.
        /// </summary>
        private static void AttachControlAndChilds(Control control)
        {
            foreach (Control childControl in control.Controls)
            {
                AttachControlAndChilds(childControl);
            }
            if (control.Name == "PdfPageControl")
            {
                control.MouseWheel += instance.Control_MouseWheel;
            }
        }

        /// <summary>
        /// Maps the native focus handle to its WinForms control, or null when nothing has focus or
        /// the handle belongs to no WinForms control.
        /// </summary>
        private Control GetFocusedControl()
        {
            Control focusedControl = null;
            IntPtr focusedHandle = GetFocus();
            if (focusedHandle != IntPtr.Zero)
            {
                focusedControl = Control.FromHandle(focusedHandle);
            }
            return focusedControl;
        }
    }
}
