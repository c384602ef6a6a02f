/*
 * Shows the general exam instruction for the auditorium's subject as a full-screen step with the
 * wizard buttons, header, breadcrumb and print hidden. DisplayStep reads the subject code from the
 * auditorium info and fetches the instruction text from the demo service. A missing or failing
 * instruction produces an error box and a log entry, but the step is journaled as shown either
 * way. On Next the presenter journals the close, moves the current EVVETIA record to Exam status
 * if needed, and advances to the next step through the view. Journal writes go through TaskPool
 * rather than running inline.
 */
using System;

using Evvetia.Common.Extensions;

using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Loggers;
using System.Windows.Forms;

using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Extension;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public class EvvetiaInstructionsPresenter : WizardPresenterBase<IEvvetiaInstructionsView>
    {
        /// <summary>
        /// Source of the instruction text, looked up by subject code.
        /// </summary>
        private readonly IDemoEvvetiaService _demoEvvetiaService;

        public EvvetiaInstructionsPresenter(IVoiceDatasourceService datasource, IDemoEvvetiaService demoEvvetiaService, ILogger logger, IEvvetiaInstructionsView form) : base(datasource, logger, form, WizardType.None)
        {
            _demoEvvetiaService = demoEvvetiaService;
            // Subscribed once in the constructor, so every Next raised by this view for the
            // presenter's lifetime reaches View_Next.
            View.Next += View_Next;
        }

        public override void DisplayStep()
        {
            // Only the subject code is used from the auditorium info, as the key for the
            // instruction lookup.
            var ei = Core.Loggers.Events.GetAuditoriumInfo();

            var message = _demoEvvetiaService.GetInstruction(ei.SubjectCode.SubjectCode);

            // Null and zero-length results are both treated as missing, and in that case the view
            // never receives a page.
            if (message == null || message.Length == 0)
            {
                MessageBox.Show(CurrentView, "Инструкция отсутствует", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error("Инструкция отсутствует", true);
            }
            else
            {
                // An exception from setting the flag or from ShowPage lands in the catch and is
                // reported to the user as a missing or damaged instruction.
                try
                {
                    View.IsOvz = Core.VersionConfiguration.VersionConfiguration.IsOvz;
                    View.ShowPage(message);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(CurrentView, "Инструкция отсутствует или повреждена", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.Error(ex, true);
                }
            }
            // Runs after both branches, so InstructionShow is journaled even when no instruction
            // could be shown.
            Log(ActionEnum.InstructionShow);
        }

        private void Log(ActionEnum action)
        {
            // The journal write runs through TaskPool.WorkItem, so the caller does not wait for
            // Datasource.SaveJournal.
            TaskPool.WorkItem(() => { Datasource.SaveJournal(action.Set()); });
        }

        /// <summary>
        /// Moves the current EVVETIA to Exam status before leaving, logging the change and saving only
        /// when the status differs.
        /// </summary>
        private void View_Next()
        {
            // Logged before the status check, so every Next press is journaled whether or not the
            // status changes.
            Log(ActionEnum.InstructionClosed);

            var ki = Core.Loggers.Events.GetCurrentEvvetiaInfo();
            // A record already in Exam status is left alone, so pressing Next again neither logs a
            // change nor saves the record.
            if(ki.Status != EvvetiaInfoStatusEnum.Exam)
            {
                // Logs the new and old status both as a description and as the raw enum value.
                Logger.Debug("Изменен статус КИМ № {0} БР № {1} новый статус '{2}'({3}) старый статус '{4}'({5}) ", ki.EvvetiaNumber, ki.RegistrationNumber, 
                    EvvetiaInfoStatusEnum.Exam.GetDescription(), EvvetiaInfoStatusEnum.Exam, ki.Status.GetDescription(), ki.Status);

                ki.Status = EvvetiaInfoStatusEnum.Exam;
                Core.Loggers.Events.SaveEvvetiaInfo(ki);
            }
            // ToNextStep is run through the view's DoInvoke rather than called directly.
            CurrentView.DoInvoke(ToNextStep);
        }

        public override string StepName { get { return "Инструкция"; } }

        /// <inheritdoc />
        public override string Description
        {
            get { return "Общая инструкция по проведению экзамена"; }
        }

        /// <inheritdoc />
        public override bool FinishPrintIsVisible
        {
            get { return false; }
        }

        /// <inheritdoc />
        public override bool WizardButtonsIsVisible
        {
            get { return false; }
        }

        /// <inheritdoc />
        public override bool WizardHeaderIsVisible
        {
            get { return false; }
        }

        /// <inheritdoc />
        public override bool WizardBreadcumbIsVisible
        {
            get { return false; }
        }

        /// <inheritdoc />
        public override bool ShowInFullScreenMode
        {
            get { return true; }
        }
    }
}
