/*
 * Picks the validation key that an EvvetiaHeader or FullPackageMetadata carries, and gives each
 * key a Description text. Because the alias names share numeric values, FullPrint and
 * ValidationPrintKey (both 1) compare equal, and a switch cannot list both as cases. An unset key
 * reads as 0, which is ValidationBlankRKey.
 */
using System.ComponentModel;

namespace Evvetia.Entities.Entity
{
    public enum EvvetiaValidationConst
    {
        [Description("VALIDATION_BLANK_R_KEY_PLACEHOLDER")]
        ValidationBlankRKey = 0,

        [Description("VALIDATION_PRINT_KEY_PLACEHOLDER")]
        ValidationPrintKey = 1,

        [Description("VALIDATION_VOICE_KEY_PLACEHOLDER")]
        ValidationVoiceKey = 2,

        [Description("VALIDATION_LISTENING_KEY_PLACEHOLDER")]
        ValidationListeningKey = 3,

        [Description("VALIDATION_KEGE_KEY_PLACEHOLDER")]
        ValidationKEGEKey = 4,

        /// <summary>
        /// Names the creator (018) uses, aliases of the keys above with the same texts.
        /// </summary>
        [Description("VALIDATION_BLANK_R_KEY_PLACEHOLDER")]
        OldVersion = ValidationBlankRKey,

        [Description("VALIDATION_PRINT_KEY_PLACEHOLDER")]
        FullPrint = ValidationPrintKey,

        [Description("VALIDATION_VOICE_KEY_PLACEHOLDER")]
        Voice = ValidationVoiceKey,

        [Description("VALIDATION_LISTENING_KEY_PLACEHOLDER")]
        FullListening = ValidationListeningKey,

        [Description("VALIDATION_KEGE_KEY_PLACEHOLDER")]
        Kege = ValidationKEGEKey
    }
}
