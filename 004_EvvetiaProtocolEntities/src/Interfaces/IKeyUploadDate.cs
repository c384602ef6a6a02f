using System;

namespace Evvetia.ProtocolEntities.Interfaces
{
    /// <summary>
    /// For reports that record when keys were uploaded; this date is never null.
    /// </summary>
    public interface IKeyUploadDate
    {
        /// <summary>
        /// Дата загрузки ключей(сертификатов)
        /// </summary>
        DateTime KeyUploadDate { get; set; }
    }
}
