/*
 * Exception carrying a sequence of path strings for the handler to read; it sets no message of its
 * own.
 */
using System;
using System.Collections.Generic;

namespace Evvetia.Common.Exceptions
{
    public class DoubleMergeManagerException : Exception
    {
        public IEnumerable<string> Path { get; private set; }

        public DoubleMergeManagerException(IEnumerable<string> path)
        {
            Path = path;
        }
    }
}
