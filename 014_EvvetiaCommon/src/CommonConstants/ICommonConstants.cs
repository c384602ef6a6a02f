/*
 * Folder names for full packages, exported answers and each kind of reserve pack, supplied by
 * per-variant implementations.
 */
namespace Evvetia.Common.CommonConstants
{
   public interface ICommonConstants
    {
        string FullPackagesFolderName { get; }
        string ExportAnswersFolderName { get; }
        string ReservePackPrintFolderName { get; }
        string ReservePackListeningFolderName { get; }
        string ReservePackKegeFolderName { get; }
        string ReservePackVoiceFolderName { get; }
    }
}
