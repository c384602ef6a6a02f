/*
 * Exception for a damaged certificate package; the constructor fills a multi-line template with
 * the file name, region code and package date, and Message returns the result.
 */
using System;
using System.Text;


namespace Evvetia.Common.Exceptions
{
    public class IncorruptCertificateException : Exception
    {
        private readonly string _message;

        public IncorruptCertificateException(string fileName, int region, DateTime packageDate)
        {
            var builder = new StringBuilder();
            builder.AppendLine("Пакет {0} поврежден.");
            builder.AppendLine("Обратитесь) на горячую линию, сообщив информацию о пакете:");
            builder.AppendLine();
            builder.AppendLine("Пакет: {0}");
            // The region is padded to two digits, so region 7 prints as 07.
            builder.AppendLine("Код региона: {1:00}");
            builder.AppendLine("Дата пакета: {2:ddMMyyyy HH:mm}");

            _message = string.Format(builder.ToString(), fileName, region, packageDate);
        }

        public override string Message => _message;
    }
}
