/*
 * Wraps the native key-agreement key that ContainerContext builds from a peer's public key blob
 * and its own private key handle, and destroys that key on Dispose. The constructor imports the
 * blob with the private key as the import key, then sets the key's algorithm parameter to
 * CALG_PRO_EXPORT. If either step fails, it throws AgreeKeyContextException.
 */
using System;
using Evvetia.Crypto.Gost.Exceptions;
using Evvetia.Crypto.Gost.Imports;
using Evvetia.Crypto.Interfaces.Exceptions;

namespace Evvetia.Crypto.Gost.Scope
{
    internal class AgreeKeyContext : IDisposable
    {
        private const uint KP_ALGID = 7;
        private const int CALG_PRO_EXPORT = 0x661F;

        /// <summary>
        /// Native handle of the agreed key. ContainerContext and SessionKeyContext read it while
        /// this object is alive.
        /// </summary>
        public IntPtr _handler = IntPtr.Zero;
        public Imports.Imports import = new Imports.Imports();

        public AgreeKeyContext(IntPtr hProv, IntPtr privateKeyHandler, byte[] publicKey)
        {
            if (!import.CryptImportKey(hProv, publicKey, (uint)(publicKey.Length), privateKeyHandler, 0, ref _handler))
            {
                DebugError.GetError();
                throw new AgreeKeyContextException("Ошибка при создании ключа согласования. констрктор", DebugError.GetError());
            }

            if (!import.CryptSetKeyParam(_handler, KP_ALGID, BitConverter.GetBytes(CALG_PRO_EXPORT), 0))
            {
                throw new AgreeKeyContextException("Ошибка при создании ключа согласования. констрктор", DebugError.GetError());
            }
        }

        public void Dispose()
        {
            import.CryptDestroyKey(_handler);
        }
    }
}
