using System;
using System.Collections.Generic;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Entities.Packages;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    /// <summary>
    /// Package file choice read from a folder.
    /// </summary>
    public interface IPackageFileSelector : IView
    {
        /// <summary>
        /// Данные из дирректории.
        /// Ключ - Имя файла, Item1 - тело файла, Item2 - Метаданные файла
        /// </summary>
        KeyValuePair<string, Tuple<byte[], PackageMetadata>>[] Files { get; }

        void Clear();
    }
}
