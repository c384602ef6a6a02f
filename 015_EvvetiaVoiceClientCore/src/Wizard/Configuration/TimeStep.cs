/*
 * Two states: None (0) and Verifide (1), named exactly as spelled.
 */
namespace Evvetia.Voice.Client.Core.Wizard.Configuration
{
    public enum TimeStep
    {
        None,
        Verifide
    }
}
