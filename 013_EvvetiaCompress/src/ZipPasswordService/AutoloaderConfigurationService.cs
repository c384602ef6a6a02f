namespace Evvetia.Compress.ZipPasswordService;

/// <inheritdoc />
public class AutoloaderConfigurationService : IZipPasswordService
{
    /// <inheritdoc />
    public string ZIP_PASSWORD => ZipPasswords.ZIP_Autoloader;
}
