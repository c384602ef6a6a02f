/*
 * Checks that a token container can be opened and that its password is right, returning a
 * CheckTokenState. A license check runs first. Then a GostCryptoService loads the container with
 * the password, reports the certificate's common name, and encrypts one byte for the container's
 * own certificate as a trial. Each outcome goes to three channels: the Info event, the per-call
 * info callback and the ICspMessage form, which is keyed by the container's hash code. A failed
 * license or failed trial encryption gives CspError, a rejected password or access error gives
 * Denied, and any other exception gives RuntimeError.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography;
using Evvetia.Crypto.Gost.License;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Interfaces.Entities;
using Evvetia.Extension;

namespace Evvetia.Crypto.Gost
{
    /// <summary>
    /// Ðåàëèçàöèÿ îïåðàòîðà, ïðîâåðÿþùåãî òîêåí íà äîñòóïíîñòü è êîððåêòíîñòü ïàðîëÿ
    /// </summary>
    public class GostCheckTokenService : ICheckTokenService
    {
        /// <summary>
        /// Built in the constructor from the same ICspMessage, so license messages reach the same
        /// form.
        /// </summary>
        private readonly LicenseChecker _licenseChecker;

        private readonly ICspMessage _cspForm;

        /// <summary>
        /// Ñîáûòèå ïîÿâëåíèÿ ñîîáùåíèÿ
        /// </summary>
        public event Action<string> Info;

        public GostCheckTokenService(ICspMessage cspForm)
        {
            _licenseChecker = new LicenseChecker(cspForm);
            // The lambda reads Info when it fires, so handlers added to this service after
            // construction still receive license messages.
            _licenseChecker.Info += i => Info?.Invoke(i);
            _cspForm = cspForm;
        }

        /// <summary>
        /// Ïðîâåðÿåò òîêåí íà äîñòóïíîñòü è êîððåêòíîñòü ïàðîëÿ
        /// </summary>
        public CheckTokenState Check(ICspProvider container, string password, 
            Action<CheckCspMessageLevel, string> info = null)
        {
            // The license is checked before any container is opened; on failure only the
            // callback's own messages are reported before CspError is returned.
            if (!_licenseChecker.LicGood(password, container, (lvl, msg)=>
                    { 
                        info?.Invoke(lvl, msg);
                    }))
            {
                return CheckTokenState.CspError;
            }

            try
            {
                // The crypto service is disposed before any of the outer catch blocks run.
                using (var cryptoService = new GostCryptoService())
                {
                    // A false result means the password was not accepted, yet the certificate is
                    // still read and reported before the result is checked.
                    var ps = cryptoService.LoadContainer(container, password);
                    
                    Info?.Invoke($@"Сертификат {cryptoService.GetCertificate().CN()}");
                    info?.Invoke(CheckCspMessageLevel.Info, $@"Сертификат {cryptoService.GetCertificate().CN()}");

                    if (!ps)
                    {
                        _cspForm?.Message(@"Ошибка ввода пароля к токену.", CheckCspMessageLevel.Error, container.GetHashCode());
                        Info?.Invoke("Ошибка ввода пароля к токену.");
                        info?.Invoke(CheckCspMessageLevel.Error, @"Ошибка ввода пароля к токену.");

                        return CheckTokenState.Denied;
                    }

                    try
                    {
                        // Encrypting the single byte 127 for the container's own certificate
                        // exercises the loaded key; any exception here counts as a failed check.
                        cryptoService.EncryptMessage(new byte[] { 127 }, new[] { cryptoService.GetCertificate() }, null);
                        Info?.Invoke(@"Пароль к токену введен верно");
                        info?.Invoke(CheckCspMessageLevel.Info, @"Пароль к токену введен верно.");
                    }

                    catch (Exception e)
                    {
                        // This inner catch takes every exception from the trial encryption, so
                        // even a CryptographicException here returns CspError rather than Denied.
                        Info?.Invoke(e.Message);
                        _cspForm?.Message(@"Ошибка ввода пароля к токену.", CheckCspMessageLevel.Error, container.GetHashCode());
                        info?.Invoke(CheckCspMessageLevel.Error, @"Проверка завершилась с ошибкой.");
                        return CheckTokenState.CspError;
                    }
                }
            }
            catch (CryptographicException)
            {
                // Reached for a CryptographicException from loading the container or reading its
                // certificate.
                Info?.Invoke($@"Ошибка доступа к токену.");
                info?.Invoke(CheckCspMessageLevel.Error, @"Ошибка доступа к токену.");
                _cspForm?.Message(@"Ошибка доступа к токену.", CheckCspMessageLevel.Error, container.GetHashCode());

                return CheckTokenState.Denied;
            }
            catch (Win32Exception e)
            {
                Info?.Invoke($"Ошибка доступа к токену. \n {e.Message}");
                info?.Invoke(CheckCspMessageLevel.Error, @"Ошибка доступа к токену.");
                _cspForm?.Message(@"Ошибка доступа к токену.", CheckCspMessageLevel.Error, container.GetHashCode());

                return CheckTokenState.Denied;
            }
            catch (Exception e)
            {
                // Any other exception is reported with its message through the Info event and
                // returns RuntimeError.
                info?.Invoke(CheckCspMessageLevel.Error, @"Ошибка доступа к токену.");
                Info?.Invoke($"Ошибка. Подробное описание см. лог \n {e.Message}");
                _cspForm?.Message(@"Ошибка доступа к токену.", CheckCspMessageLevel.Error, container.GetHashCode());

                return CheckTokenState.RuntimeError;
            }
            // Reached only when the password was accepted and the trial encryption succeeded.
            return CheckTokenState.Ok;
        }
    }
}
