/*
 * Closes the exam for the current candidate. On display it stamps the current EVVETIA record with
 * the ExamEnd action and saves it before the base display runs. The view then offers two exits.
 * One goes to the next registration number; the other journals the export screen and leaves the
 * flow. Both clear the active EVVETIA number in the journal through TaskPool and change step
 * without waiting for that write.
 */
using System;

using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Loggers;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public class FinishPresenter : WizardPresenterBase<IFinishView>
    {
        /// <inheritdoc />
        public override string StepName
        {
            get { return "Экзамен завершен"; }
        }

        public override bool FinishPrintIsVisible
        {
            get { return false; }
        }

        public override bool WizardButtonsIsVisible
        {
            get { return false; }
        }

        public override bool WizardHeaderIsVisible
        {
            get { return false; }
        }

        public override bool WizardBreadcumbIsVisible
        {
            get { return false; }
        }

        public override bool ShowInFullScreenMode
        {
            get { return true; }
        }

        public FinishPresenter(IVoiceDatasourceService datasource, ILogger logger, IFinishView form) : base(datasource, logger, form, WizardType.None)
        {
            View.ToNextRegistrationNumber += View_ToNextRegistrationNumber;
            View.ToExportResult += View_ToExportResult;
        }

        public override void DisplayStep()
        {
            // The record is read, changed and saved back, so the ExamEnd action is stored before
            // the view is shown.
            var ki = Core.Loggers.Events.GetCurrentEvvetiaInfo();
            ki.Action = ActionEnum.ExamEnd;
            Core.Loggers.Events.SaveEvvetiaInfo(ki);
            base.DisplayStep();
        }

        private void View_ToNextRegistrationNumber()
        {
            // Clearing the active EVVETIA number runs in the background, so the step change below does
            // not wait for the journal write.
            TaskPool.WorkItem(() => { Datasource.SaveJournalActiveEvvetiaNumber(null, null); });
            // Leads to the next-session step so another registration number can be processed.
            ToStep(WizardPresenterStepEnum.WorkCompliteSessionNext);
        }

        /// <summary>
        /// Journals the move to the export screen and clears the active EVVETIA number off the UI
        /// thread, then leaves the candidate flow.
        /// </summary>
        private void View_ToExportResult()
        {
            TaskPool.WorkItem(() =>
            {
                Datasource.SaveJournal(ActionEnum.ExportScreen.Set());
                Datasource.SaveJournalActiveEvvetiaNumber(null, null);
            });
            // Step None is requested right after the background work is handed off, not after it
            // finishes.
            ToStep(WizardPresenterStepEnum.None);
        }
    }
}
