using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.Entity;

namespace Evvetia.Voice.Client.Core.Services
{
    /// <summary>
    /// Предоставляет метода для создания и получения инструкций и демоверсий КИМ
    /// </summary>
    public interface IDemoEvvetiaService
    {
        /// <summary>
        /// Returns the content as bytes for the given subject code.
        /// </summary>
        byte[] GetDemoEvvetia(int subjectCode);

        byte[] GetInstruction(int subjectCode);
    }
}
