using System;
using Evvetia.Entities.Entity;

namespace Evvetia.Voice.Client.Core.Dto
{
    /// <summary>
    /// Pairs a Guid key and a file name with the EvvetiaHeader of that file.
    /// </summary>
    public class EvvetiaValidationItem : IEvvetiaValidationItem
    {
        public Guid Key { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// Хедер фаила
        /// </summary>
        public EvvetiaHeader Header { get; set; }
    }
}
