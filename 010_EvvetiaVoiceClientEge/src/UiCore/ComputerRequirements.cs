/*
 * Supplies the computer requirement texts for the OS, processor, memory, screen and free disk
 * space by reading each one from the assembly's string resources, looked up under
 * Resources.Culture.
 */
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Ege.Properties;

namespace Evvetia.Voice.Client.Ege.UiCore
{
    internal class ComputerRequirements : IComputerRequirements
    {
        public string OS
        {
            get { return Resources.CR_Os; }
        }

        public string Processor
        {
            get { return Resources.CR_Processor; }
        }

        public string Memory
        {
            get { return Resources.CR_Memory; }
        }

        public string Screen
        {
            get { return Resources.CR_Screen; }
        }

        public string HdFreeSpace
        {
            get { return Resources.CR_HdFreeSpace; }
        }
    }
}
