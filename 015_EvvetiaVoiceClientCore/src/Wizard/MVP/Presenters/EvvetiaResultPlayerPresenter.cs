/*
 * Shows a full-screen wizard step that lists the recorded answers of the selected Evvetia number
 * for playback. DisplayStep stops recording and reads the recorder's CurrentExam. It looks up the
 * recordings stored under that number, passes them to the view and stores the selected recording
 * device name in the current Evvetia info. Next writes an end-of-playback journal entry, sets the
 * status to TrainingFinished if needed and advances.
 */
using System.Linq;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Common.Infrastructure;
using System;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Core;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Datasource.Loggers;
using Evvetia.Extension;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public class EvvetiaResultPlayerPresenter : WizardPresenterBase<IEvvetiaResultPlayerView>
    {
        /// <summary>
        /// The recorder and the data service are injected through the constructor and kept for the
        /// presenter's lifetime.
        /// </summary>
        private readonly IExamRecorderImpl _examRecorderImpl;
        private readonly IEvvetiaDataService _evvetiaDataService;

        public EvvetiaResultPlayerPresenter(IVoiceDatasourceService datasource,
            IExamRecorderImpl examRecorderImpl,
            IEvvetiaDataService evvetiaDataService,
            ILogger logger,
            IEvvetiaResultPlayerView form) : base(datasource, logger, (IWizardView)form)
        {
            _examRecorderImpl = examRecorderImpl;
            _evvetiaDataService = evvetiaDataService;
            View.Next += View_Next;
        }

        public override string StepName { get { return "Прослушивание ответов"; } }
        public override string Description { get { return "Прослушайте Ваши ответы на задания"; } }
        public override bool FinishPrintIsVisible { get { return false; } }
        public override bool WizardButtonsIsVisible
        {
            get { return false; }
        }
        public override bool WizardHeaderIsVisible { get { return false; } }
        public override bool WizardBreadcumbIsVisible { get { return false; } }
        public override bool ShowInFullScreenMode { get { return true; } }

        public override void DisplayStep()
        {
            // Repair and StopRecord run before CurrentExam is read, so the exam is taken with
            // recording stopped.
            _examRecorderImpl.Repair();
            _examRecorderImpl.StopRecord();
            var exam = _examRecorderImpl.CurrentExam;
            try
            {
                // A null exam skips the view setup, but the device name below is still saved.
                if (exam != null)
                {
                    if (exam.Count == 0)
                    {
                        Logger.Info("Экзамен пуст");
                        // Returning here leaves the method, so for an empty exam the device name
                        // is not saved and base.DisplayStep does not run.
                        return;
                    }

                    // Recordings are keyed by the selected variant's Evvetia number, and the
                    // result is turned into a list for the view.
                    var person = exam[_evvetiaDataService.Container.SelectedVariant.EvvetiaRegistration.EvvetiaNumber];

                    View.InitStep(person.ToList());
                }

                var loggerEvvetia = Events.GetCurrentEvvetiaInfo();
                // This works only if GetCurrentEvvetiaInfo returns the same instance as loggerEvvetia;
                // otherwise the saved object lacks the device name.
                Events.GetCurrentEvvetiaInfo().DeviceName = _examRecorderImpl.GetSelectedDevice();
                Events.SaveEvvetiaInfo(loggerEvvetia);

            }
            catch (Exception ex)
            {
                // Any failure in the lookup or the save is logged, and the step is still displayed
                // by base.DisplayStep.
                Logger.Error(ex, true);
            }

            base.DisplayStep();
        }

        void View_Next()
        {
            // The journal save runs as a TaskPool work item, so advancing does not wait for it.
            TaskPool.WorkItem(() => Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.EndPlayRecord)));
            var evvetiaInfo = Events.GetCurrentEvvetiaInfo();
            // The status is changed and saved only if it is not already TrainingFinished; the log
            // line records the old and new status with their descriptions.
            if (evvetiaInfo.Status != EvvetiaInfoStatusEnum.TrainingFinished)
            {
                Logger.Debug(@"Изменен статус КИМ № {0} БР № {1} новый статус '{2}'({3}) старый статус '{4}'({5}) ",
                    evvetiaInfo.EvvetiaNumber,
                    evvetiaInfo.RegistrationNumber,
                    EvvetiaInfoStatusEnum.TrainingFinished.GetDescription(),
                    EvvetiaInfoStatusEnum.TrainingFinished,
                    evvetiaInfo.Status.GetDescription(),
                    evvetiaInfo.Status);

                evvetiaInfo.Status = EvvetiaInfoStatusEnum.TrainingFinished;
                Events.SaveEvvetiaInfo(evvetiaInfo);
            }
            ToNextStep();
        }
    }
}
