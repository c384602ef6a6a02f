/*
 * Checks whether a token container can be used. A license check runs first, then the container is
 * loaded with the given password through GostCryptoService, and finally a one-byte message is
 * encrypted to the container's own certificate. Each outcome is reported through the Info event
 * and the optional per-call info callback, and most errors also go to the ICspMessage sink, keyed
 * by the container's hash code. Each outcome is mapped to a CheckTokenState value.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Evvetia.Crypto.Gost.License;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Interfaces.Entities;
using Evvetia.Extension;

namespace Evvetia.Crypto.Gost
{
    /// <summary>
    /// Проверка доступа к токену
    /// </summary>
    public class GostCheckTokenService : ICheckTokenService
    {
        /// <summary>
        /// Created in the constructor from the same message sink. Its Info messages are forwarded
        /// through this service's Info event.
        /// </summary>
        private readonly LicenseChecker _licenseChecker;
        private readonly ICspMessage _cspForm;

        /// <summary>
        /// Raised with plain-text progress and error messages. The forwarding lambda reads Info
        /// when it is invoked, so subscribers added after construction still receive license
        /// messages.
        /// </summary>
        public event Action<string> Info;

        public GostCheckTokenService(ICspMessage cspForm)
        {
            _licenseChecker = new LicenseChecker(cspForm);
            _licenseChecker.Info += i => Info?.Invoke(i);
            _cspForm = cspForm;
        }

        /// <summary>
        /// Returns UnknownError if the license check fails or the test encryption throws. Returns
        /// ProviderNotAvailable if the password is rejected or a CryptographicException or
        /// Win32Exception escapes the block. Returns UnhandledError for any other exception, and
        /// Success otherwise.
        /// </summary>
        public CheckTokenState Check(ICspProvider container, string password, Action<CheckCspMessageLevel, string> info = null)
        {
            if (!_licenseChecker.LicGood(password, container, (lvl, msg) => info?.Invoke(lvl, msg)))
            {
                return CheckTokenState.UnknownError;
            }
            try
            {
                // The crypto service is disposed on every exit from the block, including the early
                // returns inside it.
                using (var cryptoService = new GostCryptoService())
                {
                    var retVal = cryptoService.LoadContainer(container, password);
                    // The certificate name is reported before the password result is checked, so
                    // it is logged even when the PIN is wrong.
                    Info?.Invoke("Сертификат " + cryptoService.GetCertificate().CN());
                    info?.Invoke(CheckCspMessageLevel.Info, "Сертификат " + cryptoService.GetCertificate().CN());
                    // LoadContainer returns false only when a non-null password was rejected by
                    // the container's SetPin.
                    if (!retVal)
                    {
                        _cspForm?.Message("Ошибка ввода пароля к токену.", CheckCspMessageLevel.Error,
                            container.GetHashCode());
                        Info?.Invoke("Ошибка ввода пароля к токену.");
                        info?.Invoke(CheckCspMessageLevel.Error, "Ошибка ввода пароля к токену.");
                        return CheckTokenState.ProviderNotAvailable;
                    }
                    try
                    {
                        // Encrypting one byte to the container's own certificate runs session-key
                        // creation, key agreement and key export, so this call fails if any of
                        // those steps fails even though the PIN was accepted.
                        cryptoService
                            .EncryptMessage(new byte[] {0x7F}, new X509Certificate2[] {cryptoService.GetCertificate()},
                                null);
                        Info?.Invoke("Пароль к токену введен верно");
                        info?.Invoke(CheckCspMessageLevel.Info, $"Пароль к токену введен верно.");
                    }
                    catch (Exception ex)
                    {
                        // Errors from the test encryption are caught here rather than by the outer
                        // handlers, so they yield UnknownError instead of ProviderNotAvailable.
                        Info?.Invoke(ex.Message);
                        _cspForm?.Message("Ошибка ввода пароля к токену.", CheckCspMessageLevel.Error,
                            container.GetHashCode());
                        info?.Invoke(CheckCspMessageLevel.Error, "Проверка завершилась с ошибкой.");
                        return CheckTokenState.UnknownError;
                    }
                }
            }
            catch (CryptographicException)
            {
                // Reached for exceptions thrown while loading the container or reading its
                // certificate. These specific catches must stay ahead of the catch-all, which
                // would otherwise take them.
                Info?.Invoke($"Ошибка доступа к токену.");
                info?.Invoke(CheckCspMessageLevel.Error, $"Ошибка доступа к токену.");
                _cspForm?.Message("Ошибка доступа к токену.", CheckCspMessageLevel.Error, container.GetHashCode());
                return CheckTokenState.ProviderNotAvailable;
            }
            catch (Win32Exception exception)
            {
                Info?.Invoke($"Ошибка доступа к токену. \n {exception.Message}");
                info?.Invoke(CheckCspMessageLevel.Error, $"Ошибка доступа к токену.");
                _cspForm?.Message("Ошибка доступа к токену.", CheckCspMessageLevel.Error, container.GetHashCode());
                return CheckTokenState.ProviderNotAvailable;
            }
            catch (Exception exception)
            {
                // Any other exception maps to UnhandledError, and only the Info event receives the
                // exception text.
                info?.Invoke(CheckCspMessageLevel.Error, $"Ошибка доступа к токену.");
                Info?.Invoke($"Ошибка. Подробное описание см. лог \n {exception.Message}");
                _cspForm?.Message("Ошибка доступа к токену.", CheckCspMessageLevel.Error, container.GetHashCode());
                return CheckTokenState.UnhandledError;
            }
            return CheckTokenState.Success;
        }
    }
}
