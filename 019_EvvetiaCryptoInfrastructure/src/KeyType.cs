/*
 * Key kinds with explicit numeric codes and Russian display names in Description attributes.
 */
namespace Evvetia.Crypto.Infrastructure
{
    using System.ComponentModel;

    public enum KeyType
    {
        [Description("ЕГЭ")]
        Ege = 5,

        [Description("ОГЭ")]
        OGE_20 = 6,

        [Description("Ответы ОГЭ")]
        OgeResponses = 7
    }
}
