namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    /// <summary>
    /// The behaviour of the station's build (plug-in): its station kind and header colour, and the
    /// TechTraining value.
    /// </summary>
    public interface IBehavior
    {
        int TechTraining { get; }

        Plugins.Station GetStation();

        System.Drawing.Color PageHeader { get; }
    }
}
