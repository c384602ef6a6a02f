/*
 * Managed layouts of Windows shell and image-list structures, and the IImageList COM interface,
 * for use through interop.
 */
namespace Evvetia.Common.Utils.Shell
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Filled by SHGetFileInfo. The 260-character display name matches MAX_PATH and the type name
    /// holds 80 characters; a returned hIcon is the caller's to destroy.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct IMAGEINFO
    {
        public IntPtr hbmImage;
        public IntPtr hbmMask;
        public int Unused1;
        public int Unused2;
        public RECT rcImage;
    }

    /// <summary>
    /// cbSize must be set to Marshal.SizeOf of this struct before it is passed to Draw.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IMAGELISTDRAWPARAMS
    {
        public int cbSize;
        public IntPtr himl;
        public int i;
        public IntPtr hdcDst;
        public int x;
        public int y;
        public int cx;
        public int cy;
        public int xBitmap;     // x offest from the upperleft of bitmap
        public int yBitmap;     // y offset from the upperleft of bitmap
        public int rgbBk;
        public int rgbFg;
        public int fStyle;
        public int dwRop;
        public int fState;
        public int Frame;
        public int crEffect;
    }

    /// <summary>
    /// Right and Bottom are edges, so width is Right minus Left and height is Bottom minus Top.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left, Top, Right, Bottom;
    }

    /// <summary>
    /// Method order must match the COM vtable, since calls go by slot position.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("46EB5926-582E-4017-9FDF-E8998DAA0950")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImageList
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as an int instead of throwing; check it for failure. On
        /// success, pi receives the index of the new image.
        /// </summary>
        [PreserveSig]
        int Add(
            IntPtr hbmImage,
            IntPtr hbmMask,
            ref int pi);

        [PreserveSig]
        int ReplaceIcon(
            int i,
            IntPtr hicon,
            ref int pi);

        [PreserveSig]
        int SetOverlayImage(
            int iImage,
            int iOverlay);

        [PreserveSig]
        int Replace(
            int i,
            IntPtr hbmImage,
            IntPtr hbmMask);

        [PreserveSig]
        int AddMasked(
            IntPtr hbmImage,
            int crMask,
            ref int pi);

        [PreserveSig]
        int Draw(
            ref IMAGELISTDRAWPARAMS pimldp);

        [PreserveSig]
        int Remove(
            int i);

        /// <summary>
        /// On success, picon receives a new icon handle, which the caller owns and must destroy.
        /// </summary>
        [PreserveSig]
        int GetIcon(
            int i,
            int flags,
            ref IntPtr picon);
    }
}
