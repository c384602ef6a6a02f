/*
 * Supplies the fixed ZIP passwords that each password service returns through ZIP_PASSWORD.
 */
namespace Evvetia.Compress.ZipPasswordService;

internal static class ZipPasswords
{
    /// <summary>
    /// Each getter returns the same constant string on every call.
    /// </summary>
    public static string ZIP_Ege => "<EGE_ZIP_PASSWORD>";
    public static string ZIP_Oge => "<OGE_ZIP_PASSWORD>";
    public static string ZIP_Autoloader => "<AUTOLOADER_ZIP_PASSWORD>";
}
