/*
 * Region codes with fixed values: Moscow is 77 and Mplace is 50.
 */
namespace Evvetia.Voice.Client.Core.Wizard.View.Moscow
{
    public enum RegionsCode
    {
        Moscow = 77
        ,Mplace = 50
    }
}
