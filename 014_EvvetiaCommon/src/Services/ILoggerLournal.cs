namespace Evvetia.Common.Services
{
    /// <summary>
    /// Запись журнала станции, сохраняемая IDatasourceService.SaveJournal
    /// </summary>
    public interface ILoggerLournal
    {
    }
}
