using System;
using Evvetia.Common.AutofacImpl;
using Evvetia.ValidationMessage;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    /// <summary>
    /// Интерфейс формы о загрузке ключа для шифрования персональных данных
    /// </summary>
    public interface IKeyUploadView : IWizardView, IAutoRegystry<IKeyUploadView>
    {
        /// <summary>
        /// Событие обработки алгоритма
        /// </summary>
        event Action<string> CheckKey;
        /// <summary>
        /// Обновление статуса загрузки ключа
        /// </summary>
        void RefreshKeyUploadStatus();
        /// <summary>
        /// Валидация формы
        /// </summary>
        /// <param name="showMessages"></param>
        /// <returns></returns>
        bool ValidateForm(bool showMessages);

        /// <summary>
        /// Returns 0 when no auditorium info is known. Callers treat any value of 0 or less as not
        /// filled.
        /// </summary>
        int GetAuditoriumCode();

        /// <summary>
        /// Paired with EndProcess around a long-running key operation.
        /// </summary>
        void StartProcess();

        void EndProcess();

        void SetAuditoriumEnable(bool enable);

        /// <summary>
        /// Shows the auditorium field only for a reserve station. Null exam info hides it.
        /// </summary>
        void RefreshAuditorium(ExamInfo examInfo);
    }
}
