/*
 * Reports one deletion step. Progress is the item's 1-based position in the summary and Total is
 * the summary's count.
 */
using System;

namespace Evvetia.FileManager
{
    public class DeleteEventArgs : EventArgs
    {
        public bool HasError { get; set; }
        public string Message { get; set; }
        public string ObjectType { get; set; }
        public string ObjectName { get; set; }

        public int Total { get; set; }

        public int Progress { get; set; }
    }
}
