namespace Scheduler.Core.Enums
{
    /// <summary>
    /// Тип предмета пакета; значения читаются из пакетов как числа
    /// </summary>
    public enum SubjectType
    {
    }
}
