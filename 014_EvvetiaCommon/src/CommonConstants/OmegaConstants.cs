/*
 * Fixed folder names for the Omega variant. Only FullPackagesFolderName is virtual, so a subclass
 * can change it while the export and reserve-pack folder names stay fixed.
 */
namespace Evvetia.Common.CommonConstants
{
    public class OmegaConstants : ICommonConstants
    {
        public virtual string FullPackagesFolderName { get => "InternetPackages"; }
        public string ExportAnswersFolderName { get => "PPE_Results_VOGE"; }
        public string ReservePackPrintFolderName { get => "EM_PACKS_VOGE"; }
        public string ReservePackListeningFolderName { get => "AUDIO_PACKS_VOGE"; }
        public string ReservePackKegeFolderName { get => "KEGE_PACKS_VOGE"; }
        public string ReservePackVoiceFolderName { get => "VOICE_PACKS_VOGE"; }
    }
}
