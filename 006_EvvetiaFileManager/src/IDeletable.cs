using System.Collections.Generic;

namespace Evvetia.FileManager
{
    /// <summary>
    /// Устаревший объект, который можно удалить
    /// </summary>
    public interface IDeletable
    {
        string ObjectType { get; }

        string Name { get; }

        string FullName { get; }

        long Size { get; }

        void Delete();
    }

    /// <summary>
    /// Источник устаревших объектов одного вида
    /// </summary>
    public interface IDeletableRepository
    {
        IEnumerable<IDeletable> Load();
    }
}
