using System;
using System.ComponentModel;

namespace Data.Transfer.Enities
{
	/// <summary>
	/// Типы оборота
	/// </summary>
	[Flags]
	public enum BackSideType
	{
		/// <summary>
		/// Неопределено
		/// </summary>
		[Description("Неопределено")]
		Undefine = 0,
		/// <summary>
		/// Оборотная сторона осн
		/// </summary>
		[Description("Оборотная сторона осн")]
		BackSideMain = 1,
		/// <summary>
		/// Оборотная сторона доп
		/// </summary>
		[Description("Оборотная сторона доп")]
		BackSideDop = 2,
		/// <summary>
		/// (продолжение)
		/// </summary>
		[Description("(продолжение)")]
		BackSide = 4

	}
}
