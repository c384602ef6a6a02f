/*
 * Supplies the same set of folder names as the other ICommonConstants implementation, with an
 * "_OGE" suffix on most of them so both exam kinds can sit side by side.
 */
namespace Evvetia.Common.CommonConstants
{
    public class OgeConstants : ICommonConstants
    {
        /// <summary>
        /// Virtual here, so a subclass can redirect the packages folder; the value itself matches
        /// the other implementation.
        /// </summary>
        public virtual string FullPackagesFolderName => "InternetPackages";
        public string ExportAnswersFolderName => "PPE_Results_OGE";
        public string ReservePackPrintFolderName => "EM_PACKS_OGE";
        public string ReservePackListeningFolderName => "AUDIO_PACKS_OGE";
        public string ReservePackKegeFolderName => "KEGE_PACKS_OGE";
        public string ReservePackVoiceFolderName => "VOICE_PACKS_OGE";
    }
}
