using System.Collections.Generic;
using System.Threading.Tasks;
using Evvetia.Voice.Datasource.Data;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Services.ExportJournals
{
    /// <summary>
    /// Receipt of Journals
    /// </summary>
    public interface IExportJournalService
    {
        /// <summary>
        /// Export of Journal
        /// </summary>
        Task Export(IExam audio, ExamInfo examInfo, IEnumerable<EvvetiaInfo> evvetiaInfos, string folder);
    }
}
