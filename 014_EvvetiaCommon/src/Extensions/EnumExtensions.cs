/*
 * Drive-name string normalisers, Control helpers that run a delegate on the control's UI thread, a
 * file-dialog setup that starts in a USB drive holding .dat files, and reflection readers for
 * Display and Description attributes. The invoke helpers share one pattern: return quietly if the
 * control is null, disposed, disposing or has no handle, marshal through the control when called
 * off its thread, otherwise run inline, and report unexpected exceptions through the
 * container-resolved ILogger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Windows.Forms;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;
using Ookii.Dialogs.WinForms;

namespace Evvetia.Common.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Turns a letter or "X:" into a root path: "C:" loses its colon, is one character long,
        /// and becomes "C:\"; anything still longer than one character, such as "USB", is returned
        /// without the colon.
        /// </summary>
        public static string ToDriveName(this string driveName)
        {
            if (driveName.EndsWith(":"))
                driveName = driveName.Substring(0, driveName.Length - 1);

            if (driveName.Length > 1)
                return driveName;
            return $"{driveName.ToDriveLetter()}:\\";
        }

        /// <summary>
        /// Keeps the first two characters, so "C:\" becomes "C:"; strings of two or fewer
        /// characters pass through.
        /// </summary>
        public static string ToShortDriveName(this string driveName)
        {
            if (driveName.Length > 2)
                return driveName.Substring(0, 2);
            return driveName;
        }

        /// <summary>
        /// Returns the first character; null or empty gives an empty string.
        /// </summary>
        public static string ToDriveLetter(this string driveName)
        {
            if (string.IsNullOrEmpty(driveName))
                return string.Empty;
            if (driveName.Length <= 1)
                return driveName;

            return driveName.Substring(0, 1);
        }

        /// <summary>
        /// Runs the action synchronously on the control's thread; ObjectDisposedException and
        /// ArgumentNullException are silenced, and anything else is logged, not rethrown.
        /// </summary>
        public static void DoInvoke(this Control ctrl, Action a)
        {
            try
            {
                var act = new EventHandler((sender, args) => a());

                if (ctrl == null || ctrl.IsDisposed || ctrl.Disposing || !ctrl.IsHandleCreated)
                    return;

                if (ctrl.InvokeRequired)
                {
                    if (ctrl.IsDisposed)
                        return;

                    if (ctrl.Disposing)
                        return;

                    ctrl.Invoke(act);
                    return;
                }

                a();
            }
            catch (ObjectDisposedException)
            {
            }
            catch (ArgumentNullException)
            {
            }
            catch (Exception e)
            {
                AutofacBuilder.Get<ILogger>().Error(e, true);
            }
        }

        /// <summary>
        /// Like DoInvoke but returns the function's value; an unavailable control or an
        /// ArgumentNullException yields default(T), such as 0 for int, while any other exception is
        /// logged and thrown again.
        /// </summary>
        public static T DoInvokeReturn<T>(this Control ctrl, Func<T> a)
        {
            try
            {
                if (ctrl == null || ctrl.IsDisposed || ctrl.Disposing || !ctrl.IsHandleCreated)
                    return default(T);

                if (ctrl.InvokeRequired)
                {
                    if (ctrl.IsDisposed)
                        return default(T);

                    if (ctrl.Disposing)
                        return default(T);

                    var rvalue = ctrl.Invoke(a);
                    return (T)rvalue;
                }

                return a();
            }
            catch (ArgumentNullException)
            {
            }
            catch (Exception e)
            {
                AutofacBuilder.Get<ILogger>().Error(e, true);
                throw e;
            }

            return default(T);
        }

        /// <summary>
        /// Queues the action asynchronously when called off the control's thread but runs it inline
        /// on that thread; unlike DoInvoke, an ObjectDisposedException is logged rather than
        /// silenced.
        /// </summary>
        public static void BeginInvoke(this Control ctrl, Action a)
        {
            try
            {
                var act = new EventHandler((sender, args) => a());

                if (ctrl == null || ctrl.IsDisposed || ctrl.Disposing || !ctrl.IsHandleCreated)
                    return;

                if (ctrl.InvokeRequired)
                {
                    if (ctrl.IsDisposed)
                        return;

                    if (ctrl.Disposing)
                        return;

                    ctrl.BeginInvoke(act);
                    return;
                }

                a();
            }
            catch (ArgumentNullException)
            {
            }
            catch (Exception e)
            {
                AutofacBuilder.Get<ILogger>().Error(e, true);
            }
        }

        /// <summary>
        /// Sets up a dialog for picking a .dat key file; its initial folder is the root of the
        /// first USB drive that has a .dat file at top level, otherwise C:\.
        /// </summary>
        public static void PrepareToKeyLoad(this VistaOpenFileDialog fileDialog)
        {
            var fileName = @"C:\";
            try
            {
                foreach (var dir in GetUsbDevice())
                {
                    var files = Directory.GetFiles(dir, "*.dat");

                    if (!files.Any()) continue;

                    fileName = dir;
                    break;
                }
            }
            catch (Exception e)
            {
                // Any failure while scanning drives is logged and the C:\ fallback is kept.
                Logger.LoggerState(e);
            }

            fileDialog.FileName = "";
            fileDialog.Filter = "Ключ доступа к ЭМ (*.dat)|*.dat;";
            fileDialog.InitialDirectory = fileName;
        }

        /// <summary>
        /// Walks WMI from each Win32_DiskDrive whose interface type is usb, in any case, to its
        /// partitions and their logical disks, adding roots like "E:\"; a ManagementException is
        /// logged and the roots found so far are returned.
        /// </summary>
        private static IEnumerable<string> GetUsbDevice()
        {
            var listUsb = new List<string>();
            try
            {
                var s = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_DiskDrive");

                foreach (ManagementObject drive in s.Get())
                {
                    if (drive["InterfaceType"].ToString().ToLower() != "usb") continue;
                    foreach (ManagementObject partition in drive.GetRelated("Win32_DiskPartition"))
                    {
                        foreach (var disk in partition.GetRelated("Win32_LogicalDisk"))
                        {
                            listUsb.Add($@"{disk["Name"]}\");
                        }
                    }
                }
            }
            catch (ManagementException e)
            {
                Logger.Error(e, true);
            }
            return listUsb;
        }

        /// <summary>
        /// Collects, in GetProperties order, the first DisplayAttribute of each public property,
        /// inherited ones included; properties without one add nothing, so the list can be shorter
        /// than the property count.
        /// </summary>
        public static List<DisplayAttribute> GetDisplayAttributes(this Type objectType)
        {
            var DisplayAttributes = new List<DisplayAttribute>();

            foreach (var pinfo in objectType.GetProperties())
            {
                var attributes = pinfo.GetCustomAttributes(typeof(DisplayAttribute), true);
                foreach (var att in attributes)
                {
                    var display = (DisplayAttribute)att;
                    DisplayAttributes.Add(display);
                    break;
                }
            }

            return DisplayAttributes;
        }

        /// <summary>
        /// Joins every DescriptionAttribute text on the type with a comma and no space; a type with
        /// none gives an empty string.
        /// </summary>
        public static string GetTypeDescription(this Type type)
        {
            var strings = new List<string>();
            foreach (var attribute in type.GetCustomAttributes(typeof(DescriptionAttribute), true))
            {
                if (!(attribute is DescriptionAttribute descriptionAttribute)) continue;

                strings.Add(descriptionAttribute.Description);
            }

            return string.Join(",", strings.ToArray());
        }

        /// <summary>
        /// Always queues the delegate, even on the control's own thread, and checks Created instead
        /// of IsHandleCreated; exceptions are not caught here.
        /// </summary>
        public static void DoBeginInvoke(this Control ctrl, Action a)
        {
            if (ctrl.Disposing || ctrl.IsDisposed || !ctrl.Created) return;

            ctrl.BeginInvoke(a);
        }

        /// <summary>
        /// Resolved from the container on every access rather than cached.
        /// </summary>
        private static ILogger Logger => AutofacBuilder.Get<ILogger>();
    }
}
