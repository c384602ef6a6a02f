using Evvetia.Serializer.Attributes;

namespace Evvetia.Entities.Entity
{
    /// <summary>
    /// Пакет
    /// </summary>
    [System.Serializable]
    [CustomSerializer]
    public class Oge20EvvetiaItem
    {
        /// <summary>
        /// КИМ
        /// </summary>
        [IgnoreEncryptSerializer]
        public byte[] Evvetia { get; set; }
        
        /// <summary>
        /// Метаданные
        /// </summary>
        [IgnoreEncryptSerializer]
        public Packages.Oge20MetaData MetaData { get; set; }
    }
}
