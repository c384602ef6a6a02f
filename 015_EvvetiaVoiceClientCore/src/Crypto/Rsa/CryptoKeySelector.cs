/*
 * Supplies decryption key material from AppConfigContainer, either as the array of loaded
 * KeyExchange entries or as one byte array chosen by how the key was loaded.
 */
using Autofac;
using Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities;
using Evvetia.Crypto.Interfaces;
using Evvetia.Serializer.Serializer;
using Evvetia.Voice.Client.Core.Core.KeyFullPackageValidators;

using System.Linq;

namespace Evvetia.Voice.Client.Core.Crypto.Rsa
{
    public class CryptoKeySelector : ICryptoKeySelector
    {
        private readonly IKeyFullPackageValidator _keyFullPackageValidator;
        private readonly ICryptoService _cryptoService;
        private readonly IBSerializer _serializer;

        public CryptoKeySelector(IKeyFullPackageValidator keyFullPackageValidator, ICryptoService cryptoService, IBSerializer serializer)
        {
            _keyFullPackageValidator = keyFullPackageValidator;
            _cryptoService = cryptoService;
            _serializer = serializer;
        }

        public KeyExchange[] GetAvalibleKeys()
        {
            return AppConfigContainer.GetKey();
        }

        public byte[] GetKey()
        {
            // WithCryptopro serializes the first loaded KeyExchange, and OnlyFromArchive returns
            // the stored password key bytes. Any other status returns null, which callers must
            // handle.
            switch (AppConfigContainer.IsKeyToDecryptEvvetiaLoad())
            {
                case KeyLoadStatus.WithCryptopro:
                    return _serializer.Serialize(AppConfigContainer.GetKey().FirstOrDefault());
                case KeyLoadStatus.OnlyFromArchive:
                    return AppConfigContainer.GetPasswordKey();
                default:
                    return null;
            }
        }
    }
}
