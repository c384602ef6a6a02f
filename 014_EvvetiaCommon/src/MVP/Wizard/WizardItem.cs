/*
 * Declares an empty internal class that holds no members or behaviour.
 */
namespace Evvetia.Common.MVP.Wizard
{
    internal class WizardItem
    {
    }
}
