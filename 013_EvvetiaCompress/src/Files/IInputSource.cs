namespace Evvetia.Files.Core;

/// <summary>
/// Источник файлов для архивации
/// </summary>
public interface IInputSource
{
}
