/*
 * ГИА-9 wording of the interface texts. Compared with the EGE set, it asks only for the computer
 * and auditorium numbers and exports without a token, while both confirmations still mention a ГЭК
 * member.
 */
namespace Evvetia.Voice.Client.Core.Core.VersionConfiguration.ApplicationTechnologyText
{
    public class ApplicationTextOge : IApplicationText
    {
        public string ApplicationName => $"Станция записи ответов (ГИА-9).";
        public string AuditoriumInfoDescription =>
            @"Необходимо ввести № компьютера и № аудитории, а также выбрать этап, предмет и дату экзамена.";
        /// <summary>
        /// The line break inside this verbatim literal is part of the displayed text.
        /// </summary>
        public string AuditoriumInfoText =>
            @"Введите сведения о расположении рабочего места участника экзамена (для резервной 
станции № аудитории указывается на этапе загрузки ключа доступа к ЭМ):";
        public string ExportViewDescription => @"Выполните экспорт пакета с ответами участников экзамена.";
        /// <summary>
        /// Uses the same resource as ApplicationTextOmege, so editing it changes both sets.
        /// </summary>
        public string RecordWriteViewInfo => Properties.Resources.OGE_RecordWriteView_Info;
        public string RegNumberViewTitle => "Основной государственный экзамен";
        public string RegNumberViewActionText => "Введите номер вашего бланка регистрации";
        /// <summary>
        /// Refers to task 2, where the EGE set names task 3.
        /// </summary>
        public string VolumeLevelViewInfoText => "Вопросы задания №2 записаны в виде аудиофайлов.";
        public string GoToExportConfirmation =>
            @"Экспорт пакета с ответами участников выполняется после сохранения на флеш-накопитель ответов участников со всех станций в аудитории в присутствии члена ГЭК.
Перейти к экспорту пакета с ответами участников?";
        public string ExportConfirmationText =>
            @"Вы подтверждаете, что проверка флеш-накопителя с ответами участников была произведена в присутствии члена ГЭК и экспорт может быть выполнен?";
    }
}
