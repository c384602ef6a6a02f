/*
 * Auditorium edit dialog: SetExam loads the exam, GetCode and GetNumberAuditorium read the input,
 * and OnEdit reports the edit.
 */
using System;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.Dialogs.MVP
{
    public interface IAuditoriumEdit
    {
        event Action OnEdit;

        string GetCode();

        string GetNumberAuditorium();

        void SetExam(ExamInfo exam);

        void Dialog();

        void Close();
    }
}
