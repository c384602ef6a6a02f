/*
 * Handles number entry for this exam type by the same path as the Ege registration step. TryNext
 * validates the view, looks the number up with FindVariantMoscow using the current exam's keys,
 * and reuses or creates the matching EvvetiaInfo record. It saves the record and passes it to
 * EvvetiaStatus, which journals the outcome and either calls ToStep or warns and stays. Unlike the
 * Ege step, no volume or melody settings are copied into the record.
 */
using System.Windows.Forms;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using Evvetia.Extension;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.MVP.Presenters;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Loggers;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters.RegistrationNumberPresenters
{
    /// <summary>
    /// Number entry step for this exam type: the entered EVVETIA number is looked up, journaled, and
    /// routed by its recorded status.
    /// </summary>
    public class RegistrationNumberPresenterOge : RegistrationNumberPresenterBase
    {
        /// <summary>
        /// Read and cleared through AppStep.Step when the EvvetiaNumberGet status is routed.
        /// </summary>
        private readonly IConfigurator _configurator;
        /// <summary>
        /// Its Container performs the lookup and holds the SelectedVariant whose VariantCode a new
        /// record takes.
        /// </summary>
        private readonly IEvvetiaDataService _evvetiaDataService;
        public override string StepName => "Номер бланка регистрации";
        public override string Title => "Ввод номера КИМ";

        /// <summary>
        /// Passes WizardType.None to the base and keeps the configurator and data service for
        /// TryNext and EvvetiaStatus.
        /// </summary>
        public RegistrationNumberPresenterOge(
            IVoiceDatasourceService datasource,
            IConfigurator configurator,
            IEvvetiaDataService evvetiaDataService,
            ILogger logger,
            IRegistrationNumberView view)
            : base(datasource, configurator, logger, view, WizardType.None)
        {
            _configurator = configurator;
            _evvetiaDataService = evvetiaDataService;
        }

        /// <summary>
        /// Always returns false: the wizard never advances by itself, and any move happens through
        /// ToStep inside EvvetiaStatus.
        /// </summary>
        public override bool TryNext()
        {
            // A failed validation returns before any lookup or journal entry.
            if (!View.ValidateForm(true))
                return false;

            var examInfo = Events.GetAuditoriumInfo();

            // FindVariantMoscow takes the same five keys as the Ege step's FindVariant: the
            // entered number, region code, subject code, exam date and wave code.
            var kinInfo = _evvetiaDataService.Container.FindVariantMoscow(this.View.Barcode,
                examInfo.AuditoriumInfo.RegionCode, examInfo.SubjectCode.SubjectCode,
                examInfo.ExamDateDate, examInfo.WaveCode);

            if (kinInfo == null)
            {
                // A failed lookup is written both to the logger and, through TaskPool.WorkItem, to
                // the journal with code 0.
                Logger.Info($"Введённый номер КИМ {View.Barcode} не найден в базе номеров");
                TaskPool.WorkItem(
                    () => Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.BarcodeVerifide, code: 0,
                        notes: $"Введённый номер КИМ {View.Barcode} не найден в базе номеров")));
                // The dialog owner is the view cast to UserControl. This is the same object as
                // CurrentView whenever the base constructor received a UserControl that implements
                // the view interface.
                MessageBox.Show(View as UserControl,
                    "Введённый номер КИМ не найден в базе номеров.\nПроверьте правильность введённого номера и повторите попытку.\nЕсли Вы уверены, что номер введён правильно, сообщите об этом Организатору в аудитории.",
                    "Внимание", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                // Returning false keeps the user on this step to correct the number.
                return false;
            }

            // A successful lookup is journaled with code 0 but not written to the logger; code 1
            // follows in EvvetiaStatus only for statuses that move on.
            TaskPool.WorkItem(
                () => Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.BarcodeVerifide, code: 0,
                    notes: $"Введённый номер КИМ {View.Barcode}, номер КИМ {kinInfo.EvvetiaNumber}")));

            // Reuses a EVVETIA that was already recorded so that its earlier status decides the route.
            var evvetiaInfo = Events.GetEvvetiaInfoItem(evvetia => evvetia.EvvetiaNumber == kinInfo.EvvetiaNumber);

            if (evvetiaInfo == null)
            {
                // A new record is built from the exam info and lookup result, with VariantCode
                // from the container's SelectedVariant and no volume or melody fields; a reused
                // record is saved unchanged apart from the reset below.
                evvetiaInfo = new EvvetiaInfo()
                {
                    ExamGlobalId = examInfo.ExamGlobalId,
                    ExamInfo = examInfo,
                    EvvetiaNumber = kinInfo.EvvetiaNumber,
                    RegistrationNumber = kinInfo.RegistrationNumber,
                    VariantCode = _evvetiaDataService.Container.SelectedVariant._selectedEvvetia.VariantCode,
                    Action = ActionEnum.EvvetiaNumberVerifide
                };
                // A new record is forced into EvvetiaNumberGet and the change is logged.
                if (evvetiaInfo.Status != EvvetiaInfoStatusEnum.EvvetiaNumberGet)
                {
                    Logger.Debug("Изменен статус КИМ № {0} БР № {1} новый статус '{2}'({3}) старый статус '{4}'({5}) ",
                        evvetiaInfo.EvvetiaNumber,
                        evvetiaInfo.RegistrationNumber,
                        EvvetiaInfoStatusEnum.EvvetiaNumberGet.GetDescription(),
                        EvvetiaInfoStatusEnum.EvvetiaNumberGet,
                        evvetiaInfo.Status.GetDescription(),
                        evvetiaInfo.Status
                        );
                    evvetiaInfo.Status = EvvetiaInfoStatusEnum.EvvetiaNumberGet;
                }
            }
            // Only an interrupted exam is reset to EvvetiaNumberGet so it can be restarted; any
            // other status of a reused record is kept for routing.
            evvetiaInfo.Status = evvetiaInfo.Status == EvvetiaInfoStatusEnum.ExamInterrupted
                ? EvvetiaInfoStatusEnum.EvvetiaNumberGet
                : evvetiaInfo.Status;
            // Saving before routing keeps the stored status in step with the route taken,
            // including the cases that only warn.
            Events.SaveEvvetiaInfo(evvetiaInfo);
            EvvetiaStatus(evvetiaInfo);
            return false;
        }

        /// <summary>
        /// Выполняет действия в соответствии со статусом КИМ
        /// </summary>
        /// <param name="evvetiaInfo">информация о КИМ</param>
        protected override void EvvetiaStatus(EvvetiaInfo evvetiaInfo)
        {
            // A status without a case here does nothing and the wizard stays; when the call comes
            // from TryNext, ExamInterrupted has already become EvvetiaNumberGet.
            switch (evvetiaInfo.Status)
            {
                case EvvetiaInfoStatusEnum.EvvetiaNumberGet:
                    TaskPool.WorkItem(
                        () => Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.BarcodeVerifide, code: 1)));
                    // Если этап запустили специально(метод проверки активности хэндлера будит этот этап), то он будет автоматически закрыт по окончанию 
                    // данного цикла - необходимо перейти на этап 13 или 10, в зависимости от настроек - если какие-либо настройки отключены - 
                    // переходим на 13 - см. #SPECIALSTEP в WizardControl
                    if (_configurator.AppStep.Step == Configuration.TimeStep.Verifide)
                    {
                        // Clearing AppStep.Step first makes the Step13 route happen once; later
                        // EvvetiaNumberGet entries go to Step10.
                        _configurator.AppStep.Step = Configuration.TimeStep.None;
                        ToStep(WizardPresenterStepEnum.Step13);
                    }
                    else
                        ToStep(WizardPresenterStepEnum.Step10);
                    break;
                // A record with a received talon resumes at Step14, and a started one (the next
                // case) at Step13; both are journaled with code 1.
                case EvvetiaInfoStatusEnum.EvvetiaNumberTalonGet:
                    TaskPool.WorkItem(
                        () => Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.BarcodeVerifide, code: 1)));
                    ToStep(WizardPresenterStepEnum.Step14);
                    break;
                case EvvetiaInfoStatusEnum.EvvetiaNumberStarted:
                    TaskPool.WorkItem(
                        () => Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.BarcodeVerifide, code: 1)));
                    ToStep(WizardPresenterStepEnum.Step13);
                    break;
                // An unfinished exam is journaled with code 0 and warned about, and the wizard
                // stays on this step.
                case EvvetiaInfoStatusEnum.ExamNotFinished:
                    TaskPool.WorkItem(
                        () =>
                            Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.BarcodeVerifide, code: 0,
                                notes: "Экзамен с введённым номером бланка регистрации начат, но незакончен. Продолжение сдачи экзамена невозможно.")));
                    MessageBox.Show(CurrentView,
                        "Экзамен с введённым номером КИМ начат, но не закончен.\nПродолжение сдачи экзамена невозможно.\nЕсли Вы ошиблись при вводе номера КИМ, то введите другой, либо обратитесь к организатору в аудитории.",
                        "Внимание",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                // A record blocked for printing goes to Step18 with no journal entry.
                case EvvetiaInfoStatusEnum.BlockedForPrinting:
                    ToStep(WizardPresenterStepEnum.Step18);
                    break;
                // A completed exam is refused with code 0 and a request for another number.
                case EvvetiaInfoStatusEnum.ExamComplete:
                    TaskPool.WorkItem(
                        () =>
                            Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.BarcodeVerifide, code: 0,
                                notes: "Экзамен с введённым номером бланка регистрации завершён")));
                    MessageBox.Show(CurrentView,
                        "Экзамен с введённым номером КИМ завершён.\nВведите другой номер КИМ.",
                        "Внимание",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
            }
        }
    }
}
