/*
 * Registration number step: Barcode holds the entered value, ClearForm resets the form for a
 * subject name, and the events start, continue or close the exam.
 */
using System;
using System.Windows.Forms;
using Evvetia.ValidationMessage;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    public interface IRegistrationNumberView : IWizardView
    {
        event Action OnStartExam;
        event Action Next;
        event Action CloseExam;
        void ClearForm(string subjectName);

        string Barcode { get; }
    }
}
