/*
 * Wraps one of two dictionary shapes as an input source; each constructor sets only its own
 * property, so the other stays null.
 */
using Evvetia.Files.Core;
using System.Collections.Generic;

namespace Evvetia.Compress.Sources
{
    public class DictionarySourceFileInput : IInputSource
    {
        /// <summary>
        /// The caller's dictionary is stored by reference, so later changes to it show through this
        /// property.
        /// </summary>
        public DictionarySourceFileInput(Dictionary<string, string> file) => KeyValue = file;

        public DictionarySourceFileInput(Dictionary<string, IEnumerable<string>> file) => Input = file;

        public Dictionary<string, string> KeyValue { get; }

        public Dictionary<string, IEnumerable<string>> Input { get; }
    }
}
