/*
 * Main window contract exposing only a readable and settable icon.
 */
namespace Evvetia.Common.MVP.Wizard
{
    using System.Drawing;

    public interface IMainForm
    {
        Icon Icon { get; set; }

    }
}
