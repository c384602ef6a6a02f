namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    /// <summary>
    /// Exposes the TechTraining value of a behaviour.
    /// </summary>
    interface IBehavior
    {
        int TechTraining { get; }
    }
}
