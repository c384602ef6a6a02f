/*
 * Internal enum whose members Ege, Oge, EgrkMsk default to 0, 1, 2.
 */
namespace Evvetia.Serializer.Enums
{
    enum SerializerType
    {
        Ege,
        Oge,
        EgrkMsk
    }
}
