/*
 * Returns the given SubjectCode cast to int.
 */
using Evvetia.Entities;

namespace Evvetia.Voice.Client.Core.Core.Entity
{
    public class SubjectExtensions
    {
        public static int SubjectCode(SubjectCode code)
        {
            return (int)code;
        }
    }
}
