/*
 * Exposes two byte arrays, KEY and IV, as read-only properties.
 */
namespace Evvetia.Serializer.SerializerKeys
{
    interface ISerializerKeys
    {
        byte[] KEY { get; }
        byte[] IV { get; }
    }
}
