namespace Scheduler.Core.Enums
{
    /// <summary>
    /// Вид экзамена
    /// </summary>
    public enum ExamType
    {
        Ege,
        Oge
    }
}
