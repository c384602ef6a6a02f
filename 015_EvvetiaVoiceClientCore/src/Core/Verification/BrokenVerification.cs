using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Evvetia.Voice.Client.Core.Core.Verification
{
    /// <summary>
    /// Класс представляет проверку повреждений файлов
    /// </summary>
    public sealed class BrokenVerification : IBrokenVerification
    {
        /// <summary>
        /// Поддиректория для поврежденных файлов
        /// </summary>
        const string Broken = "broken";

        /// <summary>
        /// Путь к директории поврежденных файлов
        /// </summary>
        private readonly string _drive;

        /// <summary>
        /// For example, drive "E:\" and folder "A1" give "E:\broken\A1".
        /// </summary>
        public BrokenVerification(string drive, string folder)
        {
            _drive = Path.Combine(drive, Broken, folder);
        }

        /// <inheritdoc />
        public bool IsExsistFile(string fileName)
        {
            return File.Exists(Path.Combine(_drive, fileName));
        }

        /// <inheritdoc />
        public bool ChechkFiles(IEnumerable<string> files)
        {
            // True only when every listed name exists in the broken folder. An empty list gives
            // true.
            var trueCount = 0;

            foreach (var file in files)
            {
                if (IsExsistFile(file))
                    trueCount++;
            }

            return trueCount == files.Count();
        }
       
    }
}
