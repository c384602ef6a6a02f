/*
 * Managed layout of the Win32 DEVMODE structure in its display form, for passing to
 * display-settings functions through P/Invoke. Field order and sizes must match the native struct.
 */
namespace Evvetia.Common.Font
{
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public struct DevMode
    {
        private const int CCHDEVICENAME = 32;
        private const int CCHFORMNAME = 32;

        /// <summary>
        /// ByValTStr with SizeConst 32 marshals an inline buffer of 32 characters, not a pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
        public string dmDeviceName;

        public short dmSpecVersion;
        public short dmDriverVersion;
        /// <summary>
        /// Win32 functions read dmSize as the structure size; set it to Marshal.SizeOf of this
        /// struct before a call.
        /// </summary>
        public short dmSize;
        public short dmDriverExtra;
        public int dmFields;
        /// <summary>
        /// In the native struct, these display fields share a union with printer fields; this
        /// layout keeps the display variant.
        /// </summary>
        public int dmPositionX;
        public int dmPositionY;

        /// <summary>
        /// ScreenOrientation's Angle0 to Angle270 are 0 to 3, the same as the native orientation
        /// values.
        /// </summary>
        public ScreenOrientation dmDisplayOrientation;
        public int dmDisplayFixedOutput;

        public short dmColor;
        public short dmDuplex;
        public short dmYResolution;
        public short dmTTOption;
        public short dmCollate;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHFORMNAME)]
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
