/*
 * Gives each new instance a fresh Guid key and the local creation time. Both are excluded from XML
 * serialization, so an XML-deserialized object gets new values from the constructor.
 */
using System;
using System.Xml.Serialization;

namespace Evvetia.Common.Services
{
    [Serializable]
    public class DatasourceEnity
    {
        public DatasourceEnity()
        {
            Key=Guid.NewGuid();
            Date=DateTime.Now;
        }

        /// <summary>
        /// Идентификатор
        /// </summary>
        [XmlIgnore]
        public virtual Guid Key { get; private set; }


        /// <summary>
        /// Дата обработки документа
        /// </summary>
        [XmlIgnore]
        public virtual DateTime Date { get; protected set; }
    }
}
