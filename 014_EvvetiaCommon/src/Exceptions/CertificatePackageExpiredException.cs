/*
 * Builds an exception whose message lists each expired certificate with its expiry date and says
 * the package export cannot proceed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Evvetia.Extension;

namespace Evvetia.Common.Exceptions
{
    public class CertificatePackageExpiredException : Exception
    {
        string _message;

        /// <summary>
        /// Enumerates certificates once, at construction; an empty sequence still yields a message,
        /// just with no certificate lines.
        /// </summary>
        public CertificatePackageExpiredException(IEnumerable<X509Certificate2> certificates)
        {
            // Each certificate becomes one line, for example "<CN> истек 31.12.2024", joined with
            // the platform newline.
            var certNames = string.Join(Environment.NewLine,
                certificates.Select(x => $"{x.CN()} истек {x.NotAfter:dd.MM.yyyy}"));
            _message = $"Срок действия сертификата специалиста РЦОИ {certNames}{Environment.NewLine}" +
                       $"Экспорт пакета выполнить невозможно. Обратитесь в РЦОИ для формирования нового " +
                       $"пакета сертификатов специалистов РЦОИ.";
        }

        /// <summary>
        /// Overridden because the message is built before the base constructor could receive it.
        /// </summary>
        public override string Message => _message;
    }
}
