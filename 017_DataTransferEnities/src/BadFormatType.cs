using System;
using System.ComponentModel;

namespace Data.Transfer.Enities
{
	/// <summary>
	/// Типы ошибок
	/// </summary>
	[Flags]
	public enum BadFormatType
	{
		/// <summary>
		/// HasFlag(None) is true for every value, so test None with equality. Value 8 is
		/// unassigned.
		/// </summary>
		None = 0,
		/// <summary>
		/// Нарушена геометрия
		/// </summary>
		[Description("Нарушена геометрия")]
		WrongGeometry = 1,

		/// <summary>
		/// Не определен QR
		/// </summary>
		[Description("Не определен QR")]
		QrNotFound = 2,

		/// <summary>
		/// Не определен один или более ШК
		/// </summary>
		[Description("Не определен один или более ШК")]
		EanNotFound = 4,

		/// <summary>
		/// Бланки другой станции
		/// </summary>
		[Description("Бланки другой станции")]
		OtherStation = 16,

		/// <summary>
		/// Качество изображения не соответствует 300dpi
		/// </summary>
		[Description("Качество изображения не соответствует 300dpi")]
		Not300Dpi = 32,

		/// <summary>
		/// Изображение не соответствует формату А4
		/// </summary>
		[Description("Изображение не соответствует формату А4")]
		NotA4Size = 64,

		/// <summary>
		/// Ошибка распознавания
		/// </summary>
		[Description("Ошибка распознавания")] RecognitionError = 128,

		/// <summary>
		/// Геометрия | Не определен QR | Не определен один или более ШК | Качество изображения не соответствует 300dpi | Изображение не соответствует формату А4
		/// </summary>
		ImageNotifications = WrongGeometry | QrNotFound | EanNotFound | Not300Dpi | NotA4Size

	}
}
