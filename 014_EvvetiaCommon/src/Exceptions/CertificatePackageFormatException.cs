/*
 * Exception whose fixed message names the package file that has the wrong format; the text is
 * built in the constructor and returned through Message.
 */
using System;

namespace Evvetia.Common.Exceptions
{
    public class CertificatePackageFormatException : Exception
    {
        private string _message;

        public CertificatePackageFormatException(string fileName)
        {
            _message = $"Неверный формат файла {fileName}.\n\rПовторно получите пакет с сертификатами РЦОИ и повторите загрузку.";
        }

        public override string Message => _message;
    }
}
