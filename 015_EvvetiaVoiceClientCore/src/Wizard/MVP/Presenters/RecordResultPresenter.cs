/*
 * Handles the screen where the user judges a test recording. Accepting sets the test-record result
 * to true and moves to the RecordTest step. Rejecting sets it to false and sends the user back to
 * the RecordState step to record again.
 */
using System;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource;
using Evvetia.Common.Infrastructure;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public class RecordResultPresenter : WizardPresenterBase<IRecordResultView>
    {

        #region Properties

        public override String StepName => "Оценка качества записи";

        public override String Description => "Оценка качества записи аудиооборудования";


        public override bool WizardButtonsIsVisible => false;


        public override bool SettingsIsVisible => true;


        #endregion
        public RecordResultPresenter(IVoiceDatasourceService datasource, ILogger logger, Type form, WizardType wizardType)
            : base(datasource, logger, form, wizardType)
        {
            View.OnComplete += View_OnComplete;
            View.GoToRecord += View_GoToRecord;
        }

        /// <summary>
        /// Rejection path: the result is cleared before navigation, so the record screen opens with
        /// the test still counted as failed.
        /// </summary>
        private void View_GoToRecord()
        {
            Events.TestRecordComplete(false);
            ToStep(WizardPresenterStepEnum.RecordState);
        }

        /// <summary>
        /// Acceptance path: the result is stored before the wizard moves to RecordTest.
        /// </summary>
        private void View_OnComplete()
        {
            Events.TestRecordComplete(true);

            ToStep(WizardPresenterStepEnum.RecordTest);
        }
    }
}
