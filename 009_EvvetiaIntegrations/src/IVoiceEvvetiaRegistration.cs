namespace Evvetia.Integrations
{
    /// <summary>
    /// Links a registration number to a EVVETIA number and a variant.
    /// </summary>
    public interface IVoiceEvvetiaRegistration
    {
        int Id { get; set; }
        string RegistrationNumber { get; set; }
        string EvvetiaNumber { get; set; }
        int Variant { get; set; }
    }
}
