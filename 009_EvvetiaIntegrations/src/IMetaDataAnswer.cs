/*
 * Contract for one answer step with its timing, page, audio name and last-step flag.
 */
namespace Evvetia.Integrations
{
    public interface IMetaDataAnswer
    {
        int Number { get; set; }
        int Duration { get; set; }
        int PageNumber { get; set; }
        bool IsLast { get; set; }
        string WavName { get; set; }
    }
}
