/*
 * Presenter for the preparation dialog. It loads the saved auditorium info and the list of
 * regions, finds the key-upload view of the preparation wizard step, fills its own view and
 * subscribes to four view events. Each handler changes the shared _examInfo, saves it with
 * Events.SaveAuditoriumInfo and then refreshes the view, and for station and key changes also the
 * key-upload step. The exam-package, key and device handlers reload _examInfo from Events before
 * changing it. The station handler works on the cached copy.
 */
namespace Evvetia.Voice.Client.Core.Wizard.Dialogs.MVP
{
    using CommonServiceLocator;
    using Evvetia.Common;
    using Evvetia.Common.AutofacImpl;
    using Evvetia.Common.Extensions;
    using Evvetia.Common.Helper;
    using Evvetia.Common.Infrastructure;
    using Evvetia.Common.Infrastructure.Enums;
    using Evvetia.Common.MVP.Interfaces;
    using Evvetia.Common.MVP.Presenters;
    using Evvetia.Common.Services;
    using Evvetia.Common.StationLogic;
    using Evvetia.Voice.Client.Core.Core.Loggers;
    using Evvetia.Voice.Client.Core.Services;
    using Evvetia.Voice.Client.Core.Services.RegionSourceManagers;
    using Evvetia.Voice.Client.Core.Wizard;
    using Evvetia.Voice.Client.Core.Wizard.Configuration;
    using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
    using Evvetia.Voice.Client.Core.Wizard.View;
    using Evvetia.Voice.Datasource;
    using Evvetia.Voice.Datasource.Data;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    public class PrepareForCheckEMPresenter : BasePresenter<IPrepareForCheckEMView>
    {
        #region Fields

        /// <summary>
        /// Shared by all handlers. Several handlers replace it with a fresh copy from Events, so it
        /// is not a stable reference.
        /// </summary>
        private ExamInfo _examInfo;
        /// <summary>
        /// Filled with an "as" cast. The station and key handlers call it without a null check, so
        /// the step's control must be a KeyUploadView.
        /// </summary>
        private KeyUploadView _keyUploadView;

        #endregion

        #region Properties

        /// <summary>
        /// Resolved from the container on every access instead of being cached.
        /// </summary>
        private ILogger Logger
        {
            get { return AutofacBuilder.Get<ILogger>(); }
        }

        public IList<Region> Regions { get; set; }

        #endregion

        public PrepareForCheckEMPresenter(IPrepareForCheckEMView view)
            : base(view, null)
        {
            var datasource = AutofacBuilder.Get<IVoiceDatasourceService>();
            var regions = datasource.GetAll<Region>();

            _examInfo = Events.GetAuditoriumInfo();
            var builder = ServiceLocator.Current.GetInstance<IWizardStepBuilder>();
            var stepView = builder.GetControl(WizardPresenterStepEnum.PrepearingScanningAuditory).WizardControl;
            _keyUploadView = stepView as KeyUploadView;

            // ToDictionary throws ArgumentException if two regions share a RegionCode. The package
            // file name is passed as null when no full package is loaded, and the key path is cut
            // down to its file name.
            view.Init(StationType.ExamRecorder, regions.ToDictionary(x => x.RegionCode, y => y.RegionName), 
                _examInfo.AuditoriumInfo.RegionCode, 
                _examInfo.AuditoriumInfo.StationCode, 
                Events.IsInternet(), 
                _examInfo.FullPackage?.FullPackageFileName, 
                Path.GetFileName(Events.GetSymmetricKeyFileName()),
                AutofacBuilder.Get<IExamRecorderImpl>().GetDevices(), 
                AutofacBuilder.Get<IExamRecorderImpl>().GetSelectedDevice());

            view.OnStationInfoChanged += View_OnStationInfoChanged;
            view.OnEMChanged += View_OnEMChanged;
            view.OnKeyChanged += View_OnKeyChanged;
            view.OnDeviceChanged += View_OnDeviceChanged;
        }

        /// <summary>
        /// Изменили код региона или ППЭ
        /// </summary>
        private void View_OnStationInfoChanged(int regionCode, int stationCode)
        {
            // Acts only when the region or station really differs, so choosing the same values
            // again keeps the loaded key and package.
            if (_examInfo != null)
            {
                if (_examInfo.AuditoriumInfo.RegionCode != regionCode || _examInfo.AuditoriumInfo.StationCode != stationCode)
                {
                    // The clean-up steps run before the codes are overwritten, so RemovePackage
                    // still receives the ExamInfo with the old region and station.
                    Events.ClearEvvetiaInfo();
                    AppConfigContainer.ClearKey();
                    VoiceApplicationContainer.Instance.FullPackageManager.RemovePackage(_examInfo, true);
                    Events.RemovePackage(_examInfo);

                    _examInfo.AuditoriumInfo.RegionCode = regionCode;
                    _examInfo.AuditoriumInfo.StationCode = stationCode;
                    // When the manager has no entry for the region, the source falls back to
                    // SourceType.File.
                    _examInfo.AuditoriumInfo.Source = AutofacBuilder.Get<IRegionSourceManager>().GetSourceByRegion(regionCode)?.Source ?? SourceType.File; // определяем источник для указанного региона
                    _examInfo.SelectedCspContainer = null;
                    _examInfo.PasswordData = null;
                    _examInfo.LoadedEvvetia?.Clear();

                    // Saved before the key-upload step refreshes, and before the view shows the
                    // new station.
                    Events.SaveAuditoriumInfo(_examInfo);

                    _keyUploadView.RefreshKeyUploadStatus();
                    _keyUploadView.RefreshAuditorium(_examInfo);

                    View.SetStationInfo(regionCode, stationCode, Events.IsInternet());
                }
            }
        }

        /// <summary>
        /// Изменили файл ЭМ
        /// </summary>
        private void View_OnEMChanged()
        {
            // If the load fails, this error text is what the view shows. On success it is replaced
            // by the package file name.
            var result = "При загрузке ЭМ возникла ошибка. ";
            bool isSuccess = false;

            _examInfo = Events.GetAuditoriumInfo();
            // The old package is removed before the selector opens, so cancelling the dialog
            // leaves no package loaded.
            VoiceApplicationContainer.Instance.FullPackageManager.RemovePackage(_examInfo, true);

            var fileSelector = AutofacBuilder.Get<IFullPackageFileSelector>();
            fileSelector.Control.Dock = DockStyle.Fill;            
            fileSelector.Clear();
            fileSelector.UseReservePack = false;

            // Only DialogResult.OK continues. Any other result ends the handler with the package
            // already removed.
            if (Evvetia.Common.Helper.FormViewer.ShowModal(this.ViewControl.Parent, fileSelector.Control, "Загрузка интернет-пакета", null, null, new System.Drawing.Size(600, 400)) == DialogResult.OK)
            {
                WaitingForm waiting = new WaitingForm(false);
                bool isComlete = false;
                // The copy runs on a worker thread. The continuation is scheduled on the
                // synchronization context of the calling UI thread, and because ContinueWith has
                // no options it runs whether the task succeeded or faulted.
                Task.Factory.StartNew(() =>
                {
                    AutofacBuilder.Get<ILogger>().Info("Начало загрузки полного пакета");
                    // First() is outside the try. If the selector has no files, the task faults
                    // and the continuation still shows the default error message.
                    var fileData = fileSelector.Files.First();
                    try
                    {
                        // The file is stored in FullPackageFolder under its original name. The MD5
                        // returned by the save becomes FileMd5Hash, while DataMd5Hash comes from
                        // the selector's metadata.
                        var saveResult = global::Files.Core.FileManager.SaveFile(Path.Combine(VoiceApplicationContainer.Instance.FullPackageManager.FullPackageFolder, Path.GetFileName(fileData.Key)), fileData.Key, true);

                        var fullpackage = new FullPackage
                        {
                            FullPackageFileName = Path.GetFileName(fileData.Key),
                            SubjectCode = fileData.Value.SubjectCode,
                            ExamDate = fileData.Value.ExamDate,
                            RegionCode = fileData.Value.RegionCode,
                            DataMd5Hash = fileData.Value.Md5Hash,
                            FileMd5Hash = saveResult.Md5Hash,
                            PackageCount = fileData.Value.PackageCount
                        };

                        _examInfo.FullPackage = fullpackage;
                        Events.SaveAuditoriumInfo(_examInfo);

                        AutofacBuilder.Get<IApplicationMessage>().OnChangePackage();                        
                        AutofacBuilder.Get<ILogger>().Info($"Загружен полный пакет: полный путь пакета - {fileData.Key}; метаданные пакета: {fullpackage}");

                        result = fullpackage.FullPackageFileName;
                        isSuccess = true;
                    }
                    catch (System.Exception ex)
                    {
                        AutofacBuilder.Get<ILogger>().Error(ex, true);
                    }
                }).ContinueWith(task =>
                {
                    // The continuation runs on the UI thread only when that thread processes
                    // messages, so it normally runs while the waiting form below is shown and then
                    // closes it.
                    isComlete = true;
                    waiting.DoInvoke(() => 
                    {
                        View.SetEm(result, isSuccess); 
                        waiting.Close(); 
                    });
                }, TaskScheduler.FromCurrentSynchronizationContext());

                // Skips showing the waiting form if the continuation has already marked the load
                // as complete.
                if (!isComlete)
                {
                    waiting.Run(null, "Идет загрузка интернет-пакета...", true);
                }
            }
        }

        /// <summary>
        /// Изменили файл ключа
        /// </summary>
        private void View_OnKeyChanged(string fileName)
        {
            // On success these hold the stored key file name. On failure they hold a message that
            // lists every error from AppConfigContainer, one per line.
            string result = null;
            bool isSuccess = false;
            // Both values are set inside this delegate and are read after the call for the refresh
            // and View.SetKey.
            View.Control.DoInvoke(() =>
            {
                Logger.Info("Начало перезаписи ключа");

                // File.ReadAllBytes throws if the file cannot be read. That exception is not
                // caught in this handler.
                if (AppConfigContainer.SetKey(File.ReadAllBytes(fileName), fileName))
                {
                    Logger.LoggerState(this, $"AppConfigContainer.SetKey(File.ReadAllBytes({fileName}), {fileName})", true, "Ключа доступа к ЭМ загружен.");
                    // Reloaded only on success. After a failed key load, the refresh below uses
                    // the earlier copy of _examInfo.
                    _examInfo = Events.GetAuditoriumInfo();
                    result = Path.GetFileName(AppConfigContainer.GetKeyFileName());
                    isSuccess = true;
                }
                else
                {
                    Logger.LoggerState(this, $"AppConfigContainer.SetKey(File.ReadAllBytes({fileName}), {fileName})", false, "Ошибка загрузки ключа доступа к ЭМ.");
                    result = $"Ключ доступа к ЭМ не загружен: {Path.GetFileName(fileName)}\n" + string.Join("\n", AppConfigContainer.GetErrors().Select(x => x.ToString()).ToArray());
                }
            });

            _keyUploadView.RefreshKeyUploadStatus();
            _keyUploadView.RefreshAuditorium(_examInfo);

            View.SetKey(result, isSuccess);
        }

        /// <summary>
        /// Holds the selector from the last device change. The next change disposes it first.
        /// </summary>
        private VoiceApi.IDeviceSelector voiceapiSelector; // звуковое устройство

        /// <summary>
        /// Any exception from Dispose is swallowed, so resetting the device never stops the
        /// handler.
        /// </summary>
        private void DisposeDeviceInAPI()
        {
            if (voiceapiSelector != null)
            {
                try
                {
                    voiceapiSelector.Dispose();
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// The using block disposes the selector right after Save, while the field still refers to
        /// it.
        /// </summary>
        private void SaveDeviceInAPI()
        {
            if (voiceapiSelector != null)
            {
                using (var temp = voiceapiSelector)
                {
                    temp.Save();

                }
            }
        }

        private void View_OnDeviceChanged(string deviceName)
        {
            // сбрасываем выбор устройства
            DisposeDeviceInAPI();

            _examInfo = Events.GetAuditoriumInfo();
            // The device is applied when a name was passed, or when the saved device is still in
            // the list. Example: empty name, saved "A", list {"A","B"}, so "A" is selected again.
            // Empty name, saved "C", list {"A","B"}, so the else branch clears the device.
            var list = AutofacBuilder.Get<IExamRecorderImpl>().GetDevices();
            // вносим изменения в настройки касательно выбранного драйвера и устройства записи
            if (!string.IsNullOrEmpty(deviceName) || list.Any(d => d == _examInfo.AudioDeviceRecorder))
            {
                // A null or empty name reuses the saved device.
                if (string.IsNullOrEmpty(deviceName) && list.Count > 0)
                {
                    deviceName = _examInfo.AudioDeviceRecorder;
                }

                _examInfo.AudioDeviceRecorder = string.IsNullOrEmpty(deviceName) ? _examInfo.AudioDeviceRecorder : deviceName;
                // Marks the audio device as set up, and this is saved with the device name below.
                _examInfo.AudioDeviceSetup = true;
                Logger.Info($"Микрофон - {_examInfo.AudioDeviceRecorder}");

                voiceapiSelector = AutofacBuilder.Get<IExamRecorderImpl>().SelectDevice(deviceName);
                //при сбросе настроек новый выбранный девайс не сохранялся, кидал не актуальные данные при попытке записи
                SaveDeviceInAPI();

                // Saved only after the new selector has been created and saved.
                Events.SaveAuditoriumInfo(_examInfo);

                Logger.Info($"Изменен используемый аудио-драйвер " + $"{_examInfo.AudioDeviceDriver} и аудио-устройство {_examInfo.AudioDeviceRecorder}");
            }
            else
            {
                // The device is cleared in the saved info and marked as not set up. Then the info
                // is read back to log that no microphone is selected.
                _examInfo.AudioDeviceRecorder = string.Empty;
                _examInfo.AudioDeviceSetup = false;
                Events.SaveAuditoriumInfo(_examInfo);
                if (string.IsNullOrEmpty(Events.GetAuditoriumInfo().AudioDeviceRecorder))
                {
                    Logger.Info($"Микрофон - {"Не выбрано"}");
                }
            }

            // In the else branch the name passed in is always null or empty, so the view gets no
            // device name.
            View.SetDevice(deviceName);
        }
    }
}
