/*
 * Thin static wrappers over protobuf-net's Serializer that write a value to a stream and read one
 * back from bytes or a stream.
 */
using System;
using System.IO;

namespace Evvetia.Serializer.Serializer
{
    public class SerializerProtoBuf
    {
        public static Stream Serialize<T>(T data)
        {
            // The returned MemoryStream is left positioned after the written data, so callers must
            // set Position to 0 before reading it back.
            var ms = new MemoryStream();
            ProtoBuf.Serializer.Serialize(ms, data);
            return ms;
        }
        public static Stream Serialize<T>(T data, Stream ms)
        {
            ProtoBuf.Serializer.Serialize(ms, data);
            return ms;
        }
        /// <summary>
        /// return null可能报错,返回类型请配合Null 引用使用
        /// </summary>
        public static T Deserialize<T>(byte[] data) where T : class
        {
            return ProtoBuf.Serializer.Deserialize<T>((ReadOnlyMemory<byte>)data.AsMemory());
        }
        /// <summary>
        /// return null可能报错,返回类型请配合Null 引用使用
        /// </summary>
        public static T Deserialize<T>(Stream data) where T : class
        {
            return ProtoBuf.Serializer.Deserialize<T>(data);
        }
    }
}
