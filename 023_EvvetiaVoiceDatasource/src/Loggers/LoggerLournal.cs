using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;

namespace Evvetia.Voice.Datasource.Loggers
{
    /// <summary>
    /// Запись журнала станции: действие, код и примечание; Date - время записи. The store marks it
    /// with the exam and participant that were current when it was saved.
    /// </summary>
    public class LoggerLournal : DatasourceEnity, ILoggerLournal
    {
        public LoggerLournal()
        {
        }

        public LoggerLournal(ActionEnum action, string notes)
        {
            Action = action;
            Notes = notes;
        }

        public ActionEnum Action { get; set; }

        public int? Code { get; set; }

        public string Notes { get; set; }

        public int ExamGlobalId { get; set; }

        public string Auditorium { get; set; }

        public string EvvetiaNumber { get; set; }

        public string RegistrationNumber { get; set; }

        public override string ToString() => $"{Date:dd.MM.yyyy HH:mm:ss} {Action} {Code} {Notes}";
    }

    public static class LoggerLournalExtensions
    {
        public static LoggerLournal Set(this ActionEnum action, object value = null)
        {
            return new LoggerLournal(action, value?.ToString());
        }

        public static LoggerLournal Set(this ActionEnum action, int code, string notes = null)
        {
            return new LoggerLournal(action, notes) { Code = code };
        }
    }
}
