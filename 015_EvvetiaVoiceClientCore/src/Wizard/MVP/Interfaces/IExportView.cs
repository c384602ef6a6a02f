/*
 * Export step. For a chosen drive it raises events to check works and to export, shows a report
 * and clears check results; OnSaveErrors passes a set of ExpotExamItem with a string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    public interface IExportView : IWizardView
    {
        event Action OnBack;

        event Action<DriveInfo> OnCheckWorks;

        event Action<DriveInfo> OnExport;

        event Action<IEnumerable<ExpotExamItem>, string> OnSaveErrors;

        bool DisableCheckExport { get; }

        /// <summary>
        /// Each report entry maps a triple of strings to a bool result, shown for the given drive
        /// and exam.
        /// </summary>
        void Report(DriveInfo drive, IEnumerable<KeyValuePair<Tuple<string, string, string>, bool>> source, ExamInfo exam);

        void ResetCheckResults();

        void ResetSkipCheckWorks();

        void ClearCheckTokenStatus();

        void SetCertPackageState(bool isLoaded);

        void SetTokenPanelVisible(bool visible);
    }
}
