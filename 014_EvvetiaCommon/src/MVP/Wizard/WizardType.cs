/*
 * Wizard kinds with the values 1, 2 and 4, each a distinct bit.
 */
namespace Evvetia.Common.MVP.Wizard
{
    public enum WizardType
    {
        TechSpec = 1,
        Organizator = 2,
        PartOfview = 4
    }
}
