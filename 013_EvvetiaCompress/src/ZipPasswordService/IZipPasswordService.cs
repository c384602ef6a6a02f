namespace Evvetia.Compress.ZipPasswordService;

/// <summary>
/// Пароль архивов своей версии станции
/// </summary>
public interface IZipPasswordService
{
    string ZIP_PASSWORD { get; }
}
