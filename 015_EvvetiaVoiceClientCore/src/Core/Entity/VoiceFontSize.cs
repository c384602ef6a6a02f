/*
 * Checks whether the display runs at 96 DPI and whether any of a list of font families is
 * installed. Display modes come from the Win32 EnumDisplaySettings call and are reduced to
 * distinct width and height pairs held in VideoMode values. The wrapped Graphics supplies the DPI,
 * and this class disposes it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;

namespace Evvetia.Voice.Client.Core.Core.Entity
{
    public sealed class VoiceFontSize : IDisposable
    {
        private readonly Graphics _graphics;

        /// <summary>
        /// The instance takes ownership of the Graphics, which Dispose releases.
        /// </summary>
        public VoiceFontSize(Graphics graphics)
        {
            _graphics = graphics;
        }

        public bool CheckFontWindows()
        {
            // Both axes must equal exactly 96 for the resolution comparison to run.
            if (_graphics.DpiX.CompareTo(96.0F) == 0 && _graphics.DpiY.CompareTo(96.0F) == 0)
            {
                var currentScreenResolutions = GetScreenResolution();
                var current = new VideoMode
                {
                    Height = Screen.PrimaryScreen.Bounds.Height,
                    Width = Screen.PrimaryScreen.Bounds.Width
                };

                // The list is not an array, so it is sorted by width and the last entry becomes
                // the widest mode.
                var array = currentScreenResolutions as VideoMode[] ?? currentScreenResolutions.OrderBy(m => m.Width).ToArray();
                // A mismatch only writes the widest and current sizes to the log.
                if (array.Any() && array[array.Length - 1] != current)
                {
                    AutofacBuilder.Get<ILogger>().Info($"Last {array[array.Length - 1]} == Current {current}");
                    return true;

                }

                return true;
            }
            return true;
        }

        /// <summary>
        /// Returns true when any requested name matches an installed family name exactly and
        /// case-sensitively; an empty list gives false.
        /// </summary>
        public bool CheckListFont(IEnumerable<string> fonts)
        {
            var check = false;
            foreach (var checkFont in fonts)
            {
                foreach (var fontName in FontFamily.Families)
                {
                    if (fontName.Name == checkFont)
                    {
                        check = true;
                    }
                }
            }

            return check;
        }

        [DllImport("user32.dll")]
        private static extern bool EnumDisplaySettings(
            string deviceName, int modeNum, ref DevMode devMode);


        /// <summary>
        /// Indices are asked for from 0 upward until the API reports no more modes; a null device
        /// name means the current display.
        /// </summary>
        private IEnumerable<VideoMode> GetScreenResolution()
        {
            var result = new List<VideoMode>();
            // Win32 requires dmSize to be set before the call.
            var devMode = new DevMode { dmSize = (short)Marshal.SizeOf(typeof(DevMode)) };
            var i = 0;
            while (EnumDisplaySettings(null, i, ref devMode))
            {
                var current = new VideoMode
                {
                    Width = devMode.dmPelsWidth,
                    Height = devMode.dmPelsHeight
                };

                // Modes differing only in colour depth or refresh rate collapse to one entry.
                if (result.Contains(current) == false)
                {
                    result.Add(current);
                }

                i++;
            }
            return result;
        }

        public void Dispose()
        {
            if (_graphics != null)
            {
                _graphics.Dispose();
            }
        }
    }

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
            if (ReferenceEquals(null, obj) == true)
            {
                return false;
            }
            return obj is VideoMode && Equals((VideoMode)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // For Width 2 and Height 3 this gives 794 ^ 3 = 793.
                return Width*397 ^ Height;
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
