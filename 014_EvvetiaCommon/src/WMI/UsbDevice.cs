/*
 * Ejects the drive given by a path by opening its raw volume and sending four control codes in a
 * fixed order; a failed step ends the chain with false.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Evvetia.Common.WMI
{
	/// <summary>
	/// A removable drive, ejected through the volume control codes of Windows: lock, dismount,
	/// allow removal, eject. Where the host has no such calls the drive stays and the result is false.
	/// </summary>
	public class UsbDevice
	{
		private const uint GenericRead = 0x80000000;
		private const uint GenericWrite = 0x40000000;
		private const uint FileShareReadWrite = 0x3;
		private const uint OpenExisting = 3;
		private const uint FsctlLockVolume = 0x00090018;
		private const uint FsctlDismountVolume = 0x00090020;
		private const uint IoctlStorageMediaRemoval = 0x002D4804;
		private const uint IoctlStorageEjectMedia = 0x002D4808;

		private readonly string _drive;

		public UsbDevice(string drive)
		{
			_drive = drive;
		}

		public bool EjectUsbDevice()
		{
			try
			{
				// A path such as E:\data gives the root E:\, which is trimmed to E: and opened as
				// the device \\.\E:.
				var letter = Path.GetPathRoot(_drive)?.TrimEnd('\\', '/');
				using (var handle = CreateFile($@"\\.\{letter}", GenericRead | GenericWrite, FileShareReadWrite, IntPtr.Zero, OpenExisting, 0, IntPtr.Zero))
				{
					// The Win32Exception is caught below, so a drive that cannot be opened also
					// yields false.
					if (handle.IsInvalid)
						throw new Win32Exception(Marshal.GetLastWin32Error());

					// A single zero byte tells the removal control to allow removal rather than
					// prevent it.
					var preventRemoval = new byte[] { 0 };
					// The && chain stops at the first failed call: the volume is locked before it
					// is dismounted, and removal is allowed before the eject.
					return Control(handle, FsctlLockVolume, null)
						&& Control(handle, FsctlDismountVolume, null)
						&& Control(handle, IoctlStorageMediaRemoval, preventRemoval)
						&& Control(handle, IoctlStorageEjectMedia, null);
				}
			}
			catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException || e is Win32Exception)
			{
				return false;
			}
		}

		private static bool Control(SafeFileHandle handle, uint code, byte[] input)
		{
			// No output buffer is passed, and the returned byte count is discarded.
			return DeviceIoControl(handle, code, input, input?.Length ?? 0, IntPtr.Zero, 0, out _, IntPtr.Zero);
		}

		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		private static extern SafeFileHandle CreateFile(string fileName, uint access, uint share, IntPtr security, uint creation, uint flags, IntPtr template);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool DeviceIoControl(SafeFileHandle device, uint code, byte[] input, int inputSize, IntPtr output, int outputSize, out int returned, IntPtr overlapped);
	}
}
