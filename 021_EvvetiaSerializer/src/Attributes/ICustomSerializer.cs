/*
 * Contract for turning a value into bytes or a stream, and reading a class instance back.
 */
using System.IO;

namespace Evvetia.Serializer.Attributes
{
    public interface ICustomSerializer
    {
        byte[] Serialize<T>(T data);
        void Serialize<T>(T data, Stream saveTo);

        T Deserialize<T>(byte[] data) where T : class;
        T Deserialize<T>(Stream data) where T : class;
    }
}
