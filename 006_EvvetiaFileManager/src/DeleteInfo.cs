/*
 * Holds the merged items to delete. CanDelete is true when any item exists, and TotalSize sums
 * their Size values.
 */
using System.Collections.Generic;
using System.Linq;

namespace Evvetia.FileManager
{
    public class DeleteInfo : List<IDeletable>
    {
        public bool CanDelete => this.Any();
        public long TotalSize => this.Sum(i => i.Size);
    }
}
