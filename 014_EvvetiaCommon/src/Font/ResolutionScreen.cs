/*
 * Checks whether the display suits the program and whether required fonts are installed.
 * ResolutonWindow first requires exactly 96 dpi on both axes from the supplied Graphics. It then
 * lists the distinct width/height pairs of the current display device through Win32
 * EnumDisplaySettings and requires the primary screen's bounds to equal the widest pair. Disposing
 * the object disposes the Graphics it was given, so the caller hands that object over.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;

namespace Evvetia.Common.Font
{
    /// <summary>
    /// класс проверки разрешения экрана
    /// </summary>
    public class ResolutionScreen : IDisposable
    {
        private readonly Graphics _graphics;

        public ResolutionScreen(Graphics graphics)
        {
            _graphics = graphics;
        }

        /// <summary>
        /// Проверяет текущее разрешение экраана - если оно не 96 dpi - тогда возвращает - false
        /// </summary>
        /// <returns></returns>
        public bool ResolutonWindow()
        {
            // The non-short-circuit | evaluates both comparisons, and a value other than exactly
            // 96 on either axis fails before any modes are queried.
            if (_graphics.DpiX.CompareTo(96F) != 0 | _graphics.DpiY.CompareTo(96F) != 0)
                return false;

            var resolutions = GetScreenResolution();
            var screen = new VideoMode {Height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height, Width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width};
            // GetScreenResolution returns a List, so the cast yields null and the sort by width
            // runs. OrderBy is stable, so among equal widths such as 1920x1080 and 1920x1200 the
            // one enumerated later ends up last.
            var modes = resolutions as VideoMode[] ?? resolutions.OrderBy(m => m.Width).ToArray();
            // If no modes are reported, the result rests on the dpi check alone.
            if (modes.Length != 0)
            {
                var videoMode = modes[modes.Length - 1];
                if (videoMode != screen)
                {
                    var logger = AutofacBuilder.Get<ILogger>();
                    logger.Info($"Last {modes[modes.Length - 1]} == Current {screen}");
                    return false;
                }
            }

            return true;
        }


        [DllImport("user32.dll")]
        private static extern bool EnumDisplaySettings(string deviceName, int modeNum, ref DevMode devMode);


        public bool CheckListFont(IEnumerable<string> fonts)
        {
            // Names are compared ignoring case, and an empty list gives false.
            return fonts.Any(f => FontFamily.Families.Any(ff => string.Equals(ff.Name, f, StringComparison.OrdinalIgnoreCase)));
        }

        private IEnumerable<VideoMode> GetScreenResolution()
        {
            var lVideModes = new List<VideoMode>();
            // dmSize has to hold the structure size before the call, as the Win32 API requires.
            var vDevMode = new DevMode { dmSize = (short)Marshal.SizeOf(typeof(DevMode)) };
            var i = 0;
            // Mode indices start at 0 and rise until the call returns false.
            while (EnumDisplaySettings(null, i, ref vDevMode))
            {
                var labelResolution = new VideoMode {Width = vDevMode.dmPelsWidth, Height = vDevMode.dmPelsHeight};

                // Contains uses VideoMode.Equals, so modes that differ only in fields other than
                // width and height are stored once.
                if (!lVideModes.Contains(labelResolution))
                    lVideModes.Add(labelResolution);
                i++;
            }

            return lVideModes;
        }

        public Rectangle Screen =>
            new Rectangle(System.Windows.Forms.Screen.PrimaryScreen.Bounds.X, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Y
                , System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);

        public void Dispose()
        {
            _graphics?.Dispose();
        }
    }

    /// <summary>
    /// пользовательский класс разрешения экрана
    /// </summary>
    public struct VideoMode
    {
        public int Width { get; set; }
        public int Height { get; set; }

        public bool Equals(VideoMode other)
        {
            return Width == other.Width && Height == other.Height;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)return false;
            return obj is VideoMode && Equals((VideoMode) obj);
        }

        public override int GetHashCode()
        {

            unchecked
            {
                // Equal modes give equal hashes, and unchecked lets the multiplication wrap on
                // overflow.
                return (Width * 397) ^ Height;
            }
        }


        public static bool operator ==(VideoMode v1, VideoMode v2)
        {
            return v1.Height == v2.Height && v1.Width == v2.Width;
        }

        public static bool operator !=(VideoMode v1, VideoMode v2)
        {
            return v1.Height != v2.Height || v1.Width != v2.Width;
        }

        public override string ToString()
        {
            return $"[W={Width}, H={Height}]";
        }
    }
}
