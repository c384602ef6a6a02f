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
        Find,

        // Names the station's checks (015) use: aliases of the results above, and NotChecked for a
        // check that has not run, Attention for a result that needs the user's attention.
        Good = Ok,
        Success = Ok,
        Valid = Ok,
        Normal = Ok,
        Error = Bad,
        Fail = Bad,
        BadFile = Bad,
        Information = Info,
        NotChecked = 5,
        Attention = 6
    }
}
