namespace Evvetia.Compress.ZipPasswordService;

/// <inheritdoc />
public class EgeConfigurationService : IZipPasswordService
{
    /// <inheritdoc />
    public string ZIP_PASSWORD => ZipPasswords.ZIP_Ege;
}
