/*
 * Coordinates cleanup across registered repositories. Calculate runs each repository's Load on a
 * background task and merges the results into one DeleteInfo. Delete(summary, token) then removes
 * those items one at a time, logging each result and raising OnDeleteProcessChanged. The
 * parameterless Delete hands this manager to ClearAppDataForm and blocks until the dialog closes.
 * The static pair reads and saves the CheckForObsolete application setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evvetia.Common.Infrastructure;
using Evvetia.FileManager.UI;

namespace Evvetia.FileManager
{
    public class DeleteFileManager
    {
        /// <summary>
        /// This is a plain delegate field, not an event. It is invoked on the deletion task's
        /// thread, so UI handlers must marshal to the UI thread themselves.
        /// </summary>
        public EventHandler<DeleteEventArgs> OnDeleteProcessChanged;

        public string InfoMessage { get; set; }

        private const string DeleteSettings = "DeleteFileSettings.xml";

        private readonly ILogger _logger;
        private readonly List<IDeletableRepository> _deletableRepositories;

        public DeleteFileManager(ILogger logger)
        {
            _logger = logger;

            _deletableRepositories = new List<IDeletableRepository>();
        }

        public void AddRepository(IDeletableRepository repository)
        {
            _deletableRepositories.Add(repository);
        }

        public void RemoveRepository<T>() where T : IDeletableRepository
        {
            // Removes every registered instance whose exact type is T. Instances of subclasses of
            // T stay registered.
            _deletableRepositories.RemoveAll(r => r.GetType() == typeof(T));
        }

        public void Delete()
        {
            using (var f = new ClearAppDataForm(this))
            {
                f.ShowDialog();
            }
        }

        /// <summary>
        /// Items follow registration order. A repository whose Load throws is logged and skipped,
        /// so the summary still holds the other repositories' items. The "End" log line is written
        /// even if logging the start fails.
        /// </summary>
        internal Task<DeleteInfo> Calculate()
        {
            return Task.Factory.StartNew(() =>
            {
                var deleteSummary = new DeleteInfo();
                try
                {
                    _logger.Info("Begin calculating old data");
                    foreach (var repository in _deletableRepositories)
                    {
                        try
                        {
                            deleteSummary.AddRange(repository.Load());
                        }
                        catch (Exception e)
                        {
                            _logger.Error("ошибка при подсчете устаревших данных для " + repository.GetType().Name, e);
                        }
                    }
                }
                finally
                {
                    _logger.Info("End calculating old data");
                }

                return deleteSummary;
            });
        }

        /// <summary>
        /// The token is checked before each item, so an item already being deleted finishes first.
        /// Cancellation ends the task in the Canceled state, and items after that point remain.
        /// </summary>
        internal Task Delete(DeleteInfo summary, CancellationToken cancellationToken)
        {
            return Task.Factory.StartNew(() =>
            {
                var progress = 1;
                foreach (var deleteItem in summary)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // A failing item is logged and reported with HasError true, and the loop goes
                    // on to the next item.
                    try
                    {
                        deleteItem.Delete();

                        _logger.Info("Deleted object type - {0}, name - {1}, size - {2}.", deleteItem.ObjectType, deleteItem.Name, deleteItem.Size);
                        if (OnDeleteProcessChanged != null)
                        {
                            var delEvArgs = new DeleteEventArgs()
                            {
                                HasError = false,
                                Message = "ОК",
                                ObjectType = deleteItem.ObjectType,
                                ObjectName = deleteItem.Name,
                                Total = summary.Count,
                                Progress = progress
                            };
                            OnDeleteProcessChanged(this, delEvArgs);
                        }
                    }
                    catch (Exception e)
                    {
                        // Example: with three items where the second fails, handlers get Progress
                        // 1, 2 and 3 with Total 3, and only the second has HasError set.
                        var error = string.Format("Failed to delete object type - {0}, name - {1}, size - {2}.", deleteItem.ObjectType, deleteItem.Name,
                            deleteItem.Size);

                        _logger.Error(new Exception(error, e), false);

                        if (OnDeleteProcessChanged != null)
                            OnDeleteProcessChanged(this,
                                new DeleteEventArgs()
                                {
                                    HasError = true,
                                    Message = e.Message,
                                    ObjectType = deleteItem.ObjectType,
                                    ObjectName = deleteItem.Name,
                                    Total = summary.Count,
                                    Progress = progress
                                });
                    }
                    finally
                    {
                        // The increment sits in finally so failed items also advance the count.
                        progress++;
                    }
                }
            }, cancellationToken);
        }

        /// <summary>
        /// Reads the same relative settings file as the repositories. It returns null if the file
        /// is missing or cannot be deserialized.
        /// </summary>
        protected virtual DeleteFileSettings LoadDeleteSettings<T>() where T:DeleteFileSettings, new()
        {
            if (System.IO.File.Exists(DeleteSettings))
            {
                try
                {
                    return Evvetia.Serializer.Serializer.XSerializer.Deserialize<T>(DeleteSettings);
                }
                catch
                {
                    // do nothing
                }
            }

            return null;
        }

        public static bool CheckForObsolete()
        {
            return Properties.Settings.Default.CheckForObsolete;
        }

        /// <summary>
        /// Save persists the changed value, so the next run's CheckForObsolete sees it.
        /// </summary>
        public static void ChangeCheckObsoleteState(bool checkForObsolete)
        {
            Properties.Settings.Default.CheckForObsolete = checkForObsolete;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// True only when no repository is registered. It says nothing about whether there is
        /// anything to delete.
        /// </summary>
        public bool IsEmpty => !_deletableRepositories.Any();
    }
}
