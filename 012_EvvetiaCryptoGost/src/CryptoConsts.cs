namespace Evvetia.Crypto.Gost
{
    /// <summary>
    /// Кодировка сертификатов и назначения ключей контейнера
    /// </summary>
    internal static class CryptoConsts
    {
        public const uint X509_ASN_ENCODING = 0x1;
        public const uint AT_KEYEXCHANGE = 1;
        public const uint AT_SIGNATURE = 2;
    }
}
