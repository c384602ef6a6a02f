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
    public partial interface IKeyUploadView : IWizardView, IAutoRegystry<IKeyUploadView>
    {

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


    }
}
