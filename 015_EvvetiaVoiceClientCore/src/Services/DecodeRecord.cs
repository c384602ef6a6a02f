/*
 * Turns recorded .audio files into .ogg copies on a drive. The public Decode gets the exam folder
 * for recordPath from the auditorium info, and FindFolders walks it depth-first, yielding every
 * folder that directly holds .audio files. The private Decode reads each such file through
 * WeakCryptedStream into <drive root>\exam\Decode\<part folder>.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evvetia.Voice.Client.Core.Core.Loggers;
using VoiceApi.Util;

namespace Evvetia.Voice.Client.Core.Services
{
    class DecodeRecord
    {
        /// <summary>
        /// The DriveInfo passed as source is where the .ogg files are written; recordPath is where
        /// the recordings are searched.
        /// </summary>
        public static void Decode(DriveInfo source, string recordPath)
        {
            var info = Events.GetAuditoriumInfo();
            var d = info.GetExamFolderName(recordPath);
            // ToList finishes the whole folder scan before any file is written.
            var farr = FindFolders(d).ToList();
            foreach (string str in farr)
            {
                Decode(str, source);
            }
        }

        /// <summary>
        /// Yields the folder itself before its subfolders; Directory.GetFiles throws if examPath
        /// does not exist.
        /// </summary>
        static IEnumerable<string> FindFolders(string examPath)
        {
            var farr = Directory.GetFiles(examPath, "*.audio");
            if (farr.Any())
            {
                yield return examPath;
            }

            var df = new DirectoryInfo(examPath);
            foreach (var dInfo in df.GetDirectories())
            {
                foreach (var s in FindFolders(dInfo.FullName))
                {
                    yield return s;
                }
            }
        }

        private static void Decode(string source, DriveInfo saveto)
        {
            // Each level of exam\Decode\<part folder> is created if missing. Every source folder
            // writes into the same target, so a name already written from one folder causes the
            // same name from a later folder to be skipped.
            var saveDir = Path.Combine(saveto.RootDirectory.FullName, "exam");
            if (!Directory.Exists(saveDir))
            {
                Directory.CreateDirectory(saveDir);
            }

            saveDir = Path.Combine(saveDir, "Decode");
            if (!Directory.Exists(saveDir))
            {
                Directory.CreateDirectory(saveDir);
            }
            var info = Events.GetAuditoriumInfo();
            var partName = info.GetPartExamFolderName();
            saveDir = Path.Combine(saveDir, partName);

            if (!Directory.Exists(saveDir))
            {
                Directory.CreateDirectory(saveDir);
            }

            var count = 0;
            foreach (string filePath in Directory.GetFiles(source, "*.audio"))
            {
                using (var originalStream = File.OpenRead(filePath))
                using (var inputFileStream = new WeakCryptedStream(originalStream))
                {
                    // Потихоньку перекладываем данные из зашифрованного потока в сохраняющий файл.
                    string encodedFilePath = Path.Combine(saveDir, Path.GetFileNameWithoutExtension(filePath) + ".ogg");
                    // An existing .ogg is kept as is and, because continue skips the increment
                    // below, is not counted; the total counts only files written in this run.
                    if(File.Exists(encodedFilePath))
                        continue;
                    
                    using (var outputFileStream = File.Open(encodedFilePath, FileMode.Create))
                    {
                        // Copies in 1 KB chunks until Read returns 0.
                        var buffer = new Byte[1024];
                        int bytesReady = inputFileStream.Read(buffer, 0, buffer.Length);

                        while (bytesReady > 0)
                        {
                            outputFileStream.Write(
                                buffer,
                                0,
                                bytesReady);

                            bytesReady = inputFileStream.Read(buffer, 0, buffer.Length);
                        }
                    }

                    Console.WriteLine(encodedFilePath);
                }

                ++count;
            }

            Console.WriteLine("Total files decoded: {0}", count);
        }
    }
}
