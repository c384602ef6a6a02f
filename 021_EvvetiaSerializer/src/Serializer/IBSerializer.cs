using System.IO;
using System.Threading.Tasks;

namespace Evvetia.Serializer.Serializer
{
    /// <summary>
    /// 二进制序列化器
    /// </summary>
    public interface IBSerializer
    {

        /// <summary>
        /// 同步序列化
        /// </summary>
        byte[] Serialize<T>(T data);
        /// <summary>
        /// Writes into a stream the caller supplies and still owns.
        /// </summary>
        void Serialize<T>(T data, Stream saveTo);

        /// <summary>
        /// 异步序列化
        /// </summary>
        Task<byte[]> SerializeAsync<T>(T data);
        /// <summary>
        /// Async counterpart that writes into the caller's stream.
        /// </summary>
        Task SerializeAsync<T>(T data, Stream saveTo);


        /// <summary>
        /// 同步反序列化
        /// </summary>
        T Deserialize<T>(byte[] data) where T : class;

        /// <summary>
        /// 反序列化
        /// </summary>
        T Deserialize<T>(Stream data) where T : class;

        /// <summary>
        /// 异步反序列化
        /// </summary>
        Task<T> DeserializeAsync<T>(byte[] data) where T : class;

        /// <summary>
        /// 异步反序列化
        /// </summary>
        Task<T> DeserializeAsync<T>(Stream data) where T : class;

    }


}
