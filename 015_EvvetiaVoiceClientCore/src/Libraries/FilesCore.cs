/*
 * Saves byte data, or a copy of a file, to a path and returns that path with the MD5 of the data.
 * Every failure surfaces as SaveFileException. The copy overloads read the source and then call
 * the byte overload. CheckDirectory returns a folder path and creates the folder only when asked.
 */
using System;
using System.IO;
using Evvetia.Extension;

namespace Files.Core
{
    /// <summary>
    /// Записанный файл и MD5 его содержимого
    /// </summary>
    public class SaveFileResult
    {
        public string FileName { get; set; }
        public string Md5Hash { get; set; }
    }

    public class SaveFileException : Exception
    {
        public SaveFileException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Writes files: data, or a copy of a file, into a folder that is created when missing. With
    /// verify the written file is read back and its MD5 compared with the source's.
    /// </summary>
    public static class FileManager
    {
        public static SaveFileResult SaveFile(string path, byte[] data) => SaveFile(path, data, true, false, false);

        public static SaveFileResult SaveFile(string path, byte[] data, bool overwrite, bool hidden, bool verify)
        {
            try
            {
                // The full path is taken first because a bare file name has an empty directory
                // name, which CreateDirectory rejects; an existing folder is left as it is.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                // With overwrite off, an existing file is refused before anything is written, and
                // the IOException is wrapped below.
                if (!overwrite && File.Exists(path))
                    throw new IOException($"Файл уже существует: {path}");
                File.WriteAllBytes(path, data);
                if (hidden)
                    File.SetAttributes(path, File.GetAttributes(path) | FileAttributes.Hidden);
                // The returned hash comes from the data in memory; only with verify is the file
                // read back and compared with it.
                var md5 = data.GetMd5Hash();
                if (verify && File.ReadAllBytes(path).GetMd5Hash() != md5)
                    throw new IOException($"Файл записан с ошибкой: {path}");
                return new SaveFileResult { FileName = path, Md5Hash = md5 };
            }
            catch (Exception e) when (!(e is SaveFileException))
            {
                // Only exceptions that are not already SaveFileException are wrapped, so none is
                // wrapped twice; the message names the file without its folder.
                throw new SaveFileException($"Не удалось сохранить файл {Path.GetFileName(path)}: {e.Message}", e);
            }
        }

        public static SaveFileResult SaveFile(string destination, string sourceFile, bool overwrite) =>
            SaveFile(destination, sourceFile, overwrite, false, false);

        public static SaveFileResult SaveFile(string destination, string sourceFile, bool overwrite, bool hidden, bool verify)
        {
            byte[] data;
            try
            {
                data = File.ReadAllBytes(sourceFile);
            }
            catch (Exception e)
            {
                // A read failure becomes SaveFileException here, before the write overload runs,
                // so callers handle a single exception type.
                throw new SaveFileException($"Не удалось прочитать файл {Path.GetFileName(sourceFile)}: {e.Message}", e);
            }
            return SaveFile(destination, data, overwrite, hidden, verify);
        }
    }
}

namespace Files.Core.Dir
{
    public static class CheckDirectory
    {
        /// <summary>
        /// The folder; with create it is made when missing
        /// </summary>
        public static string CheckExistDirectory(string path, bool create)
        {
            if (create && !Directory.Exists(path))
                Directory.CreateDirectory(path);
            return path;
        }
    }
}
