namespace Evvetia.Crypto.Interfaces
{
    public interface ICspProvider
    {

        /// <summary>
        /// Наименование провайдера
        /// </summary>
        string Provider        { get; set; }

        /// <summary>
        /// Номер провайдера
        /// </summary>
        int    ProviderNumber  { get; set; }

        /// <summary>
        /// Контейнер
        /// </summary>
        string Container       { get; set; }

        /// <summary>
        /// Identifier distinct from Container, used where display names may repeat.
        /// </summary>
        string UNIQUE_CONTAINER { get; set; }
        
        /// <summary>
        /// Пфкс 
        /// </summary>
        byte[] Pfx             { get; set; }

    }
}
