/*
 * Collects logs into a zip archive, asks for the exit password before a window may stay open, and
 * shows error boxes for audio-device failures. The constructor only stores the version
 * configuration, the cached datasource and the logger, and UploadLog reads all three. The
 * device-error methods show their message boxes on the owner window through
 * AppManager.Instance.Invoke. InvalidDeviceAudio sets ErrorDeviceAudio and raises InterruptExam
 * once the password dialog succeeds; InterrupExamAction raises the same event with no checks.
 */
namespace Evvetia.Voice.Client.Core.Wizard.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using Evvetia.Common.Entitis;
    using Evvetia.Common.Infrastructure;
    using Evvetia.Common.Services;
    using Evvetia.Compress;
    using Evvetia.Compress.Items;
    using Evvetia.Compress.Outputs;
    using Evvetia.Compress.Sources;
    using Evvetia.Extension;
    using global::Evvetia.Files.Core;
    using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
    using Evvetia.Voice.Client.Core.Services;
    using Evvetia.Voice.Client.Core.Wizard.Dialogs;
    using Evvetia.Voice.Datasource.Data;

    using VoiceApi;
    using Evvetia.Voice.Client.Core.Wizard.Dialogs.MVP;
    using Voice.Datasource;

    /// <summary>
    /// Объект конфигурации приложения
    /// </summary>
    public class ApplicationConfiguration : IApplicationConfiguration
    {
        #region Events

        /// <summary>
        /// Starts with an empty handler, so InvalidDeviceAudio and InterrupExamAction can raise it
        /// without a null check.
        /// </summary>
        public event Action InterruptExam = () => { };

        #endregion

        #region Private field

        /// <summary>
        /// Объект конфигурации версии КИМа
        /// </summary>
        private readonly IVersionConfiguration _versionConfiguration;

        /// <summary>
        /// предаставляет доступ к закешированным инфомрации из бд
        /// </summary>
        private readonly IVoiceDatasourceService _voiceDatasource;

        /// <summary>
        /// Служба логирования
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// пароль для выхода из КИМа
        /// </summary>
        public string Password { get { return "EXIT_PASSWORD_PLACEHOLDER"; } }

        /// <summary>
        /// Для прерывания теста нажат ли Alt
        /// </summary>
        bool altPress;

        #endregion

        #region Properties

        /// <summary>
        /// Нажатие кнопки отмена/удалить
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Выбранная культура приложения
        /// </summary>
        public CultureInfo Culture { get; set; }
        #endregion

        /// <summary>
        /// Starts false and becomes true only in InvalidDeviceAudio; nothing in this class sets it
        /// back.
        /// </summary>
        public bool ErrorDeviceAudio { get; private set; }

        public ApplicationConfiguration(
            IVersionConfiguration versionConfiguration,
            IVoiceDatasourceService voiceDatasource,
            ILogger logger)
        {
            _versionConfiguration = versionConfiguration;
            _voiceDatasource = voiceDatasource;
            _logger = logger;
            ErrorDeviceAudio = false;
        }

        #region Public method

        /// <summary>
        /// Выгрузка логов
        /// </summary>
        public void UploadLog(IWin32Window owner)
        {
            // The dialog opens at the desktop, and the archive is written directly into the folder
            // the user picks.
            var folderDialog = new FolderBrowserDialog
            {
                RootFolder = Environment.SpecialFolder.Desktop
            };

            // Any result other than OK ends the upload: no archive is made and no message is
            // shown.
            if (folderDialog.ShowDialog(owner) != DialogResult.OK)
            {
                return;
            }

            try
            {
                // The prefix stays empty when no auditorium is marked master, so the file name
                // then begins with VOICE_.
                var nomPosition = string.Empty;
                var master = _voiceDatasource.Get<AuditoriumInfo>(x => x.IsMaster);
                if (master != null)
                {
                    // Zero-padded to two, four and three digits: region 7, station 42, position 3
                    // give 07_0042_003_.
                    nomPosition = string.Format("{0:00}_{1:0000}_{2:000}_", master.RegionCode, master.StationCode, master.PositionNumber);
                }
                
                var version = _versionConfiguration.ConfigurationName.ToUpper();
                // The name is prefix, VOICE_, the upper-cased configuration name, _LOG_, then day,
                // month, four-digit year, an underscore, and hour and minute in 24-hour form, for
                // example 07_0042_003_VOICE_BASE_LOG_ddMMyyyy_1405.zip.
                var filename = string.Format("{0}VOICE_{1}_LOG_{2:ddMMyyyy_HHmm}.zip", nomPosition, version, DateTime.Now);

                // Only the folder of the current log file is kept, so DirectorySourceInput
                // archives everything in that folder.
                var logPath = Path.GetDirectoryName(_logger.GetLogPath());
                string[] cspPath = null;
                var multiSource = new List<IInputSource>();
                // When the version uses the crypto provider, its log files in a fixed folder are
                // added; the trailing wildcard also matches suffixed copies. If that search
                // throws, for example on a missing folder, the error is only logged and the upload
                // goes on with the application logs.
                if(_versionConfiguration.IsUseCsp)
                {
                    try
                    {
                        cspPath = Directory.GetFiles("C:\\log", "cryptoEvvetiaCSP-log.txt*");
                        multiSource.Add(new FilesSourceInput(cspPath));
                    }
                    catch (Exception exception)
                    {
                        _logger.Error(exception, true);
                    }
                }
                
                multiSource.Add(new DirectorySourceInput(logPath));

                // Both sources go into one password-protected zip, and the returned flag decides
                // which message the user sees.
                var result = CompressFiles.ZipCompress(new CompressArgument()
                {
                    Output = new FileOutput(Path.Combine(folderDialog.SelectedPath, filename)),
                    InputSource = new MultiSourceInput(multiSource.ToArray()),
                    Password = "NotReadebleData0)",
                });

                if (result)
                {
                    const string message = "Сведения о работе станции успешно сохранены";
                    MessageBox.Show(owner, message, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    const string message = "Сведения о работе станции не сохранены";
                    MessageBox.Show(owner, message, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (UnauthorizedAccessException e)
            {
                // A denied write to the chosen folder is logged and reported with that path; any
                // other exception at the next catch is only logged, and the user sees no message.
                _logger.Error(e, true);
                MessageBox.Show(owner, string.Format("Отказано в доступе к {0}", folderDialog.SelectedPath), "Расположение не доступно", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception e)
            {
                _logger.Error(e, true);
            }
        }

        /// <summary>
        /// запрос пароля выхода из КИМа
        /// </summary>
        /// <param name="window"></param>
        /// <returns></returns>
        public bool AuthorizationForm(Form window)
        {
            // The dialog's event handlers set this flag while Dialog blocks, and it is read after
            // Dialog returns.
            bool IsAuthorization = false;
            var authorization = new AuthorizationPresenter(new InputForm(() => Password));
            // Cancel closes the caller's window at once. Any run that does not end in Success also
            // closes it through the check after the dialog.
            authorization.Cancel += () =>
            {
                window.Close();
                IsAuthorization = false;
            };
            // A correct password sets the flag before the dialog closes, so the window stays open
            // and true is returned.
            authorization.Success += () =>
            {
                IsAuthorization = true;
                authorization.Close();
            };
            authorization.Dialog();
            if (!IsAuthorization)
            {
                window.Close();
            }

            return IsAuthorization;
        }

        /// <summary>
        /// Marks the device as failed and shows a blocking error on the UI thread. After OK it
        /// reopens the password dialog until the password succeeds, and only then raises
        /// InterruptExam.
        /// </summary>
        public void InvalidDeviceAudio()
        {
            ErrorDeviceAudio = true;
            AppManager.Instance.Invoke(() =>
            {
                const string message = "Обнаружен сбой в работе аудиооборудования: микрофон не подключён к рабочей станции. Продолжение сдачи экзамена невозможно. Обратитесь к организатору в аудитории.";
                if (MessageBox.Show(AppManager.Instance.Owner, message,
                    "Ошибка устройства звукозаписи", MessageBoxButtons.OK,
                    MessageBoxIcon.Error) == DialogResult.OK)
                {
                    var dialog = new InputForm(() => Password);
                    dialog.Success += dialog.Close;
                    dialog.Cancel += dialog.Close;
                    // Success and Cancel both just close the dialog, and Cancel leaves IsSuccess
                    // false, so the dialog comes back; the exam is interrupted only after the
                    // correct password.
                    while (!dialog.IsSuccess)
                    {
                        dialog.Dialog(AppManager.Instance.Owner);
                    }

                    this.InterruptExam();
                }
            });
        }

        /// <summary>
        /// This method and the four after it only show a fixed error box on the owner window
        /// through the UI-thread invoker; none of them changes any state.
        /// </summary>
        public void InvalidTestDeviceAudio()
        {
            AppManager.Instance.Invoke(() =>
            {
                const string message = "Обнаружен сбой в работе аудиооборудования: микрофон не подключен";
                MessageBox.Show(AppManager.Instance.Owner, message,
                    "Ошибка устройства звукозаписи", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

            });
        }

        public void InvalidSettingDevice()
        {
            AppManager.Instance.Invoke(() =>
            {
                const string message = "Нельзя поменять настройки во время записи.";
                MessageBox.Show(AppManager.Instance.Owner,
                    message,
                    "Ошибка в процессе записи",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            });
        }

        /// <summary>
        /// Reports that a recording cannot be played back, using the information icon rather than
        /// the error icon.
        /// </summary>
        public void InvalidNumberEvvetia()
        {
            AppManager.Instance.Invoke(() =>
            {
                const string message = "Обнаружен сбой в работе аудиооборудования: воспроизведение записи невозможно. Обратитесь к организатору в аудитории.";
                MessageBox.Show(AppManager.Instance.Owner, message,
                    "Станция записи ответов", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            });
        }

        public void InvalidTestRecord()
        {
            AppManager.Instance.Invoke(() =>
            {
                const string message = "Обнаружен сбой во время тестовой записи: микрофон не подключен";
                MessageBox.Show(AppManager.Instance.Owner, message,
                    "Станция записи ответов", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            });
        }

        public void InvalidUnpluggerException()
        {
            AppManager.Instance.Invoke(() =>
            {
                const string message = "Обнаружен сбой в работе аудиооборудования: наушники не подключёны к рабочей станции. Обратитесь к организатору в аудитории.Ошибка устройства звукозаписи";
                MessageBox.Show(AppManager.Instance.Owner, message,
                    "Станция записи ответов", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            });
        }

        /// <summary>
        /// Raises InterruptExam directly, without the message box and password loop that
        /// InvalidDeviceAudio goes through.
        /// </summary>
        public void InterrupExamAction()
        {
            InterruptExam();
        }

        #endregion
    }
}
