
/*
 * Holds one TimeStep value in a settable property.
 */
namespace Evvetia.Voice.Client.Core.Wizard.Configuration
{
    public sealed class ApplicationStep
    {
        public TimeStep Step { get; set; }
    }
}
