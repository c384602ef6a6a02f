/*
 * Contract for a preparation step: number, duration, page, audio name and its list of answers.
 */
namespace Evvetia.Integrations
{
    using System.Collections.Generic;

    public interface IKegeMetaDataPreparation
    {
        int Number { get; set; }
        int Duration { get; set; }
        int PageNumber { get; set; }
        IList<IMetaDataAnswer> Answers { get; set; }
        string WavName { get; set; }
    }
}
