/*
 * Contract for an attached file: number, file, display name and MD5 text.
 */
namespace Evvetia.Integrations
{
    public interface IMetadataAttachment
    {
        int Number { get; set; }
        string File { get; set; }
        string FileName { get; set; }
        string Md5 { get; set; }
    }
}
