/*
 * Supplies the fixed Russian texts that the shared token, activation and exam-termination screens
 * show in the EGE build. All of them refer to the token of a ГЭК member, and every property
 * returns a constant string that depends on no state.
 */
using Evvetia.Voice.Client.Core.Core.Common;

namespace Evvetia.Voice.Client.Ege.UiCore
{
    public class UiManagerEge : IUIManager
    {
        public string TokenLabel => "Токен члена ГЭК";

        public string TokencheCkedText => "Токен члена ГЭК проверен успешно";

        public string TokenInoLabel => "Проверка выполняется в присутствии члена ГЭК";

        public string ActivateTokenLabel =>
            "Активируйте ключ доступа к ЭМ с помощью токена члена ГЭК. " +
            "После успешной активации ключа доступа нажмите \"Прочитать КИМ\" для чтения КИМ и начала экзамена.";

        public string RefreshTokenMessage
        {
            get
            {
                return "Подключите токен члена ГЭК и нажмите кнопку \"Обновить информацию о токене\"";
            }
        }

        /// <summary>
        /// Returns RefreshTokenMessage itself, so the export screen shows the same prompt; changing
        /// that text changes both.
        /// </summary>
        public string RefreshTokenOnExportMessage => RefreshTokenMessage;

        public string RemoveTokenMessage =>
            "Работа с токеном завершена, Вы можете извлечь токен члена ГЭК из компьютера";

        /// <summary>
        /// The Environment.NewLine between the parts puts the instruction to connect the token on
        /// its own line.
        /// </summary>
        public string TerminationExamForm => "Для нештатного завершения сдачи экзамена и перехода к экспорту ответов " +
                       "необходимо присутствие члена ГЭК." + System.Environment.NewLine +
                       "Подключите к компьютеру токен члена ГЭК и нажмите кнопку \"Обновить информацию о токене\"";

        public string TokenContextErrorMessage
        {
            get
            {
                return "Убедитесь в том, что Вы ввели правильный пароль к токену члена ГЭК.";
            }
        }
    }
}
