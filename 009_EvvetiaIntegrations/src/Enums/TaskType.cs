namespace Evvetia.Integrations.Enums
{
    /// <summary>
    /// Simple is 0, so it is the default value.
    /// </summary>
    public enum TaskType
    {
        Simple = 0,
        Multiple = 1,
        SelectOne = 2,

        Multy = Multiple,
    }
}
