/*
 * Builds the user-facing error for expired certificates, listing each certificate's CN() value and
 * NotAfter date; the text is composed once in the constructor and returned by Message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Evvetia.Extension;

namespace Evvetia.Common.Exceptions
{
    public class CertificateExpiredException : Exception
    {
        private string _message;

        public CertificateExpiredException(IEnumerable<X509Certificate2> certificates)
        {
            // Dates are formatted dd.MM.yyyy and lines are joined with Environment.NewLine, so an
            // empty sequence leaves the name part blank.
            var specialistName = string.Join(Environment.NewLine, certificates.Select(x => $"{x.CN()} истек {x.NotAfter:dd.MM.yyyy}"));
            _message = $"Срок действия сертификата специалиста РЦОИ {specialistName}{Environment.NewLine}Экспорт пакета выполнить невозможно.{Environment.NewLine}Обратитесь в РЦОИ для формирования нового пакета сертификатов специалистов РЦОИ.";
        }

        public override string Message => _message;
    }
}
