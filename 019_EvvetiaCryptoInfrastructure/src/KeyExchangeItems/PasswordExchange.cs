/*
 * A protobuf pair of token and password bytes; DecodedPasswordDecoder reads PassWord as code page
 * 1251 text.
 */
using ProtoBuf;

namespace Evvetia.Crypto.Infrastructure.KeyExchangeItems
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class PasswordExchange
    {
        public byte[] TokenPass { get; set; }
        public byte[] PassWord { get; set; }
    }
}
