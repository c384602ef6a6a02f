/*
 * Hashes a set of files through HashVerification and grades a saved protocol file against those
 * hashes. The result pairs the protocol's Exam value and a message with a ProtokolState. Execute
 * must run before Compare, because Compare reads only the list that Execute fills; with an empty
 * list the header lookup fails, so a protocol with two or more entries gets Warning. Disposing
 * releases the HashVerification passed to the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Evvetia.Voice.Client.Core.Core.Protokol;

namespace Evvetia.Voice.Client.Core.Core.Verification
{
    public class CompareHash : ICompareHash, IDisposable
    {
        private readonly HashVerification _hash;
        private readonly List<MapVerification> _collection = new List<MapVerification>();

        public CompareHash(HashVerification hash)
        {
            _hash = hash;
        }

        /// <inheritdoc />
        public void Execute(IEnumerable<string> files)
        {
            _hash.AddFiles(files);
            // Clearing first keeps results from an earlier Execute out of the next Compare.
            _collection.Clear();
            _collection.AddRange(_hash.Execute());
        }

        /// <inheritdoc />
        public KeyValuePair<Tuple<string, string>, ProtokolState> Compare(string file)
        {
            var protokol = XmlFormatFile.CreateFile(file);
            var loadCollection = protokol.Load().ToArray();

            // Both sides are sorted by File so that SequenceEqual pairs entries by name under
            // MapVerification's own equality.
            var map = _collection.OrderBy(s => s.File).ToArray();
            var load = loadCollection.OrderBy(h => h.File).ToArray();

            // A protocol with exactly one entry yields None before any hash is compared.
            if(load.Length == 1)
                return new KeyValuePair<Tuple<string, string>, ProtokolState>(new Tuple<string, string>(protokol.Exam, "Невозможно произвести проверку целостности записанных файлов. Повторите, пожалуйста, экспорт с данной станции записи."), ProtokolState.None);

            if (map.SequenceEqual(load))
                return new KeyValuePair<Tuple<string, string>, ProtokolState>(new Tuple<string, string>(protokol.Exam, "Успешно"), ProtokolState.Success);

            // When the full lists differ, only the entries whose File starts with "header" are
            // compared, and a missing or differing header gives Warning.
            var mapHeader = map.FirstOrDefault(h => h.File != null && h.File.StartsWith("header"));
            var loadHeader = load.FirstOrDefault(h => h.File != null && h.File.StartsWith("header"));

            if (mapHeader == null || loadHeader == null)
                return new KeyValuePair<Tuple<string, string>, ProtokolState>(new Tuple<string, string>(protokol.Exam, "Невозможно проверить сведения об аудиозаписях. Повторите, пожалуйста, экспорт с данной станции записи."), ProtokolState.Warning);


            if(mapHeader.Hash != loadHeader.Hash)
                return new KeyValuePair<Tuple<string, string>, ProtokolState>(new Tuple<string, string>(protokol.Exam, "Невозможно проверить сведения об аудиозаписях. Повторите, пожалуйста, экспорт с данной станции записи."), ProtokolState.Warning);

            // With matching headers, any entry marked IsDelete turns the mismatch into Success;
            // otherwise the result is Error.
            var deleteCount = load.Count(s => s.IsDelete);
            if(deleteCount > 0)
                return new KeyValuePair<Tuple<string, string>, ProtokolState>(new Tuple<string, string>(protokol.Exam, "Успешно"), ProtokolState.Success);

            return new KeyValuePair<Tuple<string, string>, ProtokolState>(new Tuple<string, string>(protokol.Exam, "Аудиозапись повреждена или отсутствует на флеш-накопителе. Повторите, пожалуйста, экспорт с данной станции записи."), ProtokolState.Error);

        }


        public void Dispose()
        {
            _hash?.Dispose();
        }
    }
}
