using System;
using Evvetia.Common.Services;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Datasource
{
    /// <summary>
    /// Хранилище станции записи ответов
    /// </summary>
    public interface IVoiceDatasourceService : IDatasourceService
    {
        bool IsValidDatabase();

        /// <summary>
        /// Удаляет файл хранилища; хранилище становится пустым
        /// </summary>
        void RemoveDbFile();

        /// <summary>
        /// Экзамен, которым помечаются следующие записи журнала
        /// </summary>
        void SaveJournalActiveExam(ExamInfo examInfo);

        /// <summary>
        /// Участник, которым помечаются следующие записи журнала; null - участника нет
        /// </summary>
        void SaveJournalActiveEvvetiaNumber(string evvetiaNumber, string registrationNumber);
    }

    /// <summary>
    /// Файл хранилища поврежден
    /// </summary>
    public class FailDatabaseException : Exception
    {
        public FailDatabaseException(string fileName, Exception innerException)
            : base($"Файл базы данных поврежден: {fileName}", innerException)
        {
        }
    }

    /// <summary>
    /// Папки данных станции
    /// </summary>
    public interface IEnvironmentSpecialFolder
    {
        /// <summary>
        /// Папка записей экзаменов, хранилища и настроек записи
        /// </summary>
        string RecordPath { get; }

        /// <summary>
        /// Папка тестовых записей
        /// </summary>
        string TestVoicePath { get; }

        string FontPath { get; }
    }
}
