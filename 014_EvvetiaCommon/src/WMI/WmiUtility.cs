/*
 * Builds a machine fingerprint from hardware and system identifiers read through WMI and the
 * registry, hashing it with GetMd5Hash over its UTF-16 bytes. GetComputerUniqueValue joins six
 * identifiers with "|" and also returns a mask of six '0'/'1' flags showing which ones were found.
 * GetComputerUniqueValuePart2 joins eight more groups that are appended to the returned value but
 * not hashed. GetUniqueValue caches the first part in a static field, and the logger is resolved
 * lazily from the container. WMI and registry queries are wrapped so an error is logged and leaves
 * an empty field rather than failing.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;
using Evvetia.Extension;
using Microsoft.Win32;

namespace Evvetia.Common.WMI
{
	public class WmiUtility
	{
		private static string _uniqueValue;
		private static ILogger _logger;

		private static ILogger Logger => _logger ?? (_logger = AutofacBuilder.Get<ILogger>());

		private static string GetComputerUniqueHash(string computerUniqueValue)
		{
			return Encoding.Unicode.GetBytes(computerUniqueValue).GetMd5Hash();
		}

		private static string GetNewUniqueValue()
		{
			// Clears the cache but doesn't store the new value, so the next GetUniqueValue call
			// queries again.
			_uniqueValue = null;
			return GetComputerUniqueValue(out var _);
		}

		private static string GetUniqueValue()
		{
			return _uniqueValue ?? (_uniqueValue = GetComputerUniqueValue(out var _));
		}

		/// <summary>
		/// The hash covers only the first part; part 2 is appended to value after hashing, so it
		/// can change without changing the hash.
		/// </summary>
		public static string GetNewUniqueHash(out string value)
		{
			value = GetNewUniqueValue();
			var hash = GetComputerUniqueHash(value);
			value += GetComputerUniqueValuePart2();
			return hash;
		}

		/// <summary>
		/// A non-empty ComputerUniqueHash app setting short-circuits everything: it is returned as
		/// the hash and value becomes "debug".
		/// </summary>
		public static string GetUniqueHash(out string value)
		{
			var hashMask = ConfigurationManager.AppSettings["ComputerUniqueHash"];
			if (!string.IsNullOrEmpty(hashMask))
			{
				value = "debug";
				return hashMask;
			}
			value = GetUniqueValue();
			var hash = GetComputerUniqueHash(value);
			value += GetComputerUniqueValuePart2();
			return hash;
		}

		/// <summary>
		/// Returns "mask - hash", bypassing both the cache and the app setting. The mask has six
		/// flags, so "111101" means only the fifth source, the system drive serial, was missing.
		/// The hash is taken twice: first of the value, then of that hash string.
		/// </summary>
		public static string GetAccessMask()
		{
			var hash = GetComputerUniqueHash(GetComputerUniqueValue(out var uniqueValue));
			return $"{uniqueValue} - {GetComputerUniqueHash(hash)}";
		}


		/// <summary>
		/// Builds eight '|'-separated groups, each in GetWmiValue's multi-column form, except the
		/// seventh, which is the OS install date from the registry.
		/// </summary>
		private static string GetComputerUniqueValuePart2()
		{
			var sb = new StringBuilder();

			sb.Append("|");

			sb.Append(GetWmiValue("Win32_LogicalDisk", "Where DriveType = 3", "Name", "VolumeSerialNumber"));

			sb.Append("|");

			sb.Append(GetWmiValue("Win32_DiskDrive", "Where MediaType = 'Fixed hard disk media'", "Caption", "SerialNumber"));

			sb.Append("|");

			sb.Append(GetWmiValue("Win32_Processor", "", "ProcessorId"));

			sb.Append("|");

			sb.Append(GetWmiValue("Win32_BIOS", "", "BiosCharacteristics", "BIOSVersion"));

			sb.Append("|");

			sb.Append(GetWmiValue("Win32_BaseBoard", "", "Manufacturer", "Product", "SerialNumber"));

			sb.Append("|");

			sb.Append(GetWmiValue("Win32_NetworkAdapter", "Where AdapterType = 'Ethernet 802.3'", "Description", "MACAddress"));

			sb.Append("|");

			sb.Append(GetOsInstallDate());

			sb.Append("|");

			sb.Append(GetWmiValue("Win32_physicalmemory", "", "SerialNumber"));

			return sb.ToString();
		}

		/// <summary>
		/// The flags in mask follow the order of the values in the result, one per source: UUID,
		/// BIOS serial, board serial, processor ID, system drive serial, machine GUID.
		/// </summary>
		private static string GetComputerUniqueValue(out string mask)
		{
			var sb = new StringBuilder();
			var value = new StringBuilder();

			var drive = "";
			var uniqueValue = "";

			sb.Append(GetWmiValueWithMask("Win32_ComputerSystemProduct", "UUID", out uniqueValue));
			value.Append(uniqueValue);

			sb.Append("|");

			sb.Append(GetWmiValueWithMask("Win32_bios", "SerialNumber", out uniqueValue));
			value.Append(uniqueValue);

			sb.Append("|");

			sb.Append(GetWmiValueWithMask("Win32_BaseBoard", "SerialNumber", out uniqueValue));
			value.Append(uniqueValue);

			sb.Append("|");

			sb.Append(GetWmiValueWithMask("Win32_Processor", "ProcessorID", out uniqueValue));
			value.Append(uniqueValue);

			sb.Append("|");

			drive = GetWindowsSerialNumberDrive();
			sb.Append(drive);
			value.Append(string.IsNullOrEmpty(drive) ? "0" : "1");

			sb.Append("|");

			drive = GetMachineGuid();
			sb.Append(drive);
			value.Append(string.IsNullOrEmpty(drive) ? "0" : "1");

			mask = value.ToString();
			return sb.ToString();
		}

		private static string GetWmiValueWithMask(string className, string propertyName, out string mask)
		{
			var result = GetWmiValue(className, propertyName);
			mask = string.IsNullOrEmpty(result) ? "0" : "1";
			return result;
		}

		/// <summary>
		/// Reads the property from the first instance only. A null value throws on ToString, is
		/// logged, and gives an empty string, as does having no instance.
		/// </summary>
		private static string GetWmiValue(string className, string propertyName)
		{
			try
			{
				using (var managementObjectSearcher = new ManagementObjectSearcher(string.Format("SELECT {0} FROM {1}", propertyName, className)))
				{
					foreach (ManagementObject managementObject in managementObjectSearcher.Get())
					{
						return managementObject.Properties[propertyName].Value.ToString();
					}
				}
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
			return string.Empty;
		}

		/// <summary>
		/// Each instance contributes its non-null properties joined by '-' and then a ';'. Array
		/// values such as BiosCharacteristics are concatenated with no separator. For Name and
		/// VolumeSerialNumber over two disks the result looks like
		/// "C:-&lt;serial&gt;;D:-&lt;serial&gt;;". The dash is placed by index, so a null first
		/// property leaves a leading '-'.
		/// </summary>
		private static string GetWmiValue(string className, string whereCause, params string[] propertyName)
		{
			try
			{
				var columnList = propertyName.Aggregate((string f, string n) => f + "," + n);
				using (var managementObjectSearcher = new ManagementObjectSearcher($"SELECT {columnList} FROM {className} {whereCause}"))
				{

					var result = "";
					foreach (ManagementObject managementObject in managementObjectSearcher.Get())
					{
						for (var i = 0; i < propertyName.Length; i++)
						{
							if (managementObject.Properties[propertyName[i]].Value != null)
							{
								if (i > 0)
								{
									result += "-";
								}
								var value = managementObject.Properties[propertyName[i]].Value;
								if (value is Array array)
								{
									foreach (var o in array)
									{
										result += o.ToString();
									}
								}
								else
								{
									result += value.ToString();
								}
							}
						}
						result += ";";
					}
					return result;
				}
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
			return string.Empty;
		}

		/// <summary>
		/// Needs a two-character drive such as "C:". It follows the logical disk to its partitions
		/// and each partition to its disk drive, returning the first SerialNumber found, or empty
		/// if none is found.
		/// </summary>
		private static string GetSerialNumberFromDrive(string driveLetter)
		{
			// LogicalDrive to Partition to DiskDrive to get the serial number

			// Get the partition
			if (driveLetter.Length != 2)
			{
				return string.Empty;
			}

			try
			{
				using (var searcher1 = new ManagementObjectSearcher("ASSOCIATORS OF {Win32_LogicalDisk.DeviceID='" +
				                                                    driveLetter + "'} WHERE ResultClass=Win32_DiskPartition"))
				{
					foreach (ManagementObject partition in searcher1.Get())
					{
						// Then to the DiskDrive
						using (var searcher2 = new ManagementObjectSearcher("ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" +
						                                                    partition["DeviceID"] + "'} WHERE ResultClass=Win32_DiskDrive"))
						{
							foreach (ManagementObject disk in searcher2.Get())
							{
								return (string)disk["SerialNumber"];
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Logger.Error(e);
				return string.Empty;
			}
			return string.Empty;
		}

		private static string GetWindowsSerialNumberDrive()
		{
			// "C:\" has its separator removed and becomes "C:" as GetSerialNumberFromDrive
			// requires.
			// Mono has no Windows folder: the root of the file system stands for its drive there
			var windows = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
			// On Mono the root "/" loses its only character when separators are removed, so the
			// two-character check fails, the serial is empty and the flag is '0'.
			var drive = Directory.GetDirectoryRoot(windows.Length > 0 ? windows : "/");
			var separator = Path.DirectorySeparatorChar;
			return GetSerialNumberFromDrive(drive.Replace(separator.ToString(), string.Empty));
		}

		private static string GetMachineGuid()
		{
			try
			{
				// The 64-bit view reads the same key whether the process is 32- or 64-bit; a
				// missing key or value yields an empty string.
				using (var localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
				{
					using (var key = localKey.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography", false))
					{
						return key?.GetValue("MachineGuid")?.ToString() ?? "";
					}
				}
			}
			catch (Exception e)
			{
				Logger.Error(e);
				return string.Empty;
			}
		}

		private static string GetOsInstallDate()
		{
			try
			{
				// InstallDate is returned in whatever string form the registry value takes, or
				// empty when it is absent or unreadable.
				using (var localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
				{
					using (var key = localKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", false))
					{
						return key?.GetValue("InstallDate")?.ToString() ?? "";
					}
				}
			}
			catch (Exception e)
			{
				Logger.Error(e);
				return string.Empty;
			}
		}
	}
}
