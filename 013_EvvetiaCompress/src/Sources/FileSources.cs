using Evvetia.Files.Core;

namespace Evvetia.Compress.Sources;

/// <summary>
/// Все файлы папки с вложенными, под путями относительно нее
/// </summary>
public class DirectorySourceInput : IInputSource
{
    public DirectorySourceInput(string directory) => Directory = directory;

    public string Directory { get; }
}

/// <summary>
/// Отдельные файлы, в корень архива
/// </summary>
public class FilesSourceInput : IInputSource
{
    public FilesSourceInput(string[] files) => Files = files;

    public string[] Files { get; }
}

public class MultiSourceInput : IInputSource
{
    public MultiSourceInput(IInputSource[] sources) => Sources = sources;

    public IInputSource[] Sources { get; }
}

/// <summary>
/// Архив для распаковки
/// </summary>
public class ZipFileSource
{
    public ZipFileSource(string fileName) => FileName = fileName;

    public string FileName { get; }
}
