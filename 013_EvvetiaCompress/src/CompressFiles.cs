/*
 * Builds password-protected zip archives with DotNetZip and reads them back into memory.
 * ZipCompress sets the level and encryption, adds entries from the input source (recursing through
 * nested sources), and writes to a byte array or a file. Any failure is reported through OnError
 * and turned into false. ZipDeCompress reads every file entry into a byte array and lets its
 * errors propagate, except that the library's bad-password error becomes this library's own
 * BadPasswordException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Evvetia.Compress.Exceptions;
using Evvetia.Compress.Items;
using Evvetia.Compress.Outputs;
using Evvetia.Compress.Sources;
using Evvetia.Files.Core;
using Ionic.Zip;

namespace Evvetia.Compress;

/// <summary>
/// Архивы zip с паролем (DotNetZip)
/// </summary>
public static class CompressFiles
{
    /// <summary>
    /// Ошибка архивации; ZipCompress при этом возвращает false
    /// </summary>
    public static event Action<Exception> OnError;

    public static bool ZipCompress(CompressArgument argument)
    {
        try
        {
            using (var zip = new ZipFile(Encoding.UTF8))
            {
                // Max gives BestCompression; Normal and any other value give the default level.
                zip.CompressionLevel = argument.CompressionLevel == CompressionType.Max
                    ? Ionic.Zlib.CompressionLevel.BestCompression
                    : Ionic.Zlib.CompressionLevel.Default;
                if (!string.IsNullOrEmpty(argument.Password))
                {
                    zip.Password = argument.Password;
                    zip.Encryption = EncryptionAlgorithm.WinZipAes256;
                }

                // The password is set before AddSource because DotNetZip applies it to the entries
                // added after it is set.
                AddSource(zip, argument.InputSource);

                switch (argument.Output)
                {
                    case ByteOutput byteOutput:
                        using (var memory = new MemoryStream())
                        {
                            zip.Save(memory);
                            // Result is set only on success; after a failure it keeps its earlier
                            // value.
                            byteOutput.Result = memory.ToArray();
                        }
                        break;
                    case FileOutput fileOutput:
                        zip.Save(fileOutput.FileName);
                        break;
                    default:
                        // Thrown inside the try, so a missing output also ends in OnError and
                        // false.
                        throw new ArgumentException("Не задан вывод архива");
                }
            }
            return true;
        }
        catch (Exception e)
        {
            OnError?.Invoke(e);
            return false;
        }
    }

    public static IEnumerable<DecompressedFile> ZipDeCompress(DecompressArgument argument)
    {
        var result = new List<DecompressedFile>();
        using (var zip = ZipFile.Read(argument.Source.FileName))
        {
            // Directory entries are skipped, and each file is extracted whole into memory.
            foreach (var entry in zip.Entries.Where(x => !x.IsDirectory))
            {
                using (var memory = new MemoryStream())
                {
                    try
                    {
                        entry.ExtractWithPassword(memory, argument.Password);
                    }
                    catch (Ionic.Zip.BadPasswordException e)
                    {
                        throw new Exceptions.BadPasswordException(e.Message, e);
                    }
                    result.Add(new DecompressedFile { Name = entry.FileName, File = memory.ToArray() });
                }
            }
        }
        return result;
    }

    private static void AddSource(ZipFile zip, IInputSource source)
    {
        switch (source)
        {
            case DirectorySourceInput directory:
                zip.AddDirectory(directory.Directory);
                break;
            case FilesSourceInput files:
                // An empty directory path puts every file at the archive root, so two files with
                // the same name clash.
                foreach (var file in files.Files)
                    zip.AddFile(file, string.Empty);
                break;
            case MultiSourceInput multi:
                foreach (var item in multi.Sources)
                    AddSource(zip, item);
                break;
            case DictionarySourceFileInput dictionary:
                // Either collection may be null. KeyValue values are written as text and Input
                // values as lines joined with the system newline, both in UTF-8.
                if (dictionary.KeyValue != null)
                    foreach (var item in dictionary.KeyValue)
                        zip.AddEntry(item.Key, item.Value, Encoding.UTF8);
                if (dictionary.Input != null)
                    foreach (var item in dictionary.Input)
                        zip.AddEntry(item.Key, string.Join(Environment.NewLine, item.Value), Encoding.UTF8);
                break;
            default:
                throw new ArgumentException("Неизвестный источник файлов");
        }
    }
}
