namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ.Logic
{
    /// <summary>
    /// Steps of a EVVETIA task from start to stop or abort.
    /// </summary>
    public enum EvvetiaStep
    {
        Start,
        TitlePreparator,
        Preparator,
        ChooseVariantPreparator,
        TitleQuestion,
        Question,
        Stop,
        Abort
    }
}
