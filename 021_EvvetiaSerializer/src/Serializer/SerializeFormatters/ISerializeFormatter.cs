/*
 * Contract with an Encrypt method over byte arrays and Decrypt overloads for byte arrays or
 * streams.
 */
namespace Evvetia.Serializer.Serializer.SerializeFormatters
{
    using System.IO;

    public interface ISerializeFormatter
    {
        byte[] Encrypt(byte[] data);

        byte[] Decrypt(byte[] data);

        /// <summary>
        /// Callers may omit position, which then defaults to zero.
        /// </summary>
        byte[] Decrypt(Stream data, int position = 0);
    }
}
