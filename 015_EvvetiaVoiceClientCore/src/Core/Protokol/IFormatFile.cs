/*
 * Contract for a verification file: edit hashes and attributes by key, save with maps for an exam
 * or on its own, and load MapVerification entries.
 */
using System.Collections.Generic;
using Evvetia.Voice.Client.Core.Core.Verification;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Core.Protokol
{
    public interface IFormatFile
    {
        string Exam { get; }

        void ChangeHash(string key, string hash);

        void AddAttributeValue(string key, string attr, string success);

        void Save(IEnumerable<MapVerification> maps, string key, ExamInfo exam);

        void Save();

        IEnumerable<MapVerification> Load();
    }
}
