/*
 * Dialog that receives required and actual system figures as text and then shows them; disk space
 * is optional.
 */
namespace Evvetia.Common.Dialog
{
    public interface ITechComputerInfo
    {
        void SetMinValue(string os, string processor, string memory, string screen, string hdFreeSpace = null);
        void SetValue(string os, string processor, string memory, string screen,string hdFreeSpace = null);
        void Dialog();
    }
}
