/*
 * Stands in for a hash protocol that cannot be read. Every write and save does nothing, and Exam
 * is a plain settable value. Load yields a single MapVerification whose File and Hash are left
 * null.
 */
using Evvetia.Voice.Client.Core.Core.Verification;
using Evvetia.Voice.Datasource.Data;
using System.Collections.Generic;

namespace Evvetia.Voice.Client.Core.Core.Protokol
{
    public sealed class EmptyFormatFile : IFormatFile
    {
        public string Exam { get; set; }

        public void ChangeHash(string key, string hash)
        {
        }

        public void AddAttributeValue(string key, string attr, string success)
        {
        }

        public void Save(IEnumerable<MapVerification> maps, string key, ExamInfo exam)
        {
        }

        public void Save()
        {
        }

        public IEnumerable<MapVerification> Load()
        {
            yield return new MapVerification();
        }
    }
}
