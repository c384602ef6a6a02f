/*
 * Drives the pre-exam checks step of the wizard as a status table. Each row shows one check:
 * system date, internet package, EVVETIA source (CD-ROM drive or AppData folder), audio setup,
 * test record, EVVETIA display, activation-code report, certificate package, token and passport.
 * Most button clicks only set a row to Find and raise an event. A presenter does the work and
 * calls back through the public Refresh*, Set* and SwitchFullPackageToState methods, often from
 * pool threads, so those methods marshal through DoInvoke, BeginInvoke or
 * AppManager.Instance.Invoke. The shared state is the auditorium info read and saved through
 * Core.Loggers.Events, plus the ImageType held by each status picture box. LockedProtocol reads
 * those picture boxes to enable the passport button, and ValidateForm reads the info to decide
 * whether the step is complete.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Evvetia.Common;
using Evvetia.Common.Configurations;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using Evvetia.Crypto.Interfaces;
using Evvetia.Extension;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Properties;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Loggers;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure;
using AnswerState = Evvetia.Voice.Datasource.Data.AnswerState;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.View
{
    public partial class TechRequirementsView : WizardViewBase, ICheckRequirementsView
    {
        #region Fields
        /// <summary>
        /// Services passed to the constructor and kept for the life of the view.
        /// </summary>
        private readonly IConfigurator _configurator;
        private readonly IVoiceDatasourceService _datasource;
        private readonly ICryptoHelper _cryptoHelper;
        private readonly ICryptoService _cryptoService;
        private readonly ILogger _logger;
        /// <summary>
        /// Format used by RunTicker. The placeholder renders the current time as
        /// day.month.four-digit-year followed by 24-hour hours, minutes and seconds.
        /// </summary>
        private const string CheckTimeText = "Подтвердите корректность текущего системного времени: {0:dd.MM.yyyy HH:mm:ss}";
        private const string CheckRecordMessage = "Не пройдена проверка записи.";
        private  const string NoCdRomFoundMessage = "Привод CD-ROM не найден. Подключите привод CD-ROM и нажмите кнопку \"Проверить\"";
        private const string NoTokenFoundMessage = "Токен члена ГЭК не найден. Убедитесь, что токен вставлен в работающий\n USB-порт и опознан операционной системой. На токене должен гореть светодиод.";
        private readonly System.Threading.Timer _titleTimer;
        /// <summary>
        /// Holds the CD-ROM table row while SetCdRomEnable has it removed. Null means the row is in
        /// the table.
        /// </summary>
        private Row _cdrow;
        /// <summary>
        /// Holds the internet-package table row while SetFullPackageEnable has it removed. Null
        /// means the row is in the table.
        /// </summary>
        private Row _fullPackage;
        /// <summary>
        /// Backing field for UseCsp. The ValidateForm, LockedProtocol, ConfigureDriverBlock and
        /// btn_CheckCrypto_Click branches all read it.
        /// </summary>
        private bool _useCsp;
        /// <summary>
        /// Result of the token test. Both null and false count as not passed, in ValidateForm and
        /// in RefreshTokenState.
        /// </summary>
        public bool? CspChecked { get; set; }
        private readonly string NoToken = "Подключите токен к компьютеру, дождитесь когда он будет опознан операционной системой и нажмите \"Проверить\".";
        /// <summary>
        /// IsRegion returns false for any region code in this list.
        /// </summary>
        private readonly List<int> _notRegionsCodes = new List<int>{77,50};
        

        #endregion

        #region Events

        /// <summary>
        /// Each event starts with an empty handler, so raising it without a subscriber does not
        /// throw.
        /// </summary>
        public event Action OnCheckCdRom = () => { };
        public event Action OnCheckRecord = () => { };
        public event Action OnShowDemo = () => { };
        public event Action OnRefreshEvvetiaShowCheck = () => { };
        public event Action OnRefreshSystemDateState = () => { };
        public event Action OnTestCrypto = () => { };
        public event Action OnSavePassort = () => { };
        public event Action<string> OnSelectCdRom = (a) => { };
        public event Action OnRefreshCdRomState = () => { };
        /// <summary>
        /// Arguments are the exam date, the subject and a region code. btn_CheckCdRom_Click passes
        /// null for the region when WaveCode is 90 or more.
        /// </summary>
        public event Action<DateTime, Subject,int?> OnCopyEvvetiaArchive = (a, b,c) => { };
        public event Action OnRefreshRecordCheck = () => { };
        public event Action OnGenerateActivationCode = () => { };
        public event Action<string> OnStoreActivationCode = (a) => { };
        public event Action OnAudioDeviceSetup = () => { };
        public event Action<AnswerState> OnAnswerState = (a) => { };
        public event Action OnLoadFullPackage = () => { };
        public event Action<bool> OnSystemDateStateChange = (a) => { };
        #endregion
        /// <summary>
        /// Lock taken with Monitor.TryEnter in btn_CheckCrypto_Click. A second token test that
        /// starts while one is running skips its work instead of waiting.
        /// </summary>
        private readonly object _btLocker = new object();

        /// <summary>
        /// Stores the services, builds the designer controls, sets the initial visibility of the
        /// CD-ROM and container labels, and hooks VisibleChanged and Disposed. InitializeComponent
        /// must run before any control is touched.
        /// </summary>
        public TechRequirementsView(IConfigurator configurator, IVoiceDatasourceService datasource,
            ICryptoHelper cryptoHelper, ICryptoService cryptoService, IUIManager uiMamager, ILogger logger)
        {
            _configurator = configurator;
            _datasource = datasource;
            _cryptoHelper = cryptoHelper;
            _cryptoService = cryptoService;
            _logger = logger;
            InitializeComponent();
            lbl_SelectContainerText.Visible = true;
            lbl_CdRomMessage.Visible = true;
            lbCdRomMessageError.Visible = false;
            comboBoxCdRom.Visible = false;
            // Writes the current time into the date prompt once. Nothing here repeats it.
            RunTicker();
            // Runs on every show and hide of the view.
            VisibleChanged += (s, e) =>
            {
                var examInfo = Core.Loggers.Events.GetAuditoriumInfo();
                // Reverses the Enabled = false set by bt_CheckRecord_Click, so the view is usable
                // again when it is shown.
                this.Enabled = true;
                lbl_SelectContainerText.Visible = false;
                // The CD-ROM button is red only when auditorium info exists and the EVVETIA source
                // is not AppData. If the info is null it is transparent.
                btn_CheckCdRom.BorderColor = examInfo != null && !examInfo.EvvetiaSourceIsAppData
                    ? Color.Red
                    : Color.Transparent;
                comboBoxCdRom.Visible = false;
            };
            // Disposing the view also disposes the timer through StopTicker.
            Disposed += delegate(object sender, EventArgs args)
            {
                StopTicker();
            };
            SetDoubleBuffered(tablePanel);
            // Token row texts come from the UI manager instead of the designer defaults.
            lbl_CryptoInfo.Text = uiMamager.TokenLabel;
            lbl_CheckCryptoError.Text = uiMamager.TokenInoLabel;
        }

        /// <summary>
        /// Turns on double buffering for a control whose DoubleBuffered property is not public. It
        /// does nothing in a remote desktop session, as reported by
        /// SystemInformation.TerminalServerSession.
        /// </summary>
        public static void SetDoubleBuffered(Control c)
        {
            //Taken from http://stackoverflow.com/questions/76993/how-to-double-buffer-net-controls-on-a-form/77233#77233 
            if (SystemInformation.TerminalServerSession)
                return;

            // DoubleBuffered is protected on Control, so the property is looked up with NonPublic
            // | Instance and set through reflection.
            var aProp =
                typeof(Control).GetProperty(
                    "DoubleBuffered",
                    System.Reflection.BindingFlags.NonPublic |
                    System.Reflection.BindingFlags.Instance);

            aProp.SetValue(c, true, null);
        }

        /// <summary>
        /// Adds an extended window style to the handle's creation parameters, so the view and its
        /// children are painted composited. This reduces flicker while the many table rows redraw.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }

        #region Support methods

        /// <summary>
        /// Returns true when auditorium info exists and its region code is not in _notRegionsCodes.
        /// For example, code 77 gives false and code 12 gives true. Null info gives false.
        /// </summary>
        private bool IsRegion()
        {
            return Core.Loggers.Events.GetAuditoriumInfo()!=null && !_notRegionsCodes.Contains(Core.Loggers.Events.GetAuditoriumInfo().AuditoriumInfo.RegionCode);
        }

        /// <summary>
        /// There are two EVVETIA-source modes. Without the CSP in a region, EVVETIA files are loaded into
        /// the AppData folder. Otherwise a CD-ROM drive is checked. Each call persists the mode
        /// flag. The CD-ROM branch also clears LoadedEvvetia, so nothing stale is left when the mode
        /// flips.
        /// </summary>
        private void ConfigureDriverBlock()
        {
            // The AppData branch needs both conditions: no token in use, and a region outside the
            // excluded list.
            if (!UseCsp&&IsRegion())
            {
                lbl_CdRomInfo.Text = "Загрузка КИМ";
                btn_CheckCdRom.Text = "Загрузить";
                var examInfo = Core.Loggers.Events.GetAuditoriumInfo();
                var loadedEvvetia = examInfo.LoadedEvvetia;
                // The row is Good only when a list was saved and every file in it is still on
                // disk.
                if (loadedEvvetia != null && EvvetiaIsExists(loadedEvvetia))
                {
                    // A single space is a non-empty message, so it replaces any earlier error text
                    // in lbCdRomMessageError with a blank.
                    CdRomToState(ImageType.Good, " ");
                    btn_CheckCdRom.BorderColor = Color.Transparent;
                    // For a loaded list of a.zip and b.zip, the label reads "Загруженые КИМ a.zip,
                    // b.zip".
                    lbl_CdRomMessage.Text = string.Format("Загруженые КИМ {0}", string.Join(", ", loadedEvvetia));
                }
                else
                {
                    CdRomToState(ImageType.Warning," ");
                    btn_CheckCdRom.BorderColor = Color.Red;
                    lbl_CdRomMessage.Text = "Выберите папку с КИМ";
                }

                // Persists the AppData mode. The VisibleChanged handler reads this flag to colour
                // the button.
                examInfo.EvvetiaSourceIsAppData = true;
                Core.Loggers.Events.SaveAuditoriumInfo(examInfo);
            }
            else
            {
                lbl_CdRomInfo.Text = "Привод CD-ROM";
                lbl_CdRomMessage.Text = "Вставьте любой непустой компакт-диск в привод CD-ROM";
                btn_CheckCdRom.Text = "Проверить";
                // An empty drive name makes SetCdRom report the stored EvvetiaSourcePath without
                // saving anything.
                SetCdRom(Core.Loggers.Events.GetAuditoriumInfo().EvvetiaSourcePath != null, string.Empty);
                // Re-reads the info after SetCdRom, then clears LoadedEvvetia and the AppData flag
                // before saving.
                var examInfo = Core.Loggers.Events.GetAuditoriumInfo();
                examInfo.LoadedEvvetia = null;
                examInfo.EvvetiaSourceIsAppData = false;
                Core.Loggers.Events.SaveAuditoriumInfo(examInfo);
            }
        }

        /// <summary>
        /// Files are looked up under %AppData%\EvvetiaSource. A null or empty list returns false, so
        /// "nothing loaded" never shows as done. Example: with a.zip present and b.zip missing, the
        /// result is false.
        /// </summary>
        private bool EvvetiaIsExists(List<string> loadedEvvetia)
        {
            // The folder path is built first, but an empty list returns before any file is
            // checked.
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EvvetiaSource");
            if (loadedEvvetia == null || !loadedEvvetia.Any())
            {
                return false;
            }
            bool isLoaded = true;
            // &= keeps the result false once any file is missing. Every file is still checked,
            // since ForEach does not stop early.
            loadedEvvetia.ForEach(f => isLoaded &= File.Exists(Path.Combine(dir, f)));
            return isLoaded;
        }

        /// <summary>
        /// Removes the table row that holds img_Csp. Any exception from the lookup or the removal
        /// is logged and not rethrown. The removed row is not kept, so this class cannot put it
        /// back.
        /// </summary>
        private void RemoveCspRows()
        {
            try
            {
                tablePanel.RemoveRow(tablePanel.GetPositionFromControl(img_Csp).Row);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Disposes the timer when one is set. Further calls dispose the same instance again.
        /// </summary>
        public void StopTicker()
        {
            if (_titleTimer != null)
            {
                _titleTimer.Dispose();
            }
        }

        /// <summary>
        /// Stops the ticker and then blocks the calling thread for 1000 ms before returning.
        /// </summary>
        public override void OnClosing()
        {
            StopTicker();
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Проверка на форме достаточных условий для успешного завершения шага
        /// </summary>
        /// <param name="showMessages">Флаг отображения сообщений пользователю</param>
        /// <returns>true -если данные валидны, false - если есть ошибка</returns>
        public override bool ValidateForm(bool showMessages)
        {
            // Every failed check appends one line to sbError. The result depends only on whether
            // any line was added.
            var examInfo = Core.Loggers.Events.GetAuditoriumInfo();
            var sbError = new StringBuilder();
            #region Преферки
            // Only an explicit true passes. Null, meaning not answered yet, and false both add the
            // error.
            if (Core.Loggers.Events.GetAuditoriumInfo() == null || Core.Loggers.Events.GetAuditoriumInfo().SystemDateSuccess != true)
                sbError.Append("Не подтверждена корректность системного времени\n");

            // A missing internet package is an error only while IsInternet() is true.
            if (Core.Loggers.Events.GetAuditoriumInfo() == null || (Core.Loggers.Events.GetAuditoriumInfo().FullPackage == null && Core.Loggers.Events.IsInternet()))
                sbError.Append("Необходимо загрузить интернет-пакет\n");
            // A Find image on the package row means the load is still running.
            // SwitchFullPackageToState sets this image.
            if (img_FullPackage.ImageType == ImageType.Find && Core.Loggers.Events.IsInternet())
            {
                sbError.Append("Необходимо дождаться завершения загрузки интернет-пакета\n");
            }
            // The EVVETIA-source check applies only below WaveCode 90. The passport check and the
            // region passed in btn_CheckCdRom_Click use the same threshold.
            if (examInfo.WaveCode < 90 )
            {
                if(UseCsp || !IsRegion())
                {
                    // In CD-ROM mode the source counts as missing only when no drive is selected
                    // and IsCd() is true.
                    if ((!_configurator.CdRom.IsCdRomSelected && Core.Loggers.Events.IsCd()))
                    {
                        sbError.Append("Не указан источник КИМ\n");
                    }
                }
                else
                {
                    // AppData mode needs at least one LoadedEvvetia entry. It does not recheck the
                    // files on disk; EvvetiaIsExists is used only for the row display.
                    if (IsRegion() && (examInfo.LoadedEvvetia == null || !examInfo.LoadedEvvetia.Any()))
                    {
                        sbError.Append("Не указан источник КИМ\n");
                    }
                }
            }

            if (!examInfo.AudioDeviceSetup)
                sbError.Append("Аудиоустройства не настроены\n");
            if (!examInfo.HasTestRecord)
                sbError.Append("Не пройдена проверка аудиооборудования\n");
            if (!examInfo.TestEvvetiaShow)
                sbError.Append("Не пройдена проверка качества отображения КИМ\n");
            // The certificate package for the exam's region is resolved through the Autofac
            // container. A null package is reported as not loaded.
            var package = global::Evvetia.Common.AutofacImpl.AutofacBuilder.Get<ICertificatePackageService>()
                .GetCertPackage(examInfo.AuditoriumInfo.RegionCode);
            if (package == null)
                sbError.Append("Необходимо загрузить пакет сертификатов РЦОИ\n");
            // Token checks apply only when the token is used. Both the crypto-provider drivers and
            // a passed token test are required.
            if (UseCsp)
            {
                if (!_cryptoHelper.CheckCryptoInstalled())
                    sbError.Append("Ошибка при проверке драйверов Криптопровайдера\n");

                if (!CspChecked.HasValue || !CspChecked.Value)
                    sbError.Append("Не пройдена проверка токена\n");
            }
            if (examInfo.WaveCode < 90)
            {
                // The passport passes only when it is formed and its state is neither Bad nor
                // unset (0). RefreshStatePassport uses the same test for its image.
                if (!examInfo.IsPassport || examInfo.StatePassport == AnswerState.Bad || examInfo.StatePassport == 0)
                    sbError.Append("Паспорт не сформирован");
            }

            #endregion

            // When IsTORNETORExam() is true, any errors are ignored and the method returns true.
            // Otherwise, if only the date is unconfirmed, the user sees the header plus one line
            // and the method returns false.
            if (sbError.Length > 0 && !Core.Loggers.Events.IsTORNETORExam())
            {
                sbError.Insert(0, "Не все обязательные действия были выполнены:\n\n");
                if (showMessages)
                    MessageBox.Show(this, sbError.ToString(), "Проверка выполнения действий на форме", MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// On failure only the selection flag and the red border change; the status image is left
        /// as it was. A non-empty drive name is saved as EvvetiaSourcePath.
        /// </summary>
        public void SetCdRom(bool success, string cdRom)
        {
            // Re-enables the check button that RefreshCdRomState or the combo handler disabled
            // while a drive was being checked.
            btn_CheckCdRom.Enabled = true;
            if (success)
            {
                lbCdRomMessageError.ForeColor = Color.FromName( "242; 242; 242");
                // When the drive name is empty, the success text shows the stored
                // EvvetiaSourcePath in place of the drive name.
                CdRomToState(ImageType.Good,
                    string.Format("Проверка привода CD-ROM {0} успешно завершена.",
                        cdRom==string.Empty? Core.Loggers.Events.GetAuditoriumInfo().EvvetiaSourcePath: cdRom));
                comboBoxCdRom.Visible = false;
                if (!string.IsNullOrEmpty(cdRom))
                {
                    var examInfo = Core.Loggers.Events.GetAuditoriumInfo();
                    examInfo.EvvetiaSourcePath = cdRom;
                    Core.Loggers.Events.SaveAuditoriumInfo(examInfo);
                }
            }
            // The selection flag records the outcome on both branches, so a failed check clears an
            // earlier success.
            _configurator.CdRom.IsSelected = success;
            btn_CheckCdRom.BorderColor = success ? Color.Transparent : Color.Red;
        }

        /// <summary>
        /// Called when the OnCopyEvvetiaArchive work finishes, from any thread, because the whole
        /// body runs through DoInvoke. On success it recomputes step completion. On failure it
        /// leaves the row at Warning with a red button.
        /// </summary>
        public void OnEvvetiaCopyCompleted(string message, bool isSuccess)
        {
            this.DoInvoke(()=>
            {
                btn_CheckCdRom.Enabled = true;
                if (isSuccess)
                {
                    lbCdRomMessageError.ForeColor = Color.Black;
                     CdRomToState(ImageType.Good,message);
                    btn_CheckCdRom.BorderColor = Color.Transparent;
                    // Journal writes are queued to the pool, so the UI thread does not wait on the
                    // datasource.
                    TaskPool.WorkItem(() => _datasource.SaveJournal(ActionEnum.SetupStep.Set(Environment.SpecialFolder.ApplicationData)));
                    RefreshVerificationInfo();
                }
                else
                {
                    CdRomToState(ImageType.Warning,message);
                    lbCdRomMessageError.ForeColor = Color.Red;
                    btn_CheckCdRom.BorderColor = Color.Red;
                    TaskPool.WorkItem(() => _datasource.SaveJournal(ActionEnum.SetupStep.Set("Не удалось загрузить КИМ")));
                }
            });
        }

        #endregion

        #region Implementation of ICheckRequirementsView

        /// <summary>
        /// Setting false removes the token row at once. Setting true later does not restore it.
        /// </summary>
        public bool UseCsp
        {
            get { return _useCsp; }
            set
            {
                _useCsp = value;
                if (!value)
                {
                    RemoveCspRows();
                }
            }
        }

        /// <summary>
        /// Shows the drives that OnRefreshCdRomState found. With several drives the user picks one
        /// from a combo. With one drive it is selected directly. With none it shows the not-found
        /// message. Each case writes a journal entry.
        /// </summary>
        public void RefreshCdRomState(List<string> items)
        {
            this.DoInvoke(delegate
            {
                SwitchCdRomToState(ImageType.Warning);
                pnl_CheckCdRom.Visible = true;
                if (items.Count > 1)
                {
                    lbl_CdRomMessage.Visible = true;
                    lbl_CdRomMessage.ForeColor = Color.Black;
                    // The handler is detached while DataSource is bound and the index is reset to
                    // -1. Otherwise binding would select the first drive and raise OnSelectCdRom
                    // without a user choice.
                    comboBoxCdRom.SelectedIndexChanged -= comboBoxCdRom_SelectedIndexChanged;
                    CdRomToState(ImageType.Warning, "Выберите привод CD-ROM для проверки:");
                    comboBoxCdRom.Visible = true;
                    // Places the combo right of the error label, 5 px past its end and 3 px
                    // higher. A label at (2, 7) that is 300 px wide puts the combo at (307, 4).
                    comboBoxCdRom.Location = new Point(lbCdRomMessageError.Location.X
                                                       + lbCdRomMessageError.Width + 5,
                        lbCdRomMessageError.Location.Y-3);
                    comboBoxCdRom.DataSource = items;
                    comboBoxCdRom.SelectedIndex = -1;
                    comboBoxCdRom.SelectedIndexChanged += comboBoxCdRom_SelectedIndexChanged;
                    TaskPool.WorkItem(() => _datasource.SaveJournal(ActionEnum.SetupStep.Set(string.Join(", ", items.ToArray()))));
                }
                else if (items.Count == 1)
                {
                    lbCdRomMessageError.ForeColor = Color.Black;
                    // The button stays disabled until SetCdRom reports the result of checking this
                    // drive.
                    btn_CheckCdRom.Enabled = false;
                    CdRomToState(ImageType.Warning, "Найден привод CD-ROM " + items[0]);
                    OnSelectCdRom(items[0]);
                    TaskPool.WorkItem(() => _datasource.SaveJournal(ActionEnum.SetupStep.Set(items[0])));
                }
                else
                {
                    pnl_CheckCdRom.Visible = true;
                    CdRomToState(ImageType.Warning, NoCdRomFoundMessage);
                    lbCdRomMessageError.ForeColor = Color.Red;
                    TaskPool.WorkItem(() => _datasource.SaveJournal(ActionEnum.SetupStep.Set("Если не найдено ни одного CdRom")));
                }
            });
        }


        /// <summary>
        /// Ignores a cleared selection (null item or index -1). For a real choice it disables the
        /// check button and raises OnSelectCdRom with the drive name.
        /// </summary>
        void comboBoxCdRom_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxCdRom.SelectedItem != null && Convert.ToInt32(comboBoxCdRom.SelectedIndex) >= 0)
            {
                btn_CheckCdRom.Enabled = false;
                OnSelectCdRom(comboBoxCdRom.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// Marshals to the UI thread, sets the test-record row to Good or Warning, then recomputes
        /// the passport gate, because this row is part of it.
        /// </summary>
        public void RefreshRecordCheck(bool hasTestRecord)
        {
            this.DoInvoke(() =>
            {
            if (hasTestRecord)
            {
                SwitchCheckRecordToState(ImageType.Good, "Проверка проведена");
            }
            else
            {
                SwitchCheckRecordToState(ImageType.Warning, CheckRecordMessage);
            }
            LockedProtocol();
            });
        }

        /// <summary>
        /// The status label is also the message label here, so the state text written last wins.
        /// For Good, "Проверка проведена" is replaced by "Выполнено". An empty message keeps the
        /// earlier text until the switch overwrites it.
        /// </summary>
        public void RefreshEvvetiaShowCheck(bool hasTestShow)
        {
            this.DoInvoke(() =>
            {
                if (hasTestShow)
                {
                    SwitchShowEvvetiaToState(ImageType.Good, "Проверка проведена");
                }
                else
                {
                    SwitchShowEvvetiaToState(ImageType.Warning, string.Empty);
                }
                LockedProtocol();
            });
        }

        /// <summary>
        /// Updates the token row from the crypto service. Each UI change goes through
        /// AppManager.Instance.Invoke, so a worker thread may call it.
        /// </summary>
        public void RefreshTokenState()
        {
            // Shows the not-found message only when no container is loaded and none is listed.
            // Otherwise the container label is cleared.
            if (!_cryptoService.IsContainerLoaded && !_cryptoService.GetContainerNames().Any())
            {
                AppManager.Instance.Invoke(
                    () =>
                    {
                        lbl_SelectContainerText.Visible = true;
                        lbl_CheckTokenNeeded.Visible = false;
                         SwitchCryptoContainerToState(ImageType.Warning,
                            NoTokenFoundMessage);
                        return;
                    });
            }
            else 
            {
                AppManager.Instance.Invoke(
                  () =>
                  {
                      SwitchCryptoContainerToState(ImageType.Warning, "");
                    lbl_SelectContainerText.Visible = true;
                    lbl_CheckTokenNeeded.Visible = false;
                  });
            }
               
            AppManager.Instance.Invoke(
               () =>
               {
                   btn_CheckCrypto.Enabled = true;
                   // The row is Good only when CspChecked is true. Otherwise it gets state 0,
                   // which SwitchCryptoToState treats like Bad for the border colour.
                   SwitchCryptoToState(CspChecked.HasValue && CspChecked.Value ? ImageType.Good : 0, "");
                   return;
               });
            AppManager.Instance.Invoke(LockedProtocol);
        }

        /// <summary>
        /// Sets the row to Find, shows the connect-token hint and disables the button. The test
        /// then runs on a pool thread. The button stays disabled until RefreshTokenState or
        /// DisableControls(false) enables it again.
        /// </summary>
        private void btn_CheckCrypto_Click(object sender, EventArgs e)
        {
            SwitchCryptoToState(ImageType.Find, "");
            lbl_CheckTokenNeeded.Visible = true;
            btn_CheckCrypto.Enabled = false;
            TaskPool.WorkItem(() =>
            {
                // If another token test holds the lock, this click does nothing more.
                if (Monitor.TryEnter(_btLocker))
                {
                    try
                    {
                        TaskPool.WorkItem(()=>_datasource.SaveJournal(ActionEnum.TestCrypro.Set()));
                            // Subscribers run on the pool thread inside the lock. They report back
                            // through RefreshTokenState, which marshals to the UI.
                            OnTestCrypto();
                        return;
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex);
                    }
                    finally
                    {
                        Monitor.Exit(_btLocker);
                    }
                }
            });
        }

        /// <summary>
        /// The first three calls touch controls directly, so they run on the calling thread. The
        /// date, record and display refreshes are queued to the pool, and their handlers answer
        /// through the marshalling Refresh* methods.
        /// </summary>
        public void RefreshAllStates()
        {
            ConfigureDriverBlock();
            RefreshStateActiveCode();
            RefreshStatePassport();
            TaskPool.WorkItem(OnRefreshSystemDateState);
            TaskPool.WorkItem(OnRefreshRecordCheck);
            TaskPool.WorkItem(OnRefreshEvvetiaShowCheck);
        }

        /// <summary>
        /// Besides the row buttons, this also disables or enables the wizard navigation buttons.
        /// StartProcess disables them; CompleteProcess and CancelProcess enable them.
        /// </summary>
        private void DisableControls(bool disable)
        {
            WizardButtonsControl.DisableButtons(disable);
            btn_CheckCrypto.Enabled = !disable;
            btn_CheckCdRom.Enabled = !disable;
            btn_AudioDevice.Enabled = !disable;
        }

        private void SwitchCdRomToState(ImageType state)
        {
            SwitchCdRomToState(state, string.Empty);
        }

        /// <summary>
        /// In USB mode any requested state is shown as Good. The message goes to lbl_CdRomMessage,
        /// unlike CdRomToState, which writes to lbCdRomMessageError and makes it visible.
        /// </summary>
        private void SwitchCdRomToState(ImageType state, string message)
        {
            if (Core.Loggers.Events.IsUsb())
                state = ImageType.Good;
            SwitchToState(state, message, img_CdRom, lbl_CdRomStatus, lbl_CdRomMessage, null, lbl_CdRomInfo);
        }

        private void CdRomToState(ImageType state ,string message)
        {
            lbCdRomMessageError.Visible = true;
            SwitchToState(state, message, img_CdRom, lbl_CdRomStatus, lbCdRomMessageError,null,lbl_CdRomInfo);
        }

        /// <summary>
        /// The hint label is hidden only for Good. The button border is red for Bad and for 0, and
        /// black otherwise. The message label is hidden when the message is empty.
        /// </summary>
        private void SwitchCryptoToState(ImageType state, string message="")
        {
            lbl_CheckCryptoError.Visible = !(state==ImageType.Good);
            btn_CheckCrypto.BorderColor = state == ImageType.Bad || state == 0 ? Color.Red : Color.Black;
            SwitchToState(state, message, img_Csp, lbl_CspStatus, lbl_CspMessage,null,lbl_CryptoInfo);
            lbl_CspMessage.Visible = !string.IsNullOrEmpty(message);
        }
        /// <summary>
        /// The text is set even when empty, which clears the label. The colour is red for every
        /// state except Good.
        /// </summary>
        private void SwitchCryptoContainerToState(ImageType state, string message)
        {
            lbl_SelectContainerText.Visible = true;
            lbl_SelectContainerText.ForeColor = state == ImageType.Good ? Color.Black : Color.Red;
            lbl_SelectContainerText.Text = message;
        }

        /// <summary>
        /// Shared renderer for all rows. It sets the image, makes the text labels red only for Bad,
        /// borders a combo when one is given, keeps the old message when the new one is null or
        /// empty, and maps the state to a status word. For example, Warning with "" gives a warning
        /// image, black labels, the message unchanged and status "Замечание". Info and any other
        /// state leave the status text as it was.
        /// </summary>
        private void SwitchToState(ImageType state, string message, CustomPictureBox img, Label ctrlStatus,
            Label ctrlMessage,RedComboBox cbb, Label lblInfo)
        {
            img.SetImage(state);
            //Текст подписи к ПУ
            lblInfo.ForeColor = state == ImageType.Bad ? Color.Red : Color.Black;
            //Статус справа
            ctrlStatus.ForeColor = state == ImageType.Bad ? Color.Red : Color.Black;
            //Текст под кнопкой
            if(ctrlMessage!=null) ctrlMessage.ForeColor = state == ImageType.Bad ? Color.Red : Color.Black;
            //Окантовка кнопки и комбо
            if (cbb != null)
            {
                // The combo border is red for every state except Good.
                cbb.BorderColor = state != ImageType.Good ? Color.Red : Color.Black;
            }
            if (ctrlMessage != null)
            {
                ctrlMessage.Text = !string.IsNullOrEmpty(message)?message: ctrlMessage.Text;
            }
            switch (state)
            {
                case ImageType.Find:
                    ctrlStatus.Text = "Проверка ...";
                    break;
                case ImageType.Warning:
                    ctrlStatus.Text = "Замечание";
                    break;
                case ImageType.Bad:
                    ctrlStatus.Text = "Ошибка";
                    break;
                case ImageType.Good:
                    ctrlStatus.Text = "Выполнено";
                    break;
                case ImageType.Info:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Removes the CD-ROM row and keeps it in _cdrow, or puts the kept row back at index 2. The
        /// null checks make repeated calls with the same value do nothing. A removal that fails is
        /// logged and leaves _cdrow null.
        /// </summary>
        public void SetCdRomEnable(bool enable)
        {
            if (enable)
            {
                if (_cdrow != null)
                {
                    tablePanel.InsertRow(2, _cdrow.Controls.ToArray(), _cdrow.Rs);
                    _cdrow = null;
                }
            }
            else
            {
                if (_cdrow == null)
                {
                    try
                    {
                        _cdrow = tablePanel.RemoveRow(tablePanel.GetRow(img_CdRom));
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Works like SetCdRomEnable and also reinserts at index 2. If both rows are removed,
        /// re-enable this one before the CD-ROM row to get the designer order back: CD-ROM at 2 and
        /// package at 3.
        /// </summary>
        public void SetFullPackageEnable(bool enable)
        {
            if (enable)
            {
                if (_fullPackage != null)
                {
                    tablePanel.InsertRow(2, _fullPackage.Controls.ToArray(), _fullPackage.Rs);
                    _fullPackage = null;
                }
            }
            else
            {
                if (_fullPackage == null)
                {
                    try
                    {
                        _fullPackage = tablePanel.RemoveRow(tablePanel.GetRow(img_FullPackage));
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex);
                    }
                }
            }
        }

        #endregion

        public override void SizeChanged()
        {
            // The resize is handled on the UI thread, because column widths and control sizes are
            // read and set there.
            this.DoInvoke(RedrawTablePanels);
        }

        /// <summary>
        /// Caps the width of column 3's content at the column width minus 80, so the auto-sized
        /// labels wrap instead of widening the table. A 1003 px column gives 923 px. A height of 0
        /// leaves the height unlimited.
        /// </summary>
        private void RedrawTablePanels()
        {
            var width = tablePanel.GetColumnWidths();
            pnlCheckCD.MaximumSize = new Size(width[3] - 80, 0);
            lbl_CdRomMessage.MaximumSize = new Size(width[3] - 80, 0);
            panel14.MaximumSize = new Size(width[3] - 80, 0);
            lbl_CspMessage.MaximumSize = new Size(width[3] - 80, 0);
            lbl_SelectContainerText.MaximumSize = new Size(width[3] - 80, 0);
        }

        /// <summary>
        /// Validates without showing messages and reports the result as the step's completion
        /// state.
        /// </summary>
        private void RefreshVerificationInfo()
        {
            this.DoInvoke(() => SetStepCompleted(ValidateForm(false)));
        }

        /// <summary>
        /// While a background process runs, row and wizard buttons are disabled. Both completion
        /// and cancellation enable them again and revalidate the step.
        /// </summary>
        public override void StartProcess()
        {
            DisableControls(true);
        }

        public override void CompleteProcess(Services.WorkerProcessorArg workerProcessorArg)
        {
            DisableControls(false);
            RefreshVerificationInfo();
        }

        public override void CancelProcess(Services.WorkerProcessorArg workerProcessorArg)
        {
            DisableControls(false);
            RefreshVerificationInfo();
        }

        /// <summary>
        /// Sets the row to Find and journals the check. In AppData mode it asks for the EVVETIA
        /// archive to be copied, with the answer arriving in OnEvvetiaCopyCompleted. Otherwise it
        /// asks for the drive list, which comes back through RefreshCdRomState.
        /// </summary>
        private void btn_CheckCdRom_Click(object sender, EventArgs e)
        {
            SwitchCdRomToState(ImageType.Find);
            TaskPool.WorkItem(() => _datasource.SaveJournal(ActionEnum.CdRomCheck.Set()));
            if (!UseCsp && IsRegion())
            {
                var examInfo = Core.Loggers.Events.GetAuditoriumInfo();
                // The region code is passed only when WaveCode is below 90. For example, WaveCode
                // 95 passes null and WaveCode 10 passes the auditorium's region code.
                OnCopyEvvetiaArchive(examInfo.ExamDateDate, examInfo.SubjectCode, examInfo.WaveCode >= 90 ? (int?) null : (int?) examInfo.AuditoriumInfo.RegionCode);
            }
            else
            {
                OnRefreshCdRomState();
            }
        }

        /// <summary>
        /// Formats the prompt with the current time once per call, through DoInvoke.
        /// </summary>
        public void RunTicker()
        {
            this.DoInvoke(() => _lblCurrentDate.Text = string.Format(CheckTimeText, DateTime.Now));
        }

        private void SwitchCheckRecordToState(ImageType state)
        {
            SwitchCheckRecordToState(state, CheckRecordMessage);
        }

        /// <summary>
        /// The border is red for Bad and 0, and black otherwise. lbl_recordStatus is also passed as
        /// the info label, so it gets the info colour as well as the status text.
        /// </summary>
        private void SwitchCheckRecordToState(ImageType state, string message)
        {
            bt_CheckRecord.BorderColor = state == ImageType.Bad || state == 0 ? Color.Red : Color.Black;

            SwitchToState(state, message, img_TestRecord, lbl_recordStatus, lbl_checkRecord,null,lbl_recordStatus);
            lbl_CspMessage.Visible = !string.IsNullOrEmpty(message);
        }

        /// <summary>
        /// Shows Find and raises OnShowDemo. The result comes back through RefreshEvvetiaShowCheck.
        /// </summary>
        private void redButton1_Click(object sender, EventArgs e)
        {
            SwitchShowEvvetiaToState(ImageType.Find);
            if (OnShowDemo != null)
            {
                OnShowDemo();
            }
        }

        /// <summary>
        /// No message label is given, so only the image, the colours and the status word change.
        /// </summary>
        private void SwitchSystemDateToState(ImageType state)
        {
            SwitchToState(state, null, imgDateStatus, _lblSystemDateStatus,null,null, _lblSystemDate);
        }

        /// <summary>
        /// Public and self-marshalling. Setting Find here is what makes ValidateForm report that
        /// the package load is still running. It also recomputes the passport gate.
        /// </summary>
        public void SwitchFullPackageToState(ImageType state, string message = null)
        {
            this.DoInvoke(()=>
            {
                SwitchToState(state, message, img_FullPackage, lbl_FullPackageStatus, lblFullPackageMessage, null, lbl_FullPackageInfo);
                rbLoadFullPackage.BorderColor = state == ImageType.Bad || state == 0 ? Color.Red : Color.Transparent;
                LockedProtocol();
            });
        }

        private void SwitchShowEvvetiaToState(ImageType state)
        {
            SwitchShowEvvetiaToState(state, null);
        }

        /// <summary>
        /// Same border rule as the other rows: red for Bad and 0. The status label doubles as
        /// message and info label.
        /// </summary>
        private void SwitchShowEvvetiaToState(ImageType state, string message)
        {
            btn_showEvvetia.BorderColor = state == ImageType.Bad || state == 0 ? Color.Red : Color.Black;
            SwitchToState(state, message, img_ShowEvvetia, lbl_EvvetiaShowStatus, lbl_EvvetiaShowStatus,null,lbl_EvvetiaShowStatus);
            lbl_CspMessage.Visible = !string.IsNullOrEmpty(message);
        }

        /// <summary>
        /// Focuses the clicked button when sender is a Button, then disables the whole view while
        /// the record runs. The VisibleChanged handler sets Enabled back to true.
        /// </summary>
        private void bt_CheckRecord_Click(object sender, EventArgs e)
        {
            var btn = sender as Button;
            if (btn != null)
            {
                btn.Focus();
            }
            Enabled = false;
            SwitchCheckRecordToState(ImageType.Find);
            if (OnCheckRecord != null)
            {
                OnCheckRecord();
            }
        }

        /// <summary>
        /// Nothing happens if the folder dialog is cancelled. After the store event, the row is
        /// marked Good, and the saved info gets ActivatiCodeState = true and IsChange = true.
        /// IsChange makes the next RefreshStatePassport reset the passport.
        /// </summary>
        private void bt_SaveActivationCode_Click(object sender, EventArgs e)
        {
            var dlg = new FolderBrowserDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (OnStoreActivationCode != null)
                {
                    OnStoreActivationCode(dlg.SelectedPath);
                    img_ActivationCode.SetImage(ImageType.Good);
                    img_ActivationCode.ImageType = ImageType.Good;
                    lb_ActivationCodeStatus.Text = "Выполнено";
                    var examInfo = Core.Loggers.Events.GetAuditoriumInfo();
                    examInfo.AuditoriumInfo.IsChange = true;
                    examInfo.ActivatiCodeState = true;
                    Core.Loggers.Events.SaveAuditoriumInfo(examInfo);
                }
            }
        }

        /// <summary>
        /// Sets the label directly without marshalling, so callers must be on the UI thread.
        /// </summary>
        public void SetActivationCode(string value)
        {
            lb_ActivationCode.Text = value;
        }

        /// <summary>
        /// A finished setup gives Good; otherwise state 0. The switch has no case for 0, so in that
        /// case the status text and the hint visibility stay as they were. Only the image, the
        /// colours and the red border change. An empty recorder name shows the fallback text.
        /// </summary>
        public void SetAudioDevice(bool audioDeviceSetup, string audioDeviceRecorder)
        {
            this.DoInvoke(() =>
            {
                var state = audioDeviceSetup ? ImageType.Good : 0;
                img_AudioDevice.SetImage(state);
            lbl_AudioDevice.ForeColor =
                lbl_AudioDeviceStatus.ForeColor = state == ImageType.Bad ? Color.Red : Color.Black;
            btn_AudioDevice.BorderColor = audioDeviceSetup ? Color.Black : Color.Red;

            switch (state)
            {
                case ImageType.Warning:
                    lbl_AudioDeviceStatus.Text = "Не выполнено";
                    lb_audioText.Visible = true;
                    break;
                case ImageType.Good:
                    lbl_AudioDeviceStatus.Text = "Выполнено";
                    lb_audioText.Visible = false;
                    break;
                default:
                    break;
            }
            txt_AudioDeviceRecorder1.Text = string.IsNullOrEmpty(audioDeviceRecorder)
                ? "Устройство записи отсутствует"
                : audioDeviceRecorder;
            });
        }

        private void btn_AudioDevice_Click(object sender, EventArgs e)
        {
            OnAudioDeviceSetup();
        }

        /// <summary>
        /// Opens the station form. Nothing changes unless it returns OK. Only Yes raises
        /// OnSavePassort. Every handled answer raises OnAnswerState. Yes and No both show
        /// "Выполнено", but No paints the text and border red. Warning and Bad both use the warning
        /// image.
        /// </summary>
        private void redButton1_Click_1(object sender, EventArgs e)
        {
            DialogResult result;
            var formS = WizardForm.Instance.ShowStationForm(out result);

            if (result == DialogResult.OK)
            {
                lbPassportText.Text = formS.AnswerState.GetDescription();
                var answerState = formS.AnswerState;
                switch (answerState)
                {
                    case AnswerState.Yes:
                        {
                            this.OnOnSavePassort();
                            this.imgPassport.SetImage(ImageType.Good);
                            imgPassport.ImageType = ImageType.Good;
                            lb_Passport.Text = "Выполнено";
                            lbPassportText.ForeColor = Color.Black;
                            cmdPassport.BorderColor = Color.Transparent;
                            OnAnswerState(AnswerState.Yes);
                        }
                        break;
                    case AnswerState.Warning:
                        {
                            this.imgPassport.SetImage(ImageType.Warning);
                            lb_Passport.Text = "Замечание";
                            lbPassportText.ForeColor = Color.Black;
                            OnAnswerState(AnswerState.Warning);
                        }
                        break;
                    case AnswerState.Bad:
                        {
                            this.imgPassport.SetImage(ImageType.Warning);
                            lb_Passport.Text = "Не выполнено";
                            lbPassportText.ForeColor = cmdPassport.BorderColor = Color.Red;
                            OnAnswerState(AnswerState.Bad);
                        }
                        break;
                    case AnswerState.No:
                        {
                            this.imgPassport.SetImage(ImageType.Good);
                            imgPassport.ImageType = ImageType.Good;
                            lb_Passport.Text = "Выполнено";
                            lbPassportText.ForeColor = cmdPassport.BorderColor = Color.Red;
                            OnAnswerState(AnswerState.No);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the test-record row to Warning with the default failure message.
        /// </summary>
        public void ResetRecord()
        {
            SwitchCheckRecordToState(ImageType.Warning);
        }

        /// <summary>
        /// Copies the delegate to a local before the null check and the call.
        /// </summary>
        void OnOnSavePassort()
        {
            var handler = OnSavePassort;
            if (handler != null) handler();
        }
        #region Implementation of ICheckRequirementsView

        /// <summary>
        /// If the auditorium changed, the passport is reset to not formed and saved before the row
        /// is drawn. IsChange itself is left set. The image is Good when the passport is formed and
        /// its state is not Bad or 0. For example, formed with Warning gives Good, and unformed
        /// gives 0. Bad and other states keep the current colours.
        /// </summary>
        public void RefreshStatePassport()
        {
            var examInfo = Core.Loggers.Events.GetAuditoriumInfo();
            if (examInfo.AuditoriumInfo.IsChange)
            {
                imgPassport.SetImage(ImageType.Warning);
                imgPassport.ImageType = ImageType.Warning;
                examInfo.IsPassport = false;
                examInfo.StatePassport = 0;
                Core.Loggers.Events.SaveAuditoriumInfo(examInfo);
                LockedProtocol();
                lb_Passport.Text = "Ожидание";
            }
            lbPassportText.Text = examInfo.StatePassport.GetDescription();
            imgPassport.SetImage(examInfo.IsPassport && examInfo.StatePassport != AnswerState.Bad &&
                                 examInfo.StatePassport != 0 ? ImageType.Good : 0);
            switch (examInfo.StatePassport)
            {
                case AnswerState.Yes:
                    lbPassportText.ForeColor = cmdPassport.BorderColor = Color.Black;
                    break;
                case AnswerState.Warning:
                    {
                        lbPassportText.ForeColor = cmdPassport.BorderColor = Color.Black;
                    }
                    break;
                case AnswerState.No:
                    {
                        lbPassportText.ForeColor = cmdPassport.BorderColor = Color.Red;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Queued with BeginInvoke, so it returns before the row updates. Setting Checked fires
        /// _cbSystemDate_CheckedChanged when the value changes, which raises
        /// OnSystemDateStateChange again. Both false and null show Warning, but they are logged
        /// differently.
        /// </summary>
        public void RefreshSystemDateState(ExamInfo examInfo)
        {
            this.BeginInvoke(() =>
            {
                _cbSystemDate.Checked = examInfo.SystemDateSuccess.HasValue && examInfo.SystemDateSuccess.Value;
                if (examInfo.SystemDateSuccess.HasValue)
                {
                    if (examInfo.SystemDateSuccess.Value)
                    {
                        SwitchSystemDateToState(ImageType.Good);
                        _logger.Info("Проверка системного времени Good");
                    }
                    else
                    {
                        SwitchSystemDateToState(ImageType.Warning);
                        _logger.Info("Проверка системного времени Bad");
                    }
                }
                else
                {
                    SwitchSystemDateToState(ImageType.Warning);
                    _logger.Info("Проверка системного времени Warning");
                }
                LockedProtocol();
            });
        }

        /// <summary>
        /// The row is Good only when a code exists and its report was saved (ActivatiCodeState).
        /// The code label is updated only in that case.
        /// </summary>
        public void RefreshStateActiveCode()
        {
            if (string.IsNullOrEmpty(Core.Loggers.Events.GetAuditoriumInfo().ActivationCode)
                || !Core.Loggers.Events.GetAuditoriumInfo().ActivatiCodeState)
            {
                img_ActivationCode.SetImage(ImageType.Warning);
                img_ActivationCode.ImageType = ImageType.Warning;
                lb_ActivationCodeStatus.Text = "Ожидание";
            }
            else
            {
                SetActivationCode(Core.Loggers.Events.GetAuditoriumInfo().ActivationCode);
                img_ActivationCode.SetImage(ImageType.Good);
                img_ActivationCode.ImageType = ImageType.Good;
                lb_ActivationCodeStatus.Text = "Выполнено";
            }
        }

        #endregion

        #region Implementation of ICheckRequirementsView

        /// <summary>
        /// The value is assigned to Enabled as given, so passing true enables the record button.
        /// </summary>
        public void SetCmdRecord(bool disable)
        {
            bt_CheckRecord.Enabled = disable;
        }

        #endregion

        /// <summary>
        /// The passport button is enabled only when these rows report Good through ImageType: EVVETIA
        /// display, test record, certificate package and system date. The internet package must
        /// also be Good unless there is no internet, and the token must be Good when the CSP is
        /// used. Audio setup, EVVETIA source and activation code do not gate it. It marshals itself
        /// through DoInvoke, so any thread may call it.
        /// </summary>
        public void LockedProtocol()
        {
            this.DoInvoke(() =>
            {
                // For example, with no internet and no token, the four row images being Good
                // enables the button, whatever the package and token images show.
                var computerReady = img_ShowEvvetia.ImageType == ImageType.Good &&
                                    img_TestRecord.ImageType == ImageType.Good &&
                                    img_CertPackage.ImageType == ImageType.Good && imgDateStatus.ImageType == ImageType.Good
                                    && (img_FullPackage.ImageType == ImageType.Good
                                        || !Core.Loggers.Events.IsInternet())
                                    && (!UseCsp || img_Csp.ImageType == ImageType.Good);

                cmdPassport.Enabled = computerReady;
                lbPassportMsg.Visible = !computerReady;
            });
        }

        private void rbLoadFullPackage_Click(object sender, EventArgs e)
        {
            // Only raises the event; the presenter reports progress through
            // SwitchFullPackageToState.
            OnLoadFullPackage?.Invoke();
        }

        /// <summary>
        /// Fires for user clicks and for programmatic changes made in RefreshSystemDateState.
        /// </summary>
        private void _cbSystemDate_CheckedChanged(object sender, EventArgs e)
        {
            OnSystemDateStateChange(_cbSystemDate.Checked);
        }

        /// <summary>
        /// A non-null package gives Good; null gives Warning. It updates the control directly, so
        /// it must run on the UI thread. LockedProtocol then marshals itself to recompute the
        /// passport gate.
        /// </summary>
        public void RefreshCertPackageState(CertPackage package)
        {
            if (package != null)
            {
                img_CertPackage.SetImage(ImageType.Good);
                img_CertPackage.ImageType = ImageType.Good;
                lbl_CertPackageStatus.Text = "Выполнено";
            }
            else
            {
                img_CertPackage.SetImage(ImageType.Warning);
                img_CertPackage.ImageType = ImageType.Warning;
                lbl_CertPackageStatus.Text = "Ожидание";
            }
            certPackageCtrl.SetState(package);
            LockedProtocol();
        }
    }
}
