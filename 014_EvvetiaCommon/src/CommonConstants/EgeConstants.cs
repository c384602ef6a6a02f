/*
 * Supplies the folder names used for this exam kind, each returned as a fixed string through the
 * ICommonConstants contract, so callers pick names by choosing the implementation.
 */
namespace Evvetia.Common.CommonConstants
{
    public class EgeConstants : ICommonConstants
    {
        public string FullPackagesFolderName => "InternetPackages";
        public string ExportAnswersFolderName => "PPE_Results_EGE";
        public string ReservePackPrintFolderName => "EM_PACKS";
        public string ReservePackListeningFolderName => "AUDIO_PACKS";
        public string ReservePackKegeFolderName => "KEGE_PACKS";
        public string ReservePackVoiceFolderName => "VOICE_PACKS";
    }
}
