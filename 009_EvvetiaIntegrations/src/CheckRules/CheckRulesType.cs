/*
 * Each value is a distinct bit, so values combine: BadRegion | Fatal gives 0x0A.
 */
namespace Evvetia.Integrations.CheckRules
{
    using System;

    [Flags]
    public enum CheckRulesType
    {
        Ok = 0x01,
        BadRegion = 0x02,
        BadExamDate = 0x04,

        Fatal = 0x08,
        Warning = 0x10,
    }
}
