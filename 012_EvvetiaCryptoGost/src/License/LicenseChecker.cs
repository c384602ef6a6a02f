/*
 * Decides whether a key container may be used by checking its certificate's expiry and, when the
 * certificate lacks the license extension, a separately obtained expiry date for the crypto
 * provider's license. LicGood loads the chosen container through GostCryptoService and reads its
 * certificate. Only when that certificate carries no license extension does it ask a
 * platform-specific helper for the provider license date. It then writes diagnostic blocks about
 * all containers and the chosen one through the Info event. Warnings and near-expiry notices go to
 * up to three sinks: the Info event, the optional per-call info delegate and the ICspMessage
 * control, with a 30-day window driving every near-expiry notice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Evvetia.Crypto.Gost.Helpers;
using Evvetia.Crypto.Interfaces;

namespace Evvetia.Crypto.Gost.License
{
    /// <summary>
    /// Логика для проверки лицензии.
    /// </summary>
    internal class LicenseChecker
    {
        /// <summary>
        /// Событие для логирования.
        /// </summary>
        public event Action<string> Info;
        /// <summary>
        /// Supplies the list of containers that LogAllCertificates walks through.
        /// </summary>
        private readonly CryptoHelper _cryptoHelper = new CryptoHelper();
        /// <summary>
        /// May be null; every use goes through the null-conditional operator, so without a control
        /// the check still runs and only the event and delegate receive messages.
        /// </summary>
        private readonly ICspMessage _cspForm;
        /// <summary>
        /// OID compared against each extension of a certificate in LicOnToken; a certificate
        /// carrying it counts as licensed, and the provider license lookup is then skipped.
        /// </summary>
        private readonly string licInCert = "1.2.643.2.2.49.2";

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="cspForm">Контрол для сообщения пользователю.</param>
        public LicenseChecker(ICspMessage cspForm)
        {
            _cspForm = cspForm;
        }

        /// <summary>
        /// Метод проверки лицензии.
        /// </summary>
        /// <param name="password">Пароль на контейнер.</param>
        /// <param name="provider">Контейнер, в котором проверяем лицензию.</param>
        /// <param name="info">Делегат для сообщения пользователю.</param>
        /// <returns>true - все ок, false- с ошибкой.</returns>
        public bool LicGood(string password, ICspProvider provider, Action<CheckCspMessageLevel, string> info = null)
        {
            try
            {
                var errorMessageText = new List<string>();
                Info?.Invoke("Начало проверки токена.");
                bool result = true;
                string message = null;
                // The service is disposed when the using block ends, including on the early
                // returns below.
                using (var cryptoService = new GostCryptoService())
                {
                    cryptoService.LoadContainer(provider, null);
                    var cert = cryptoService.GetCertificate();
                    var token = LicOnToken(cert);
                    var dt = CertificateExpired(cert);
                    // Stays null when the certificate carries the license, which also keeps the
                    // provider-license notice block further down from running.
                    DateTime? armLic = null;
                    if (!token)
                    {
                        armLic = ArmExpired(password, provider);
                    }

                    // Both logging helpers open their containers through their own
                    // GostCryptoService instances, separate from the one used for the check.
                    LogAllCertificates();
                    LogCurrentCertificates(provider);

                    if (!token)
                    {
                        LogArmLicense(armLic, info);
                    }

                    // An expired certificate ends the check before any license rule is looked at.
                    // For example, NotAfter a day in the past returns false even when a valid
                    // provider license exists.
                    if (dt < System.DateTime.Now)
                    {
                        message = $"Срок действия сертификата истек {cert.NotAfter:dd.MM.yyyy}.{Environment.NewLine}Используйте другой токен.";
                        errorMessageText.Add(message);
                        result = false;
                        Info?.Invoke(string.Join(Environment.NewLine, errorMessageText));
                        info?.Invoke(CheckCspMessageLevel.Warning, string.Join(Environment.NewLine, errorMessageText));
                        // The provider's hash code is what the control receives to tell which
                        // provider a message belongs to.
                        _cspForm?.Message(message, CheckCspMessageLevel.Warning, provider.GetHashCode());
                        return false;
                    }

                    // Only certificates carrying the license extension get the plain certificate
                    // near-expiry notice here; unlicensed ones get theirs in the provider-license
                    // block below.
                    if (result & token)
                    {
                        message = CheckCertificateExpired(cert);
                        if (message != null)
                        {
                            info?.Invoke(CheckCspMessageLevel.Info, message);
                        }
                    }
                    
                    // Without the certificate license, a null provider license date counts the
                    // same as an expired one and ends the check with false.
                    if (!token && (!armLic.HasValue || armLic < DateTime.Now))
                    {
                        message = $"Срок действия лицензии криптопровайдера истек." + Environment.NewLine + $"Установите лицензию или используйте токен с лицензией.";
                        Info?.Invoke(message);
                        info?.Invoke(CheckCspMessageLevel.Warning, $"Срок действия лицензии криптопровайдера истек." + Environment.NewLine + $"Установите лицензию или используйте токен с лицензией.");
                        _cspForm?.Message(message, CheckCspMessageLevel.Warning, provider.GetHashCode());
                        return false;
                    }
                    
                    // Reached only with a future provider license date. Example: license 20 days
                    // ahead and certificate 10 days ahead gives the combined notice; license 100
                    // days ahead and certificate 10 days ahead gives only the certificate notice;
                    // license 20 days ahead and certificate a year ahead gives only the license
                    // notice.
                    if (armLic.HasValue && armLic > DateTime.Now)
                    {
                        var licenseEnd = armLic <= DateTime.Now.AddDays(30);
                        var certificateEnd = cert.NotAfter <= DateTime.Now.AddDays(30);
                        if (certificateEnd && licenseEnd && result)
                        {
                            message = $"Срок действия сертификата скоро истечет {cert.NotAfter: dd.MM.yyyy}.{Environment.NewLine}Срок действия лицензии криптопровайдера скоро истечет {armLic:dd.MM.yyyy}.";
                            info?.Invoke(CheckCspMessageLevel.Info, message);
                        }
                        else if (licenseEnd)
                        {
                            message = $"Срок действия лицензии криптопровайдера скоро истечет {armLic:dd.MM.yyyy}.";
                            info?.Invoke(CheckCspMessageLevel.Info, message);
                        }
                        else if (certificateEnd && result)
                        {
                            message = $"Срок действия сертификата скоро истечет {cert.NotAfter: dd.MM.yyyy}.";
                            info?.Invoke(CheckCspMessageLevel.Info, message);
                        }
                    }

                    if (!token)
                    {
                        if (!armLic.HasValue || armLic < DateTime.Now)
                        {
                            result = false;
                            message = $"Срок действия лицензии криптопровайдера истек." + Environment.NewLine + $"Установите лицензию или используйте токен с лицензией.";
                            info?.Invoke(CheckCspMessageLevel.Warning, string.Join(Environment.NewLine, errorMessageText));
                            errorMessageText.Add(message);
                            _cspForm?.Message(message, CheckCspMessageLevel.Warning, provider.GetHashCode());
                        }
                    }

                    // On success the Ok-level message goes to both the event and the delegate; on
                    // failure the collected texts plus a closing line go only to the event.
                    if (result)
                    {
                        if (errorMessageText?.Count > 0)
                        {
                            _cspForm?.Message(string.Join(Environment.NewLine, errorMessageText), CheckCspMessageLevel.Info, provider.GetHashCode());
                        }
                        Info?.Invoke("Проверки срока действия лицензии и сертификатов на токене выполнены успешно.");
                        info?.Invoke(CheckCspMessageLevel.Ok, "Проверки срока действия лицензии и сертификатов на токене выполнены успешно.");
                    }
                    else
                    {
                        if (errorMessageText?.Count > 0)
                        {
                            _cspForm?.Message(string.Join(Environment.NewLine, errorMessageText), CheckCspMessageLevel.Warning, provider.GetHashCode());
                        }
                        errorMessageText.Add("Проверка завершилась с ошибкой.");
                        Info?.Invoke(string.Join(Environment.NewLine, errorMessageText));
                    }
                    return result;
                }
            }
            catch (Exception ex)
            {
                Info?.Invoke(ex.Message);
            }

            // Any exception thrown during the check is reported only through Info, after which the
            // method returns true.
            return true;
        }

        /// <summary>
        /// Builds a text block describing the provider license date and sends it to the event and,
        /// at Ok level, to the delegate. A null date produces nothing. DateTime.MinValue is
        /// reported as absent and, being in the past, also as expired. DateTime.MaxValue is
        /// reported as perpetual.
        /// </summary>
        private void LogArmLicense(DateTime? armExpired, Action<CheckCspMessageLevel, string> info)
        {
            if (!armExpired.HasValue)
            {
                return;
            }
            
            var installedParamsText = new StringBuilder();
            installedParamsText.AppendLine("");
            installedParamsText.AppendLine("---Лицензия на КриптоПро АРМ.---");
            if (armExpired == null || armExpired == DateTime.MinValue)
            {
                installedParamsText.AppendLine($"---- Лицензия криптопровайдера отсутствует");
            }

            if (armExpired <= DateTime.Now)
            {
                installedParamsText.AppendLine($"---- Срок действия лицензии криптопровайдера истек. Срок действия {armExpired}");
            }
            else if (armExpired > DateTime.Now && armExpired != DateTime.MaxValue && armExpired != null)
            {
                Info?.Invoke($"---- Лицензия на КриптоПро АРМ присутствует. Срок действия {armExpired}");
                installedParamsText.AppendLine($"---- Лицензия на КриптоПро АРМ присутствует. Срок действия {armExpired}");
            }

            // DateTime.MaxValue is excluded by the branch above, so a perpetual license is
            // reported only here.
            if (armExpired == DateTime.MaxValue || armExpired == null)
            {
                Info?.Invoke($"---- Лицензия на КриптоПро АРМ присутствует. Срок действия - бессрочно");
                installedParamsText.AppendLine($"---- Лицензия на КриптоПро АРМ присутствует. Срок действия - бессрочно");
            }

            installedParamsText.AppendLine("-------------------------------");
            Info?.Invoke(installedParamsText.ToString());

            if (installedParamsText.Length > 0)
            {
                info?.Invoke(CheckCspMessageLevel.Ok, installedParamsText.ToString());
            }
        }

        private void LogAllCertificates()
        {
            var installedParamsText = new StringBuilder();
            installedParamsText.AppendLine("");
            installedParamsText.AppendLine("---Все найденные сертификаты.---");
            var certsInfo = _cryptoHelper.GetContainerNames();
            // A set is used, so identical lines for repeated entries are written once.
            var subjects = new HashSet<string>();
            foreach (var certInfo in certsInfo)
            {
                using (GostCryptoService cryptoService = new GostCryptoService())
                {
                    // Each container is loaded without a password, the same way LicGood loads the
                    // chosen one.
                    cryptoService.LoadContainer(certInfo, null);
                    var cert = cryptoService.GetCertificate();

                    var license = LicOnToken(cert) ? "присутствует" : "отсутствует";

                    subjects.Add($@"       Контейнер {certInfo.Container}, сертификат {cert.Subject}. Срок действия сертификата {cert.NotAfter}. Лицензия {license}.");
                }
            }

            foreach (var subject in subjects)
            {
                installedParamsText.AppendLine(subject);
            }

            installedParamsText.AppendLine("-------------------------------");

            Info?.Invoke(installedParamsText.ToString());
        }

        private void LogCurrentCertificates(ICspProvider provider)
        {
            var installedParamsText = new StringBuilder();
            installedParamsText.AppendLine("");
            installedParamsText.AppendLine("---Выбранный сертификат.---");
            using (GostCryptoService cryptoService = new GostCryptoService())
            {
                cryptoService.LoadContainer(provider, null);
                var cert = cryptoService.GetCertificate();

                var license = LicOnToken(cert) ? "присутствует" : "отсутствует";

                installedParamsText.AppendLine(
                    $@"       Контейнер {provider.Container}, сертификат {cert.Subject}. Срок действия сертификата {cert.NotAfter}. Лицензия {license}.");
            }

            installedParamsText.AppendLine("-------------------------------");

            Info?.Invoke(installedParamsText.ToString());
        }

        /// <summary>
        /// Returns a notice when NotAfter is less than 30 days from now and null otherwise. An
        /// already expired certificate also matches, but LicGood returns before calling this in
        /// that case.
        /// </summary>
        private string CheckCertificateExpired(X509Certificate2 c)
        {
            if (c.NotAfter < DateTime.Now.AddDays(30))
            {
                return $"Срок действия сертификата скоро истечет {c.NotAfter:dd.MM.yyyy}.";
            }

            return null;
        }

        private bool LicOnToken(X509Certificate2 cert)
        {
            return cert.Extensions.Cast<X509Extension>().Any(x => x.Oid.Value == licInCert);
        }

        private DateTime CertificateExpired(X509Certificate2 cert)
        {
            return cert.NotAfter;
        }

        private DateTime? ArmExpired(string password, ICspProvider provider)
        {
            // The platform is chosen at each call, and the container password is passed on only to
            // the chosen helper.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                return ArmExpiredLinux.ArmExpired(password, provider);
            }
            else
            {
                return ArmExpiredWin.ArmExpired(password, provider);
            }
        }
    }
}
