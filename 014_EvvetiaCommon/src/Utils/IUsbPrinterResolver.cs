/*
 * Tells whether a named printer is a plug-and-play device.
 */
namespace Evvetia.Common.Utils
{
    public interface IUsbPrinterResolver
    {
        bool IsPnpDevice(string printerName);
    }
}
