/*
 * Exception for a certificate package whose region code differs from the station's; its fixed
 * message names the file and is built once in the constructor.
 */
using System;

namespace Evvetia.Common.Exceptions
{
    [Serializable]
    public class WrongRegionException : Exception
    {
        string _message;

        public WrongRegionException(string fileName)
        {
            _message = $"Код региона пакета с сертификатами {fileName} не соответствуют коду региона на станции.\n\rПроверьте правильность настроек, при необходимости исправьте код региона на станции и повторите загрузку пакета.";
        }

        public override string Message => _message;
    }
}
