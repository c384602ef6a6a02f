/*
 * Managed copy of the Win32 DEVMODE layout in its display variant, for use with platform invoke.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Evvetia.Voice.Client.Core.Core.Entity
{
    /// <summary>
    /// Field order and types define the native memory layout, so adding, removing or reordering
    /// fields breaks marshalling.
    /// </summary>
    public struct DevMode
    {
        private const int CCHDEVICENAME = 32;
        private const int CCHFORMNAME = 32;

        /// <summary>
        /// Both name strings are marshalled as fixed inline buffers of 32 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=CCHDEVICENAME)]
        public string dmDeviceName;

        public short dmSpecVersion;
        public short dmDriverVersion;
        /// <summary>
        /// Win32 display functions read dmSize to identify the structure version, so it is usually
        /// set to Marshal.SizeOf(typeof(DevMode)).
        /// </summary>
        public short dmSize;
        public short dmDriverExtra;
        public int dmFields;
        public int dmPositionX;
        public int dmPositionY;
        /// <summary>
        /// The native orientation values 0 to 3 map to ScreenOrientation Angle0 through Angle270.
        /// </summary>
        public ScreenOrientation dmDisplayOrientation;
        public int dmDisplayFixedOutput;

        public short dmColor;
        public short dmDuplex;
        public short dmYResolution;
        public short dmTTOption;
        public short dmCollate;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=CCHFORMNAME)]
        public string dmFormName;

        public short dmLogPixels;
        public int dmBitsPerPel;
        public int dmPelsWidth;
        public int dmPelsHeight;
        public int dmDisplayFlags;
        public int dmDisplayFrequency;
        public int dmICMMethod;
        public int dmICMIntent;
        public int dmMediaType;
        public int dmDitherType;
        public int dmReserved1;
        public int dmReserved2;
        public int dmPanningWidth;
        public int dmPanningHeight;
    }
}
