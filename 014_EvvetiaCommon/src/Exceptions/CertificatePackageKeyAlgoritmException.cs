/*
 * Exception for certificates whose key format differs from the export certificate; its message
 * lists the CN() value of each such certificate, one per line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Evvetia.Extension;

namespace Evvetia.Common.Exceptions
{
    public class CertificatePackageKeyAlgoritmException : Exception
    {
        private string _message;

        public CertificatePackageKeyAlgoritmException(IEnumerable<X509Certificate2> certificates)
        {
            // A null CN() result becomes an empty line rather than failing the join, so every
            // certificate still takes one line.
            var specialistName = string.Join(Environment.NewLine,certificates.Select(x=> x.CN() ?? ""));
            _message = $"Формат сертификата специалиста РЦОИ {specialistName}{Environment.NewLine}отличается от используемого для экспорта сертификата.{Environment.NewLine}Экспорт пакета выполнить невозможно. Обратитесь в РЦОИ для формирования нового пакета сертификатов специалистов РЦОИ.";
        }

        public override string Message => _message;
    }
}
