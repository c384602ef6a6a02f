/*
 * Contract for existence checks on one file name or a collection of them.
 */
using System.Collections.Generic;

namespace Evvetia.Voice.Client.Core.Core.Verification
{
    public interface IBrokenVerification
    {
        bool IsExsistFile(string fileName);

        bool ChechkFiles(IEnumerable<string> fileName);
    }
}
