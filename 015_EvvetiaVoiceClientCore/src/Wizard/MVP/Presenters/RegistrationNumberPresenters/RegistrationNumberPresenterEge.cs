/*
 * Handles the registration-form number entry step for this exam type. TryNext validates the form
 * and looks up the entered number with the current exam's keys. It then reuses or creates the
 * matching EvvetiaInfo record and copies the current volume and melody settings into it. It saves
 * the record and hands it to EvvetiaStatus. EvvetiaStatus journals the outcome, then either moves
 * the wizard with ToStep or shows a warning and stays. The two journal codes split the outcomes:
 * code 0 marks a failed or refused entry, and code 1 marks an entry whose status lets the wizard
 * move on.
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
    /// Registration form step for this exam type; it differs from the other variant in the lookup
    /// call and in copying volume and melody settings into the EVVETIA record.
    /// </summary>
    public class RegistrationNumberPresenterEge : RegistrationNumberPresenterBase
    {
        /// <summary>
        /// Read and cleared through AppStep.Step when the EvvetiaNumberGet status is routed.
        /// </summary>
        private readonly IConfigurator _configurator;
        /// <summary>
        /// Supplies the EvvetiaVolume and Volume copied into the record on every successful entry,
        /// whether the record is new or reused.
        /// </summary>
        private readonly IBackGroundMelodyConfiguration _backGroundMelodyConfiguration;
        /// <summary>
        /// Its Container does the number lookup and holds the SelectedVariant from which a new
        /// record takes its VariantCode.
        /// </summary>
        private readonly IEvvetiaDataService _evvetiaDataService;
        public override string StepName => "Номер бланка регистрации";
        public override string Title => "Ввод № БР";

        /// <summary>
        /// Passes WizardType.None to the base and keeps its own references to the configurator and
        /// both services for TryNext and EvvetiaStatus.
        /// </summary>
        public RegistrationNumberPresenterEge(
            IVoiceDatasourceService datasource,
            IConfigurator configurator,
            IBackGroundMelodyConfiguration backGroundMelodyConfiguration,
            IEvvetiaDataService evvetiaDataService,
            ILogger logger,
            IRegistrationNumberView view)
            : base(datasource, configurator, logger, view, WizardType.None)
        {
            _configurator = configurator;
            _backGroundMelodyConfiguration = backGroundMelodyConfiguration;
            _evvetiaDataService = evvetiaDataService;
        }

        /// <summary>
        /// Always returns false; navigation happens only through ToStep in EvvetiaStatus.
        /// </summary>
        public override bool TryNext()
        {
            // A failed validation leaves the step before any lookup, journal entry or record
            // change.
            if (!View.ValidateForm(true))
                return false;

            // The auditorium info supplies every key of the lookup below and the exam fields
            // copied into a new record.
            var examInfo = Events.GetAuditoriumInfo();
            
            // The lookup is keyed by the entered barcode together with the region code, subject
            // code, exam date and wave code of the current exam.
            var kinInfo = _evvetiaDataService.Container.FindVariant(this.View.Barcode, 
                examInfo.AuditoriumInfo.RegionCode, examInfo.SubjectCode.SubjectCode,
                examInfo.ExamDateDate, examInfo.WaveCode);

            if (kinInfo == null)
            {
                Logger.Info($"Введённый номер {this.View.Barcode} бланка регистрации не найден в базе номеров");
                // The failure is journaled with code 0 through TaskPool.WorkItem before the
                // warning is shown.
                TaskPool.WorkItem(
                    () => Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.BarcodeVerifide, code: 0,
                        notes: $"Введённый номер {View.Barcode} бланка регистрации не найден в базе номеров")));
                MessageBox.Show(CurrentView,
                    "Введённый номер бланка регистрации не найден в базе номеров.\nПроверьте правильность введённого номера и повторите попытку.\nЕсли Вы уверены, что номер введён правильно, сообщите об этом Организатору в аудитории.",
                    "Внимание", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                // Returning false keeps the user on this step to correct the number and try again.
                return false;
            }
            // The log records both numbers so that the form number can be traced to the EVVETIA it
            // resolved to.
            Logger.Info($"Введённый номер БР {View.Barcode}, номер КИМ {kinInfo.EvvetiaNumber}");

            // A successful lookup is also journaled with code 0 here; code 1 is written later by
            // EvvetiaStatus, and only for statuses that move the wizard on.
            TaskPool.WorkItem(
                () => Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.BarcodeVerifide, code: 0,
                    notes: $"Введённый номер БР {View.Barcode}, номер КИМ {kinInfo.EvvetiaNumber}")));
            
            // A record already saved under the same EVVETIA number is reused, so its earlier
            // status decides the route instead of a fresh start.
            var evvetiaInfo = Events.GetEvvetiaInfoItem(evvetia => evvetia.EvvetiaNumber == kinInfo.EvvetiaNumber);

            if (evvetiaInfo == null)
            {
                // A first entry builds the record from the exam info and the lookup result, but
                // takes VariantCode from the container's SelectedVariant. MelodyIndex becomes -1
                // when the exam mutes the melody: for example, MuteMelody true with MelodyIndex 3
                // stores -1, while MuteMelody false stores 3.
                evvetiaInfo = new EvvetiaInfo()
                {
                    ExamGlobalId = examInfo.ExamGlobalId,
                    ExamInfo = examInfo,
                    EvvetiaNumber = kinInfo.EvvetiaNumber,
                    RegistrationNumber = kinInfo.RegistrationNumber,
                    VariantCode = _evvetiaDataService.Container.SelectedVariant._selectedEvvetia.VariantCode,
                    Action = ActionEnum.EvvetiaNumberVerifide,
                    // Громкость КИМ тоже переносим исключительно в EvvetiaInfo, хоть 
                    // по смыслу стоило бы задавать на экзамен, обычное верхнеуровневое воззрение
                    // сочтёт это выдумыванием, отговоркой и конструированием решения, наверное,
                    // из-за большой любви к стандартным решениям. Пока делю
                    // громкость между двумя объектами примерно там же где буду делить
                    // ещё и БФМ
                    EvvetiaVolume = _backGroundMelodyConfiguration.EvvetiaVolume,
                    Volume = _backGroundMelodyConfiguration.Volume,
                    MelodyIndex = examInfo.MuteMelody ? -1 : examInfo.MelodyIndex
                };
                // Whatever status the freshly built record starts with, it is forced to
                // EvvetiaNumberGet, and the old and new values are logged.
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
            else
            {
                // A reused record keeps its status but takes the current volumes and melody index,
                // so settings changed since the last entry apply to it.
                evvetiaInfo.EvvetiaVolume = _backGroundMelodyConfiguration.EvvetiaVolume;
                evvetiaInfo.Volume = _backGroundMelodyConfiguration.Volume;
                evvetiaInfo.MelodyIndex = examInfo.MuteMelody ? -1 : examInfo.MelodyIndex;
            }
            // Only an interrupted exam resets to EvvetiaNumberGet, which allows it to be restarted.
            evvetiaInfo.Status = evvetiaInfo.Status == EvvetiaInfoStatusEnum.ExamInterrupted
                ? EvvetiaInfoStatusEnum.EvvetiaNumberGet
                : evvetiaInfo.Status;
            // The record is saved before routing, so it is stored, with any status reset, even
            // when EvvetiaStatus only shows a warning and stays.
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
            // A status without a case here does nothing and leaves the wizard on this step. When
            // the call comes from TryNext, ExamInterrupted has already been turned into
            // EvvetiaNumberGet.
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
                        // Clearing AppStep.Step before leaving makes the Step13 route happen only
                        // once; the next EvvetiaNumberGet entry goes to Step10.
                        _configurator.AppStep.Step = Configuration.TimeStep.None;
                        ToStep(WizardPresenterStepEnum.Step13);
                    }
                    else
                        ToStep(WizardPresenterStepEnum.Step10);
                    break;
                // A record with a received talon resumes at Step14, and a started one (the next
                // case) resumes at Step13; both are journaled with code 1.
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
                // An unfinished exam cannot be continued: it is journaled with code 0 and warned
                // about, and the wizard stays on this step.
                case EvvetiaInfoStatusEnum.ExamNotFinished:
                    TaskPool.WorkItem(
                        () =>
                            Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.BarcodeVerifide, code: 0,
                                notes: "Экзамен с введённым номером бланка регистрации начат, но незакончен. Продолжение сдачи экзамена невозможно.")));
                    MessageBox.Show(CurrentView,
                        "Экзамен с введённым номером бланка регистрации начат, но не закончен.\nПродолжение сдачи экзамена невозможно.\nЕсли Вы ошиблись при вводе номера бланка, то введите другой, либо обратитесь к организатору в аудитории.",
                        "Внимание",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                // A record blocked for printing goes to Step18 with no journal entry.
                case EvvetiaInfoStatusEnum.BlockedForPrinting:
                    ToStep(WizardPresenterStepEnum.Step18);
                    break;
                // A completed exam is refused the same way, and the user is asked for another
                // number.
                case EvvetiaInfoStatusEnum.ExamComplete:
                    TaskPool.WorkItem(
                        () =>
                            Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.BarcodeVerifide, code: 0,
                                notes: "Экзамен с введённым номером бланка регистрации завершён")));
                    MessageBox.Show(CurrentView,
                        "Экзамен с введённым номером бланка регистрации завершён.\nВведите другой номер бланка регистрации.",
                        "Внимание",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
            }
        }
    }
}
