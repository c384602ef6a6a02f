/*
 * Runs the Organizator wizard start step that loads Evvetia data from an encrypted archive and
 * then moves to the Staff step. OnReadEvvetia decrypts the archive on a worker task, from the
 * CD-ROM or the app-data source chosen by the auditorium info. Each entry is then validated and
 * converted into the shared IEvvetiaDataService container. Validator messages and read errors are
 * added as nodes to the view's tree. OnStart sets the Organizator-started flag, which is also what
 * IsStepCompleted reports.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Creator;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.ValidationMessage;
using Evvetia.ValidationMessage.Enums;
using Evvetia.Entities.Entity;
using Evvetia.Common.Infrastructure;
using Evvetia.Creator.ReadWriteCryptoEvvetia;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Core;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Datasource.Loggers;
using Evvetia.Extension;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public class OrganisatorReadEvvetiaZipStartupPresenter : WizardPresenterBase<IOrganisatorReadEvvetiaZipStartupView>
    {
        private readonly IEvvetiaCreator _voiceEvvetiaCreator;
        private readonly ICryptoEvvetiaCreator _cryptoEvvetiaCreator;
        private readonly IEvvetiaValidatorService _validatorService;
        /// <summary>
        /// Archive sources for the two EvvetiaSourceType values; each exposes DecryptProccess,
        /// which returns a DecryptEvvetiaState.
        /// </summary>
        private readonly CdRomUtilEvvetiaArchived _cdRomUtilEvvetiaArchived;
        private readonly AppDataEvvetiaArchived _appDataEvvetiaArchived;

        public OrganisatorReadEvvetiaZipStartupPresenter(IVoiceDatasourceService datasource,
            IEvvetiaCreator voiceEvvetiaCreator,
            ICryptoEvvetiaCreator cryptoEvvetiaCreator,
            IEvvetiaValidatorService validatorService,
            ILogger logger,
            CdRomUtilEvvetiaArchived cdRomUtilEvvetiaArchived,
            AppDataEvvetiaArchived appDataEvvetiaArchived,
            IOrganisatorReadEvvetiaZipStartupView form) : base(datasource, logger, (IWizardView)form, WizardType.Organizator)
        {
            _voiceEvvetiaCreator = voiceEvvetiaCreator;
            _cryptoEvvetiaCreator = cryptoEvvetiaCreator;
            _validatorService = validatorService;
            _cdRomUtilEvvetiaArchived = cdRomUtilEvvetiaArchived;
            _appDataEvvetiaArchived = appDataEvvetiaArchived;
            View.OnStart += StartOrganizatorArm;


            View.OnReadEvvetia += View_OnReadEvvetia;
            View.Next += View_OnComplete;
            View.Back += View_Back;
            _validatorService.Message += _validatorService_Message;

        }

        /// <summary>
        /// Only the message text reaches the view; the rule result, the flag and the DataError are
        /// not used.
        /// </summary>
        void _validatorService_Message(string message, CheckRuleResult checkRuleResult, bool isEvvetia, DataError dataError)
        {
            View.AddNode(message);
        }

        public override string StepName
        {
            get { return ""; }
        }
        public override string Title
        {
            get { return "Запуск АРМ Организатора"; }
        }

        public override bool WizardBreadcumbIsVisible
        {
            get { return false; }
        }

        public override bool WizardButtonsIsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Состояние завершения прохождения текущего меню
        /// </summary>
        public override bool IsStepCompleted
        {
            // Reads the shared flag set in StartOrganizatorArm, so the step counts as completed
            // once the Organizator has been started.
            get { return Events.IsOrganizatorStarted; }
        }
        public override void DisplayStep()
        {
            View.SetupView();
            base.DisplayStep();
        }

        private void View_Back()
        {
            ToBackStep();
        }

        private Task<DecryptEvvetiaState> ReadEvvetiaFromCd()
        {
            // Decryption runs on a Task.Factory task, so the caller returns before the archive is
            // read.
            return Task.Factory.StartNew(() => _cdRomUtilEvvetiaArchived.DecryptProccess());
        }

        private Task<DecryptEvvetiaState> ReadEvvetiaFromAppData()
        {
            return Task.Factory.StartNew(() => _appDataEvvetiaArchived.DecryptProccess());
        }

        private void View_OnReadEvvetia()
        {
            // The source comes from the boolean EvvetiaSourceIsAppData, so only CdRom or AppData
            // reach the switch below.
            var sourceType = Events.GetAuditoriumInfo().EvvetiaSourceIsAppData ? EvvetiaSourceType.AppData : EvvetiaSourceType.CdRom;
            Logger.Info(string.Format("[Загрузка КИМ] - Источник КИМ: {0}", sourceType.GetDescription()));
            Task<DecryptEvvetiaState> readEvvetia;
            switch (sourceType)
            {
                case EvvetiaSourceType.CdRom:
                    readEvvetia = ReadEvvetiaFromCd();
                    break;
                case EvvetiaSourceType.AppData:
                    readEvvetia = ReadEvvetiaFromAppData();
                    break;
                default:
                    throw new InvalidOperationException("Не указан источник загрузки КИМ");
            }
            // The continuation runs once decryption finishes; view calls inside it go through
            // AppManager.Instance.Invoke instead of being made directly.
            readEvvetia.ContinueWith(((evvetia) =>
            {
                AppManager.Instance.Invoke(() =>
                {
                    // The tree is shown and cleared before any outcome is reported in it.
                    View.TreeVisual(true);
                    View.TreeClear();
                });
                // A null collection is logged as a count of 0.
                Logger.Debug("[Загрузка КИМ] - Результат чтения Архива КИМ: {0}, кол-во КИМ в архиве: {1}", evvetia.Result.State, evvetia.Result.Collection != null ? evvetia.Result.Collection.Count : 0);
                // Loading proceeds only on Success with a non-empty collection; Success with a
                // null or empty collection goes to the else branch, where no state check matches
                // and only BreakThread() runs.
                if (evvetia.Result.State == EvvetiaArchiveState.Success && evvetia.Result.Collection != null && evvetia.Result.Collection.Any())
                {
                    // The container is cleared once before the loop, so entries added before a
                    // later failure stay in it after the early return.
                    AutofacBuilder.Get<IEvvetiaDataService>().Container.Clear();
                    foreach (var evvetiaDataCollection in evvetia.Result.Collection)
                    {
                        try
                        {
                            foreach (var cryptoKimsd in evvetiaDataCollection.Value)
                            {
                                var cryptoEvvetia = _cryptoEvvetiaCreator.ReadCryptoEvvetia(cryptoKimsd);
                                // Entries whose header fails ValidateOG are skipped without
                                // stopping the loop.
                                if (_validatorService.ValidateOG(((CryptoEvvetiaHeader)cryptoEvvetia).EvvetiaHeader))
                                {
                                    AutofacBuilder.Get<IEvvetiaDataService>().Container.Add(_voiceEvvetiaCreator.ReadEvvetia(cryptoEvvetia.EncryptedEvvetia));
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // An exception in any collection stops the whole load: the view's
                            // BreakThread is called and the message with code 306 is added to the
                            // tree.
                            AppManager.Instance.Invoke(() =>
                            {
                                View.BreakThread();
                                var message = EvvetiaValidatorMessage.GetByCode(306).ToString();
                                View.AddNode(message);
                            });
                            return;
                        }
                    }
                    AppManager.Instance.Invoke(() =>
                    {
                        // Moves to Staff when at least one entry passed validation, and calls
                        // BreakThread(true) when every entry was rejected.
                        if (!AutofacBuilder.Get<IEvvetiaDataService>().Container.IsEmpty)
                        {
                            ToStep(WizardPresenterStepEnum.Staff);
                        }
                        else
                            View.BreakThread(true);
                    });
                }
                else
                {
                    AppManager.Instance.Invoke(() =>
                    {
                        View.BreakThread();
                        // Each failure state maps to one validator message; for example,
                        // BadPassword is reported as NotExistStructFolder.
                        if (evvetia.Result.State == EvvetiaArchiveState.BadPassword)
                        {
                            View.AddNode(EvvetiaValidatorMessage.GetByCode(ValidatorMessageTypes.NotExistStructFolder));
                            return;
                        }
                        if (evvetia.Result.State == EvvetiaArchiveState.NoFiles)
                        {
                            View.AddNode(EvvetiaValidatorMessage.GetByCode(ValidatorMessageTypes.NotExistValidFiles));
                            return;
                        }
                        if (evvetia.Result.State == EvvetiaArchiveState.Error)
                        {
                            View.AddNode(EvvetiaValidatorMessage.GetByCode(ValidatorMessageTypes.ErrorRawMedia));
                            return;
                        }
                        if (evvetia.Result.State == EvvetiaArchiveState.NotExistStorage)
                        {
                            View.AddNode(EvvetiaValidatorMessage.GetByCode(ValidatorMessageTypes.NotExistMediaStorageId));
                        }
                    });
                }
            })

                );
        }

        /// <summary>
        /// Next goes to the Staff step only when the form validates.
        /// </summary>
        private void View_OnComplete()
        {
            if (View.ValidateForm())
                ToStep(WizardPresenterStepEnum.Staff);
        }

        /// <summary>
        /// Sets the shared started flag first, so IsStepCompleted becomes true, queues the journal
        /// save through EnvironmentService.AsyncRun and then advances.
        /// </summary>
        private void StartOrganizatorArm()
        {
            Events.IsOrganizatorStarted = true;
            EnvironmentService.AsyncRun(() => Datasource.SaveJournal(LoggerLournalExtensions.Set(global::Evvetia.Common.Infrastructure.Enums.ActionEnum.StartOrginazator)));
            ToNextStep();
        }

    }
}
