namespace Evvetia.ValidationMessage.Enums
{
    /// <summary>
    /// The default (zero) value is Ok, so an unassigned result reads as success.
    /// </summary>
    public enum CheckRuleResult
    {
        Ok,
        Bad,
        Info,
        Warning,
        Find
    }
}
