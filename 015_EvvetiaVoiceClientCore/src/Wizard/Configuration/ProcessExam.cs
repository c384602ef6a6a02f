using System.ComponentModel;

namespace Evvetia.Voice.Client.Core.Wizard.Configuration
{
	/// <summary>
	/// Exam stage; the Description attribute holds the Russian caption shown to users.
	/// </summary>
	public enum ProcessExam
	{
		[Description("Подготовка")]
		Preparation,
		[Description("Сдача экзамена")]
		Exam,
		/// <summary>
		/// Подготовка, в которой идет тестовая запись
		/// </summary>
		Test = Preparation
	}
}
