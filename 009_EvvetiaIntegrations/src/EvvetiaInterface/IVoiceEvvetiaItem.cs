namespace Evvetia.Integrations.EvvetiaInterface
{
    /// <summary>
    /// One EVVETIA with its registrations, metadata, PDF and audio.
    /// </summary>
    public interface IVoiceEvvetiaItem
    {
        IVoiceEvvetiaRegistration[] RegistrationNumbers { get; set; }
        int VariantCode { get; set; }
        /// <summary>
        /// Raw XML read by PrepareKegeVariant. It must be non-null.
        /// </summary>
        byte[] Metadata { get; set; }

        /// <summary>
        /// Данные PDF
        /// </summary>
        byte[] PdfEvvetia { get; set; }

        /// <summary>
        /// Озвучка задания
        /// </summary>
        IVoiceEvvetiaWav[] VoiceEvvetiaWav { get; set; }
    }
}
