/*
 * Builds a key-agreement key by importing a peer's public key blob with the holder's private key
 * handle, then sets one key parameter on the result. ContainerContext passes _handler on when it
 * exports or imports session keys. Dispose destroys the key. Either failed step throws
 * AgreeKeyContextException with the error from DebugError.
 */
using System;
using Evvetia.Crypto.Gost.Exceptions;
using Evvetia.Crypto.Gost.Imports;
using Evvetia.Crypto.Interfaces.Exceptions;

namespace Evvetia.Crypto.Gost.Scope
{
    /// <summary>
    /// Êëàññ ðåàëèçóåò ïîëó÷åíèå íàáîðà îáùèõ ïàðàìåòðîâ çíà÷åíèé êëþ÷åé äëÿ äâóõ êëþ÷åé ïî èõ îòêðû÷åííûì êëþ÷àì
    /// </summary>
    internal class AgreeKeyContext : IDisposable
    {
        /// <summary>
        /// Parameter id passed to CryptSetKeyParam.
        /// </summary>
        private const uint KeyParamAlgorithmId = 7;
        /// <summary>
        /// Value for that parameter, passed as the four bytes BitConverter gives in machine byte
        /// order.
        /// </summary>
        private const int SymmetricAlgorithmId = 26143;

        /// <summary>
        /// Filled by reference in CryptImportKey; read directly by ContainerContext.
        /// </summary>
        public IntPtr _handler = IntPtr.Zero;
        public Imports.Imports import = new Imports.Imports();

        public AgreeKeyContext(IntPtr hProv, IntPtr privateKeyHandler, byte[] publicKey)
        {
            if (!import.CryptImportKey(hProv, publicKey, (uint)publicKey.Length, privateKeyHandler, 0, ref _handler))
            {
                var dbgError = DebugError.GetError();
                throw new AgreeKeyContextException("Ошибка при создании ключа согласования. констрктор", DebugError.GetError());
            }

            if (!import.CryptSetKeyParam(_handler, KeyParamAlgorithmId,
                BitConverter.GetBytes(SymmetricAlgorithmId), 0))
            {
                throw new AgreeKeyContextException("Ошибка при создании ключа согласования. констрктор",
                    DebugError.GetError());
            }
        }

        /// <summary>
        ///     Îñâîáîæäåíèå èíôîðìàöèè î êëþ÷å
        /// </summary>
        public void Dispose()
        {
            import.CryptDestroyKey(_handler);
        }
    }
}
