namespace Evvetia.Compress.ZipPasswordService;

/// <inheritdoc />
public class OgeConfigurationService : IZipPasswordService
{
    /// <inheritdoc />
    public string ZIP_PASSWORD => ZipPasswords.ZIP_Oge;
}
