/*
 * Read-only strings for the computer requirements: OS, processor, memory, screen and free disk
 * space.
 */
namespace Evvetia.Voice.Client.Core.Core.Common
{
    public interface IComputerRequirements
    {
        string OS { get; }

        string Processor { get; }

        string Memory { get; }

        string Screen { get; }

        string HdFreeSpace { get; }
    }
}
