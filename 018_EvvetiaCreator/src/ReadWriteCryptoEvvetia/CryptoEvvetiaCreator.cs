using Evvetia.Creator.Infrastructure;
using Evvetia.Entities.Entity;
using Evvetia.Extension;
using Evvetia.Serializer.Serializer;

namespace Evvetia.Creator.ReadWriteCryptoEvvetia
{
	public class CryptoEvvetiaCreator : ICryptoEvvetiaCreator
	{
		private readonly IBSerializer _serializer;

		public CryptoEvvetiaCreator(IBSerializer serializer)
		{
			_serializer = serializer;
		}

		/// <summary>
		///     Формирует шифрованный КИМ
		/// </summary>
		/// <param name="header">заголовок</param>
		/// <param name="encryptedEvvetia">шифрованый КИМ</param>
		/// <returns>Шифрованный КИМ</returns>
		public byte[] CreateCryptoEvvetia(EvvetiaHeader header, byte[] encryptedEvvetia)
		{
			// The stored hash is the MD5 of the encrypted bytes, the same value the header readers
			// recompute and compare. Changing EncryptedEvvetia without recomputing it makes those
			// readers return null.
			return _serializer.Serialize(new CryptoEvvetia
			{
				EvvetiaHeader = header,
				EncryptedEvvetia = encryptedEvvetia,
				EncryptedHash = encryptedEvvetia.GetMd5HashByte(),
			});
		}

		/// <summary>
		///     Читает шифрованый КИМ
		/// </summary>
		/// <param name="encryptedFile">Шифрованый КИМ</param>
		/// <returns>Данные КИМа</returns>
		public CryptoEvvetia ReadCryptoEvvetia(byte[] encryptedFile)
		{
		    // Deserializes only. The key and hash checks are left to the callers in
		    // EvvetiaCreatorCore.
		    return _serializer.Deserialize<CryptoEvvetia>(encryptedFile);
		}

		/// <summary>
		///     Читает шифрованый заголовок КИМа
		/// </summary>
		/// <param name="encryptedFile">Шифрованный КИМ</param>
		/// <returns>Данные КИМа</returns>
		public CryptoEvvetiaHeader ReadCryptoEvvetiaHeader(byte[] encryptedFile)
		{
			return _serializer.Deserialize<CryptoEvvetiaHeader>(encryptedFile);
		}
	}
}
