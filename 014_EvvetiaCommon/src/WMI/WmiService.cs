/*
 * Answers questions about the local machine through WMI, with Mono fallbacks where WMI is absent.
 * It finds which installed printers are local rather than on TCP/IP ports, which CD drives count
 * as physical, and the state of print jobs found by document name, and it builds a hardware and
 * network summary. Each call runs its WMI queries afresh, and the only instance state is the
 * logger and the printer resolver set by the constructors. Printer and CD lookups join WMI classes
 * in memory by matching a device's string form against the Dependent reference of
 * Win32_USBControllerDevice. Many public methods catch exceptions, log them and return an empty,
 * false or default result.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Entities;
using Evvetia.Common.Utils;

namespace Evvetia.Common.WMI
{
	public class WmiService : IWmiService
	{
		private readonly ILogger _logger;
		private readonly IUsbPrinterResolver _usbPrinterResolver;

		public WmiService(ILogger logger)
		{
			_logger = logger;
		}


		/// <summary>
		/// Only this overload sets the resolver, which FindLocalPrinters consults for each printer
		/// that has a name.
		/// </summary>
		public WmiService(ILogger logger, IUsbPrinterResolver usbPrinterResolver, bool withUsb)
			: this(logger)
		{
			_usbPrinterResolver = usbPrinterResolver;
		}

		/// <summary>
		/// Returns installed printer names whose PnP device is attached through a USB controller.
		/// Each Win32_PnPEntity is keyed by its string form and mapped to its Name, and each
		/// Win32_USBControllerDevice contributes its Dependent reference. A name is kept when its
		/// key equals one of those references. The final Intersect with InstalledPrinters drops PnP
		/// devices that are not installed printers; it is deferred, so InstalledPrinters is read
		/// each time the result is enumerated.
		/// </summary>
		private IEnumerable<string> UsbPrinters()
		{
			var usbControllerQuery = new ManagementObjectSearcher("SELECT * FROM Win32_USBControllerDevice").Get();
			var printerUsbQuery = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity").Get();
			var dictionary = new Dictionary<string, string>();
			foreach (ManagementBaseObject printerDeviceProperty in printerUsbQuery)
			{
				try
				{
					var value = printerDeviceProperty.Properties["Name"];
					if (value != null && value.Value != null)
					{
						// Entities with the same string form overwrite the earlier entry, so the
						// last Name wins.
						dictionary[printerDeviceProperty.ToString()] = value.Value.ToString();
					}
				}
				catch (Exception e)
				{
					_logger.Error(e);
				}
			}

			var usbIds = new HashSet<string>();
			foreach (ManagementBaseObject usbController in usbControllerQuery)
			{
				try
				{
					var value = usbController.Properties["Dependent"].Value;
					// A missing Dependent adds null, which never equals a dictionary key, so it
					// matches nothing.
					usbIds.Add(value == null ? null : value.ToString());
				}
				catch (Exception e)
				{
					_logger.Error(e);
				}
			}
			var printers = new List<string>();
			foreach (var keyValuePair in dictionary)
			{
				foreach (var usbId in usbIds)
				{
					if (usbId == keyValuePair.Key)
					{
						printers.Add(keyValuePair.Value);
					}
				}
			}
			return PrinterSettings.InstalledPrinters.Cast<string>().Intersect(printers);
		}


		/// <summary>
		/// Returns installed printers that count as local. These are printers the resolver reports
		/// as PnP devices whose port is not a TCP/IP printer port, plus the USB printers from
		/// UsbPrinters, all intersected with PrinterSettings.InstalledPrinters. Any exception,
		/// including a thread abort, is logged at debug level and yields an empty sequence.
		/// </summary>
		public IEnumerable<string> FindLocalPrinters(bool withLog)
		{
			try
			{
				var queryLocalPrinters = new ManagementObjectSearcher("SELECT * FROM Win32_Printer").Get(); // локальные принтеры

				//usb или подключенный по pnp 
				var localPrinterNames = new List<ManagementBaseObject>();
				foreach (ManagementBaseObject printer in queryLocalPrinters)
				{
					var printerName = Convert.ToString(printer.GetPropertyValue("Name"));
					_logger.Debug("PrinterName - {0}", printerName);
					if (string.IsNullOrEmpty(printerName) == false && _usbPrinterResolver.IsPnpDevice(printerName))
					{
						// '-' is logged when WorkOffline can't be read; the printer is added
						// either way.
						var workOffline = "-";
						try
						{
							workOffline = printer.GetPropertyValue("WorkOffline").ToString();
						}
						catch (Exception e)
						{
							_logger.Error(e);
						}
						_logger.Debug("PrinterName ADD- {0} {1}", printerName, workOffline);
						localPrinterNames.Add(printer);
					}
				}

				var queryLocalNetAdapters = new ManagementObjectSearcher("SELECT * FROM Win32_TCPIPPrinterPort").Get();
				// Port names are lowercased so the later Contains check ignores case; ports
				// without a Name are dropped.
				var networkPtinterPorts = queryLocalNetAdapters
					.Cast<ManagementBaseObject>().Select(port => port.Properties["Name"])
					.Where(name => name.Value != null)
					.Select(name => Convert.ToString(name.Value).ToLower())
					.ToList();

				foreach (var networkPtinterPort in networkPtinterPorts)
				{
					_logger.Debug("NETWORK Printer IGNORE- {0}", networkPtinterPort);
				}
				//TCP локальные сетевые порты по которым данные уходят на сетевой принтер
				var networkPrinterNames = localPrinterNames
					.Select(p => new
					{
						p,
						name = p.Properties["Name"],
					})
					.Select(a => new
					{
						a,
						port = a.p.Properties["PortName"],
					})
					.Where(a => a.a.name.Value != null && a.port.Value != null && !networkPtinterPorts.Contains(Convert.ToString(a.port.Value).ToLower()))
					.Select(a => Convert.ToString(a.a.name.Value));

				var usbPTinterNames = UsbPrinters();

				foreach (var networkPrinterName in usbPTinterNames)
				{
					_logger.Debug("usb Printer UNIONS- {0}", networkPrinterName);
				}
				// networkPrinterNames is deferred, so the port filter actually runs when the
				// HashSet below enumerates this union, still inside the try. Union removes
				// duplicates, so a printer found by both routes appears once.
				var nnn = networkPrinterNames
					.Union(usbPTinterNames);


				// Materialising into a HashSet fixes the result, so it no longer depends on WMI or
				// InstalledPrinters after return.
				var result = new HashSet<string>(PrinterSettings.InstalledPrinters.Cast<string>().Intersect(nnn));
				foreach (var printerName in result)
				{
					_logger.Debug("result Printer - {0}", printerName);
				}
				return result;
			}
			catch (ThreadAbortException tae)
			{
				_logger.Debug(tae);
			}
			catch (Exception e)
			{
				_logger.Debug(e);
			}
			return Enumerable.Empty<string>();
		}


		/// <summary>
		/// Where WMI is absent (Mono), the folder that stands in for a CD drive with its disc
		/// </summary>
		public const string MonoCdRomMount = "/media/cdrom";

		/// <summary>
		/// On Windows, returns the Drive values (such as "D:") of CD drives judged physical. A
		/// drive is treated as virtual when it is not a USB device and its SCSIPort is empty; every
		/// other drive with a Drive value is returned. For example, SCSIPort 0 converts to "0",
		/// which is not empty, so that drive is kept. On any WMI error the list is empty, because
		/// result is only assigned at the end.
		/// </summary>
		public List<string> FindRealCdDrivesLetters()
		{
			// Where WMI is absent (Mono): the drives Mono reports as CD-ROM, and a folder mounted at
			// /media/cdrom, which stands in for a drive with its disc
			if (Type.GetType("Mono.Runtime") != null)
				return DriveInfo.GetDrives().Where(x => x.DriveType == DriveType.CDRom || x.Name == MonoCdRomMount).Select(x => x.Name).ToList();
			var result = new List<string>();
			try
			{
				var cdromes = new ManagementObjectSearcher("SELECT * FROM Win32_CDROMDrive").Get();
				var usbDevicesIds = new HashSet<string>();
				var usbControllerQuery = new ManagementObjectSearcher("SELECT * FROM Win32_USBControllerDevice").Get();
				// The join below compares every controller association with every PnP entity, so
				// its cost grows with their product; it collects the DeviceID of each USB-attached
				// entity.
				var deviceQuery = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity").Get();

				// соединяем информацию о всех уже зарегистрированных cd-romах
				foreach (ManagementBaseObject usbController in usbControllerQuery)
				foreach (ManagementBaseObject device in deviceQuery)
					if (Convert.ToString(usbController.Properties["Dependent"].Value) == Convert.ToString(device))
						usbDevicesIds.Add(Convert.ToString(device.Properties["DeviceID"].Value));

				// информация о cd-рома уже зарегистрированно в device manager
				_logger.Info(" /* Все зарегистрированные cd-rom приводы */ ");
				foreach (ManagementBaseObject cd in cdromes)
				{
					_logger.Info("Drive - {0}", cd.Properties["Drive"].Value);
					_logger.Info("DeviceID - {0}", cd.Properties["DeviceID"].Value);
					_logger.Info("SCSIPort - {0}", cd.Properties["SCSIPort"].Value);
				}

				// отсекаем левые cd-рома
				var virtualDrives = new HashSet<string>(cdromes
					.Cast<ManagementBaseObject>().Select(p => new { p, drive = p.Properties["Drive"] })
					.Select(a => new { a, deviceId = a.p.Properties["DeviceID"] })
					.Select(a => new { a, port = a.a.p.Properties["SCSIPort"] })
					.Where(
						a => a.a.a.drive.Value != null
						                           && a.a.deviceId.Value != null
						                           && !usbDevicesIds.Contains(Convert.ToString(a.a.deviceId.Value))
						                           && string.IsNullOrEmpty(Convert.ToString(a.port.Value))).Select(a => Convert.ToString(a.a.a.drive.Value)));

				// результирующие rom-диски
				result = cdromes
					.Cast<ManagementBaseObject>().Select(p => new { p, drive = p.Properties["Drive"] }).Where(a => a.drive.Value != null)
					.Select(a => Convert.ToString(a.drive.Value)).Where(cd => !virtualDrives.Contains(cd))
					.ToList();
			}
			catch (Exception e)
			{
				_logger.Error(e);
			}
			return result;
		}

		public List<DriveInfo> FindAllCdDrives()
		{
			// Every drive the runtime reports as CD-ROM, with no WMI filtering.
			return DriveInfo.GetDrives().Where(x => x.DriveType == DriveType.CDRom).ToList();
		}

		public List<DriveInfo> FindRealCdDrives()
		{
			var cdromes = FindRealCdDrivesLetters();
			// A drive is kept only if its Name, after ToShortDriveName, is among the letters from
			// FindRealCdDrivesLetters.
			return DriveInfo.GetDrives().Where(x => x.DriveType == DriveType.CDRom && cdromes.Contains(x.Name.ToShortDriveName()))
				.ToList();
		}

		/// <summary>
		/// Escapes a value for a single-quoted WQL string, so O'Neil becomes O\'Neil. Backslashes
		/// are doubled first so that the backslash added before a quote is not doubled again. Null
		/// stays null.
		/// </summary>
		private static string EscapeWqlString(string value)
		{
			return value?.Replace("\\", "\\\\").Replace("'", "\\'");
		}

		/// <summary>
		/// Also neutralises LIKE wildcards by bracketing them, so "HP_1" becomes "HP[_]1". '[' is
		/// replaced first so the brackets added for '%' and '_' are not escaped a second time.
		/// </summary>
		private static string EscapeWqlLike(string value)
		{
			return EscapeWqlString(value)?.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
		}

		/// <summary>
		/// Reads StatusMask from the first print job whose Document equals documentName. When
		/// several jobs share the name, only the first one the enumerator yields is read. No
		/// matching job maps to Printed, and any failure is logged and mapped to Error.
		/// </summary>
		public WmiPrintJobStatusMask GetPrintJobStatusMask(string documentName)
		{
			try
			{
				var printJob = new ManagementObjectSearcher($"SELECT * FROM Win32_PrintJob WHERE Document = '{EscapeWqlString(documentName)}'").Get();
				if (printJob.Count == 0)
				{
					return WmiPrintJobStatusMask.Printed;
				}
				var enumerator = printJob.GetEnumerator();
				enumerator.MoveNext();
				return (WmiPrintJobStatusMask)Convert.ToInt32(enumerator.Current.Properties["StatusMask"].Value);
			}
			catch (Exception ex)
			{
				_logger.LoggerState(typeof(Exception), ex.Message, true, "Ошибка принтера");
			}
			return WmiPrintJobStatusMask.Error;
		}

		/// <summary>
		/// True when at least one job with this Document exists; false when none exists or the
		/// query fails.
		/// </summary>
		public bool ExistPrintJob(string documentName)
		{
			var result = false;
			try
			{
				result = new ManagementObjectSearcher($"SELECT * FROM Win32_PrintJob WHERE Document = '{EscapeWqlString(documentName)}'").Get().Count > 0;
			}
			catch (Exception ex)
			{
				_logger.LoggerState(typeof(Exception), ex.Message, true, "Ошибка принтера");
			}
			return result;
		}

		/// <summary>
		/// Deletes only the first job whose Document matches and returns true; with no match it
		/// also returns true. The query runs outside the try, so a WMI failure there reaches the
		/// caller, while a failed Delete is logged and returns false.
		/// </summary>
		public bool CancelDocumentPrinting(string documentName)
		{
			var printJob = new ManagementObjectSearcher($"SELECT * FROM Win32_PrintJob WHERE Document = '{EscapeWqlString(documentName)}'").Get();
			if (printJob.Count > 0)
			{
				try
				{
					var enumerator = printJob.GetEnumerator();
					enumerator.MoveNext();
					if (enumerator.Current is ManagementObject printJobObject)
					{
						printJobObject.Delete();
						_logger.Info($"Документ {documentName} отменен");
					}
					return true;
				}
				catch (Exception e)
				{
					_logger.Error(e);
					return false;
				}
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Deletes every job of the printer. The first failed Delete stops the loop and returns
		/// false, and deletions already made stay done. An empty queue returns true. As in
		/// CancelDocumentPrinting, the query runs outside the try.
		/// </summary>
		public bool ClearPrintingQueue(string printerName)
		{
			// Job names have the form "printer, jobId", so only jobs of this printer match.
			var printJobs = new ManagementObjectSearcher($"SELECT * FROM Win32_PrintJob WHERE Name LIKE '{EscapeWqlLike(printerName)},%'").Get();
			if (printJobs.Count > 0)
			{
				try
				{
					foreach (var printJob in printJobs)
					{
						((ManagementObject)printJob).Delete();
					}
					return true;
				}
				catch (Exception e)
				{
					_logger.Error(e);
					return false;
				}
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Gathers processor, memory, OS, account, screen and network facts on a task started with
		/// Task.Factory.StartNew. All steps run in order inside one try, so an exception stops the
		/// rest and the caller gets the fields filled so far; on Mono the catch then fills them
		/// from /proc.
		/// </summary>
		public async Task<ComputerInfo> GetComputerInfo()
		{
			return await Task.Factory.StartNew(() =>
			{
				var computerInfo = new ComputerInfo();
				try
				{
					//get processor info
					var mc = new ManagementClass("Win32_Processor");
					var moc = mc.GetInstances();
					long l1 = 0, l2 = 0;
					// With several processors each iteration overwrites the fields, so the last
					// one wins. A null clock speed makes ToString throw and ends collection.
					foreach (ManagementObject mo in moc)
					{
						computerInfo.Processor = Convert.ToString(mo.Properties["Name"].Value);
						computerInfo.Cores = Convert.ToString(mo.Properties["NumberOfCores"].Value);
						long.TryParse(mo.Properties["MaxClockSpeed"].Value.ToString(), out l1);
						computerInfo.MaxClockSpeed = l1;
						long.TryParse(mo.Properties["CurrentClockSpeed"].Value.ToString(), out l2);
						computerInfo.CurrentClockSpeed = l2;
					}

					computerInfo.CoresOS = Environment.ProcessorCount;

					//get memory info
					double mem = 0;
					var st = new ManagementObjectSearcher(new ObjectQuery("select * from Win32_PhysicalMemory"));
					foreach (ManagementObject share in st.Get())
					{
						mem += Convert.ToDouble(share.GetPropertyValue("Capacity"));
					}
					// Capacity is in bytes, so dividing by 1048576 gives MB: two 8 GiB modules
					// give 17179869184 / 1048576 = 16384.
					computerInfo.Memory = Math.Round(mem / 1048576, 0);

					var mic = new ManagementClass("Win32_OperatingSystem");

					//get operation system info
					foreach (ManagementObject mo in mic.GetInstances())
					{
						computerInfo.Os = (string)mo.GetPropertyValue("Caption");
						computerInfo.Architecture = (string)mo.GetPropertyValue("OSArchitecture");
						// FreePhysicalMemory is in kilobytes, so dividing by 1024 gives MB.
						computerInfo.PhysicalMemoryFree = Math.Round(Convert.ToDouble(mo.GetPropertyValue("FreePhysicalMemory")) / 1024);
					}

					computerInfo.UserName = Environment.UserName;
					computerInfo.IsAdminAccountType = IsAdministrator();
					computerInfo.ComputerUniqHashMask = WmiUtility.GetAccessMask();

					computerInfo.ScreenWidth = Screen.PrimaryScreen.Bounds.Width;
					computerInfo.ScreenHeight = Screen.PrimaryScreen.Bounds.Height;

					foreach (var network in NetworkInterface.GetAllNetworkInterfaces())
					{
						foreach (var ip in network.GetIPProperties().GatewayAddresses)
						{
							if (ip.Address.ToString() != "0.0.0.0")
							{
								if (network.OperationalStatus.ToString().Equals("Up", StringComparison.InvariantCultureIgnoreCase))
								{
									// Speed is in bits per second, so dividing by 1000000 gives
									// Mbps. The format pads to at least three digits and uses the
									// current culture's group separator: 1000000000 gives "1,000"
									// and 10000000 gives "010".
									computerInfo.Networks.Add(new NetworkInfo
									{
										Name = network.Description,
										Ip = Convert.ToString(ip.Address),
										Status = Convert.ToString(network.OperationalStatus),
										Speed = (network.Speed / 1000000).ToString("#,000")
									});
								}
							}
						}
					}
				}
				catch (Exception e)
				{
					_logger.Error(e);
					if (Type.GetType("Mono.Runtime") != null)
						ReadMachineFacts(computerInfo);
				}
				return computerInfo;
			});
		}

		/// <summary>
		/// Where WMI is absent (Mono), the facts the requirements dialog and the passport show come
		/// from the machine itself: processor (/proc/cpuinfo), memory (/proc/meminfo, kB), system, screen
		/// </summary>
		private static void ReadMachineFacts(ComputerInfo computerInfo)
		{
			// Read splits each line at its first colon into a trimmed key and value and skips
			// lines without a colon. Repeated keys, such as one block per CPU in /proc/cpuinfo,
			// keep all their values, and the first value is used.
			ILookup<string, string> Read(string file) => File.ReadAllLines(file).Select(l => l.Split(new[] { ':' }, 2))
				.Where(p => p.Length == 2).ToLookup(p => p[0].Trim(), p => p[1].Trim());
			var cpu = Read("/proc/cpuinfo");
			var memory = Read("/proc/meminfo");
			computerInfo.Processor = cpu["model name"].FirstOrDefault();
			computerInfo.Cores = cpu["cpu cores"].FirstOrDefault();
			// MemTotal and MemAvailable read like "16318600 kB": the first word divided by 1024
			// gives MB, 15936 here after rounding. A missing key makes First throw.
			computerInfo.Memory = Math.Round(double.Parse(memory["MemTotal"].First().Split(' ')[0]) / 1024);
			computerInfo.PhysicalMemoryFree = Math.Round(double.Parse(memory["MemAvailable"].First().Split(' ')[0]) / 1024);
			computerInfo.Os = Environment.OSVersion.ToString();
			computerInfo.ScreenWidth = Screen.PrimaryScreen.Bounds.Width;
			computerInfo.ScreenHeight = Screen.PrimaryScreen.Bounds.Height;
		}

		/// <summary>
		/// True when the current Windows identity is in the built-in Administrators role; the
		/// identity is disposed after the check.
		/// </summary>
		private static bool IsAdministrator()
		{
			using (var identity = WindowsIdentity.GetCurrent())
			{
				var principal = new WindowsPrincipal(identity);
				return principal.IsInRole(WindowsBuiltInRole.Administrator);
			}
		}

		/// <summary>
		/// Free memory in MB from the last Win32_OperatingSystem instance, or 0 if there is none.
		/// WMI errors are not caught here.
		/// </summary>
		public double GetPhysicalMemoryFree()
		{
			var mic = new ManagementClass("Win32_OperatingSystem");
			var moc = mic.GetInstances();
			double freePhysicalMemory = 0;
			foreach (ManagementObject mo in moc)
			{
				freePhysicalMemory = Math.Round(Convert.ToDouble(mo.GetPropertyValue("FreePhysicalMemory")) / 1024, 0);
			}
			return freePhysicalMemory;
		}

		/// <summary>
		/// Delegates to UsbDevice for the given drive and returns its result.
		/// </summary>
		public bool EjectDevice(string drive)
		{
			var usbDevice = new UsbDevice(drive);
			return usbDevice.EjectUsbDevice();
		}

		protected const int CdIntMciSuccess = 0; // Open code successful
		protected const int CdIntBufferSize = 127; // Buffer size

		/// <summary>
		/// Being async void, this returns no task, so callers can't await it or observe its
		/// failure. action runs after GetComputerInfo completes, on the captured context if there
		/// is one.
		/// </summary>
		public async void Start(Action<ComputerInfo> action)
		{
			var computerInfo = await GetComputerInfo();
			action(computerInfo);
		}

		/// <summary>
		/// Total installed RAM in MB as an int, summing each module's Capacity in bytes; returns 0
		/// after a logged failure.
		/// </summary>
		public int PhysicalMemory()
		{
			try
			{
				// Получение физической памяти
				var searcher = new ManagementObjectSearcher(new ObjectQuery("SELECT * FROM Win32_PhysicalMemory"));

				ulong physicalSize = 0; // Размер физической памяти

				foreach (ManagementObject ram in searcher.Get())
				{
					physicalSize += Convert.ToUInt64(ram["Capacity"]);
				}

				// Результат в MB
				return Convert.ToInt32(physicalSize / 1024 / 1024);
			}
			catch (Exception e)
			{
				_logger.Error(e);
			}
			return 0;
		}
	}
}
