namespace Evvetia.Compress.Outputs;

/// <summary>
/// Куда пишется архив
/// </summary>
public interface IOutput
{
}

/// <summary>
/// Архив в памяти: Result заполняется после ZipCompress
/// </summary>
public class ByteOutput : IOutput
{
    public byte[] Result { get; set; }
}

public class FileOutput : IOutput
{
    public FileOutput(string fileName) => FileName = fileName;

    public string FileName { get; }
}
