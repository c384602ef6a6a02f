/*
 * Turns both system-wide hot keys and keys pressed in a form into KeyPressed events that carry the
 * modifiers and the key. The hidden native window made by the constructor receives WM_HOTKEY for
 * every combination registered on it, and WndProc unpacks the message. Dispose unregisters the hot
 * keys before destroying the window. RegisterKeyPress adds the owner form's KeyDown as a second
 * source. ScreenSaver turns the Windows screen saver on or off.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Evvetia.Voice.Client.Core.Services
{
    public class KeyPressedEventArgs : EventArgs
    {
        public KeyPressedEventArgs(ModifierKeys modifier, Keys key)
        {
            Modifier = modifier;
            Key = key;
        }

        public ModifierKeys Modifier { get; }

        public Keys Key { get; }
    }

    /// <summary>
    /// System hot keys taken by the station (so that they do not reach the desktop), and the keys
    /// pressed in its window, both reported through KeyPressed.
    /// </summary>
    public class KeyboardHook : NativeWindow, IDisposable
    {
        private const int WM_HOTKEY = 0x0312;
        private int _currentId;

        public KeyboardHook()
        {
            // The window is never shown; its handle only gives RegisterHotKey a target for
            // WM_HOTKEY messages.
            CreateHandle(new CreateParams { Caption = string.Empty });
        }

        public event EventHandler<KeyPressedEventArgs> KeyPressed;

        public void RegisterHotKey(ModifierKeys modifier, Keys key)
        {
            // Ids start at 1 and grow with each call, failed ones included, so Dispose can walk
            // from _currentId down to 1.
            _currentId++;
            if (!RegisterHotKey(Handle, _currentId, (uint)modifier, (uint)key))
                throw new InvalidOperationException($"Не удалось зарегистрировать сочетание клавиш {modifier}+{key}");
        }

        /// <summary>
        /// Keys pressed in the window are reported as well
        /// </summary>
        public void RegisterKeyPress(IWin32Window owner)
        {
            if (!(Control.FromHandle(owner.Handle) is Form form))
                return;
            // KeyPreview lets the form see keys before the focused control does; removing the
            // handler before adding it keeps a single subscription when this is called again for
            // the same form.
            form.KeyPreview = true;
            form.KeyDown -= OnKeyDown;
            form.KeyDown += OnKeyDown;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            var modifier = (e.Control ? ModifierKeys.Control : 0) | (e.Alt ? ModifierKeys.Alt : 0) | (e.Shift ? ModifierKeys.Shift : 0);
            KeyPressed?.Invoke(this, new KeyPressedEventArgs(modifier, e.KeyCode));
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg != WM_HOTKEY)
                return;
            // WM_HOTKEY packs the virtual key into LParam's high word and the modifier flags into
            // its low word: 0x00410002 gives key 0x41 (Keys.A) and modifier word 0x0002.
            var key = (Keys)(((long)m.LParam >> 16) & 0xFFFF);
            var modifier = (ModifierKeys)((long)m.LParam & 0xFFFF);
            KeyPressed?.Invoke(this, new KeyPressedEventArgs(modifier, key));
        }

        public void Dispose()
        {
            for (var i = _currentId; i > 0; i--)
                UnregisterHotKey(Handle, i);
            DestroyHandle();
        }

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);
    }

    /// <summary>
    /// Экранная заставка Windows
    /// </summary>
    public static class ScreenSaver
    {
        private const uint SPI_SETSCREENSAVEACTIVE = 0x0011;
        private const uint SPIF_SENDWININICHANGE = 0x0002;

        /// <summary>
        /// 1 - заставка включена, 0 - выключена
        /// </summary>
        public static bool SetScreenSaverActive(int active) =>
            SystemParametersInfo(SPI_SETSCREENSAVEACTIVE, (uint)active, IntPtr.Zero, SPIF_SENDWININICHANGE);

        [DllImport("user32.dll")]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pvParam, uint fWinIni);
    }
}
