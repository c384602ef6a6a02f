/*
 * Typed store for DatasourceEnity records: read all or by predicate, save single items or
 * collections, remove by predicate or delete an item. It also backs up, restores, saves a journal
 * and flushes, and it is disposable.
 */
namespace Evvetia.Common.Services
{
    using System;
    using System.Collections.Generic;

    public interface IDatasourceService : IDisposable
    {
        IList<T> GetAll<T>() where T : DatasourceEnity;
        IList<T> GetAll<T>(Predicate<T> match) where T : DatasourceEnity;

        void Remove<T>(Predicate<T> match) where T : DatasourceEnity;

        void Save<T>(T item) where T : DatasourceEnity;

        void SaveCollection<T>(IEnumerable<T> item) where T : DatasourceEnity;

        T Get<T>(Predicate<T> match) where T : DatasourceEnity;

        T Get<T>() where T : DatasourceEnity;

        /// <summary>
        /// Backup and RestoreBackup report completion through a string callback instead of a return
        /// value.
        /// </summary>
        void Backup(string path, Action<string> onComplete);

        void SaveJournal(ILoggerLournal journal);

        void Flush();

        void RestoreBackup(string fileName, Action<string> onComplete);

        void Delete<T>(T temp) where T : DatasourceEnity;

        void SaveSingle<T>(T passportData) where T : DatasourceEnity;
    }

    /// <summary>
    /// Ordering choice: stack or queue.
    /// </summary>
    public enum SingelThreadType
    {
        Stack,
        Queue
    }
}
