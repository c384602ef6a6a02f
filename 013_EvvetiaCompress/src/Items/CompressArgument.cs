/*
 * Holds the settings passed to ZipCompress and ZipDeCompress, and the files that ZipDeCompress
 * returns.
 */
using Evvetia.Compress.Outputs;
using Evvetia.Compress.Sources;
using Evvetia.Files.Core;

namespace Evvetia.Compress.Items;

public enum CompressionType
{
    Normal,
    /// <summary>
    /// Max maps to DotNetZip's BestCompression; Normal, the default value, maps to its default
    /// level.
    /// </summary>
    Max
}

public class CompressArgument
{
    public CompressionType CompressionLevel { get; set; }

    public IInputSource InputSource { get; set; }

    public IOutput Output { get; set; }

    /// <summary>
    /// Пустой пароль - архив без шифрования
    /// </summary>
    public string Password { get; set; }
}

public class DecompressArgument
{
    public ZipFileSource Source { get; set; }

    /// <summary>
    /// Used for every entry extracted.
    /// </summary>
    public string Password { get; set; }
}

/// <summary>
/// Распакованный файл архива
/// </summary>
public class DecompressedFile
{
    public string Name { get; set; }

    public byte[] File { get; set; }
}
