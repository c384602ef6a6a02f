/*
 * One audio file: an optional numeric id, a name and the raw bytes.
 */
namespace Evvetia.Integrations.EvvetiaInterface
{
    public interface IVoiceEvvetiaWav
    {
        int? FileId { get; set; }
        string Name { get; set; }
        byte[] Data { get; set; }
    }
}
