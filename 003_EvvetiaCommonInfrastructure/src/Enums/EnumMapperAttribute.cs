using System;

namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    /// Marks an enum with a table name. CertificateStatus carries it with "CertificateStatuses".
    /// </summary>
    public class EnumMapperattribute : Attribute
    {
        public EnumMapperattribute(string tableName)
        {
            this.TableName = tableName;
        }

        /// <summary>
        /// Название таблицы соловарем которого надо работат с этим типом
        /// </summary>
        public string TableName { get; set; }
    }
}
