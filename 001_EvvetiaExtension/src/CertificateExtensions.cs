using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Evvetia.Extension
{
	/// <summary>
	/// Вспомогательные функции работы с сертификатами.
	/// </summary>
	public static class CertificateExtensions
	{
		/// <summary>
		/// Создает закрытый пароль пользователя для хранилища из сертификата.
		/// </summary>
		/// <param name="cert">Сертификат пользователя</param>
		/// <returns></returns>
		public static string CreatePassword(this X509Certificate2 cert)
		{
			// Uses public key bytes 5..8 as two lowercase hex digits each, so 0x0A, 0xFF, 0x10,
			// 0x3C give "0aff103c". A key shorter than 9 bytes gives fewer than 8 characters.
			return (string.Join("",
				cert.GetPublicKey()
					.Skip(5)
					.Take(4)
					.Select(x => $"{x:x2}")));
		}

		/// <summary>
		/// Шифрация кодовой фразы.
		/// Кодируем каждый байт кодовой фразы (a) с одновременным прибавлением соответствующего ему 
		/// по порядку прибавления от 0 до 31 байта из сертификата (b). Если результирующее значение (с)
		/// больше 32, то из него необходимо вычесть 32. Полученное значение (с) увеличить на байт-константу
		/// (например, на код 192), итоговое значение является соответствующей кодовой буквой кодовой фразы.
		/// </summary>
		/// <param name="cert">Сертификат пользователя</param>
		/// <param name="pass">Пароль</param>
		public static string Encode(this X509Certificate2 cert, byte[] pass)
		{
			// publicKey must be at least as long as pass, because it is indexed by the same
			// position.
			var publicKey = cert.GetPublicKey();
			var sb = new StringBuilder();
			for (var i = 0; i < pass.Length; i++)
			{ 
				// Example: pass byte 200 and key byte 40 give (200 - 192 + 40) % 32 = 16, written
				// as byte 208. The remainder keeps the sign of the left side, so val is in 0..31
				// only when pass[i] + publicKey[i] >= 192.
				var val = ((((int)pass[i] - (96 * 2)) + ((long)publicKey[i])) % Osnovanie);
				sb.Append(Encoding.GetEncoding(1251).GetString(new byte[] { (byte)(val + 192) }));
			}
			return sb.ToString();
		}


		/// <summary>
		/// Декодирует пароль из строки
		/// </summary>
		/// <param name="cert"></param>
		/// <param name="pass"></param>
		/// <returns></returns>
		public static byte[] Decode(this X509Certificate2 cert, string pass)
		{
			var publicKey = cert.GetPublicKey();
			var bytes = new List<byte>();

			for (var i = 0; i < pass.Length; i++)
			{ 
				// Each character must map to one code-page 1251 byte. r is that byte's offset from
				// 192.
				var r = Encoding.GetEncoding(1251).GetBytes(new[] { pass[i] }).First() - 192;

				var ot = publicKey[i] % Osnovanie;
				// Adding Osnovanie before the remainder keeps the result in 0..31 when r >= ot.
				// Example: character 208 with key byte 40 gives r = 16 and ot = 8, so (32 - 8 +
				// 16) % 32 = 8, which is byte 200. Encode is reversed only for pass bytes
				// 192..223.
				var beforEncode = (Osnovanie - ot + r) % Osnovanie;
				var c = (byte)((int)beforEncode + (96 * 2));
				bytes.Add((byte)c);
			}
			return bytes.ToArray();
		}
		 
		/// <summary>
		/// Получает имя владельца (CN) из субъекта сертификата
		/// </summary>
		/// <param name="cert"></param>
		/// <returns></returns>
		public static String CN(this X509Certificate2 cert)
		{
			// Commas and '=' inside a value also split it. The value is returned untrimmed.
			var commaParts = cert.Subject.Split(',');
			foreach (var part in commaParts)
			{
				var eqsParts = part.Split('=');
				for (var i = 0; i < eqsParts.Length; i++)
				{
					if (eqsParts[i].ToLower().Trim() == "cn" && i + 1 < eqsParts.Length)
					{
						return eqsParts[i + 1];
					}
				}
			}
			// The fallback is not empty, so GetShortTokenName still reaches its digit test with
			// it.
			return "ФИО НЕ ОПРЕДЕЛЕНО";
		}

		/// <summary>
		/// Получить 5-цифный код пользователя для вневшнего устройства
		/// </summary>
		/// <param name="certificate"></param>
		/// <returns></returns>
		public static int GetShortTokenName(this X509Certificate2 certificate)
		{
			if (certificate != null)
			{
				var fio = certificate.CN();
				if (!string.IsNullOrEmpty(fio))
				{
					// Padding to 15 keeps Substring(3, 5) from throwing on short names. For
					// example, "AB 12345" gives "12345".
					var code = fio.PadRight(15, ' ').Substring(3, 5);
					//если это все цифры
					if (code.ToCharArray().All(char.IsDigit))
					{
						return int.Parse(code);
					}
				}
			}

			// A null certificate, a missing code and a code of "00000" all give 0.
			return 0;
		}

		/// <summary>
		/// Получить код ean standart 
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		public static string EAN(this string code)
		{
			// The CRC is 0..63 and compresses to exactly two characters. For example, 50 gives
			// "18".
			var crc = Crc6.Compute(System.Text.Encoding.ASCII.GetBytes(code));
			var compress = DigitCompress.Compress(crc);
			return compress;
		}

		/// <summary>
		/// Encode and Decode must share this modulus.
		/// </summary>
		private static int Osnovanie = 32;
	}
}
