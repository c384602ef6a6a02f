/*
 * Lets the user pick a removable drive and then a package file on it: *.ipem packages, or *.rpem
 * files when UseReservePack is set. On Load, and on each USB change reported by IWMIEvents,
 * removable drives are listed in viewdisk and scanned in the background. A drive that holds
 * matching files switches to image 0 and gets its folders as its Tag, which enables the select
 * button. Pressing select reads each matching file's metadata on a worker thread, checks it
 * against the station's exam info through IKeyFullPackageValidator, and fills _icFiles with items,
 * successful ones first. Ok is enabled only when a successful item is selected, and its handler
 * copies the selected file/metadata pairs into Files.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Evvetia.FileManager;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Evvetia.Common.CommonConstants;
using Evvetia.Common.Extensions;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.MVP.Views;
using Evvetia.Common.Services;
using Evvetia.Common.WMI;
using Evvetia.Creator.FullPackages;
using Evvetia.Entities.Packages;
using Evvetia.ValidationMessage.Enums;
using Evvetia.Voice.Client.Core.Core.KeyFullPackageValidators;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Client.Core.Core;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Properties;
using UICommon;

#endregion

using Item = UICommon.Item;

namespace Evvetia.Voice.Client.Core.Wizard.View
{
    public partial class FullPackageFileSelector : BaseUserControl, IFullPackageFileSelector
    {
        /// <summary>
        /// Raises OnUsbChange, which the constructor subscribes to so the drive list is rebuilt
        /// whenever removable media change.
        /// </summary>
        private readonly IWMIEvents _wmiEvents;
        /// <summary>
        /// Supplies the metadata check against the station's exam data, the allowed package type,
        /// and the failure items for wrong type or metadata.
        /// </summary>
        private readonly IKeyFullPackageValidator _fullPackageValidator;
        /// <summary>
        /// Parses package metadata from an open stream; it is used both in ReadPackage and again in
        /// ExistType.
        /// </summary>
        private readonly IFullPackageCreator _fullPackageCreator;
        private readonly ILogger _loger;
        private readonly ICommonConstants _commonConstants;
        /// <summary>
        /// Name of the subfolder under a drive root that is scanned for *.ipem files alongside the
        /// root itself; copied from ICommonConstants in the constructor.
        /// </summary>
        private string FullPackagesFolderName;
        private DialogWindow _customDialog;

        #region Props

        /// <summary>
        /// Null until Ok is clicked; then it holds each selected item's path and metadata pair,
        /// taken from the item's Data.
        /// </summary>
        public KeyValuePair<string, FullPackageMetadata>[] Files { get; private set; }

        /// <summary>
        /// Switches labels, log text, file mask (*.rpem vs *.ipem) and validation mode; Load and
        /// the drive scans read it, so set it before the control loads.
        /// </summary>
        public bool UseReservePack { get; set; }

        #endregion

        #region Ctor

        /// <summary>
        /// Takes all services by injection; nothing is scanned here, because the first drive scan
        /// happens in the Load handler.
        /// </summary>
        public FullPackageFileSelector(IWMIEvents wmiEvents, IKeyFullPackageValidator fullPackageValidator, IFullPackageCreator fullPackageCreator, ILogger loger, ICommonConstants commonConstants)
        {
            _wmiEvents = wmiEvents;
            _fullPackageValidator = fullPackageValidator;
            _fullPackageCreator = fullPackageCreator;
            _loger = loger;
            _commonConstants = commonConstants;
            InitializeComponent();
            Load += PackageFileSelector_Load;
            // The USB handler is routed through DoInvoke, the same helper the background scans use
            // before they touch controls, because it rewrites viewdisk.
            _wmiEvents.OnUsbChange += () => this.DoInvoke(_wmiEvents_OnUsbChange);
            _icFiles.SelectionChanged += _icFiles_SelectionChanged;

            // Read once here; FindExamFolder uses it for every later scan.
            FullPackagesFolderName = _commonConstants.FullPackagesFolderName;
        }

        /// <summary>
        /// Syncs viewdisk with the removable drives now present: it drops items with no matching
        /// drive, rescans those that remain, and adds new drives.
        /// </summary>
        private void _wmiEvents_OnUsbChange()
        {
            // Disabled first so that only a scan which finds package files in this pass turns it
            // back on.
            _btnSeletDisk.Enabled = false;
            var removeDrives = new List<string>();
            // GetDrives runs once here, but the Where is deferred, so IsRemovable is re-evaluated
            // on each of the two enumerations below.
            var changeDrives = DriveInfo.GetDrives().Where(x => x.IsRemovable());
            foreach (ListViewItem di in viewdisk.Items)
            {
                // Items are matched by Name, which AddDisk sets to the drive name (for example
                // "E:\"); the "NoCard" placeholder never matches, so it is always removed here.
                var removeDrive = changeDrives.FirstOrDefault(x => x.Name == di.Name);
                if (removeDrive == null)
                {
                    // Removals are collected and applied after the loop, since removing items from
                    // viewdisk.Items while enumerating it with foreach would throw.
                    removeDrives.Add(di.Name);
                }
                else
                {
                    FindExamFolder(di, removeDrive.RootDirectory);
                }
            }

            if (removeDrives.Any())
            {
                foreach (var removeDrive in removeDrives)
                {
                    viewdisk.Items.RemoveByKey(removeDrive);
                }

            }
            foreach (var addDrive in changeDrives)
            {

                // Find searches by the item key (Name), so drives that are already listed,
                // including ones just rescanned above, are not added twice.
                var find = viewdisk.Items.Find(addDrive.Name, true);

                if (find == null || find.Any() == false)
                {
                    AddDisk(addDrive);
                }
            }
        }


        #endregion

        #region UI

        /// <summary>
        /// Runs when the control loads; it sets texts from UseReservePack and rebuilds the drive
        /// list from scratch.
        /// </summary>
        void PackageFileSelector_Load(object sender, EventArgs e)
        {
            _loger.Info(UseReservePack
                ? "Отображена форма для загрузки резервных ЭМ"
                : "Отображена форма для загрузки интернет-пакета");

            label1.Text = UseReservePack
                ? "Выберите флеш-накопитель для загрузки резервных ЭМ"
                : "Выберите флеш-накопитель для загрузки интернет-пакета";

            label3.Text = UseReservePack
                ? "Резервные ЭМ, найденные на флеш-накопителе:"
                : "Интернет-пакеты, найденные на флеш-накопителе:";

            // Overrides the designer's MultiSelect = true, so at most one package item can be
            // selected and Files ends up with at most one entry.
            _icFiles.MultiSelect = false;

            // Removes the placeholder "Disk A"/"Disk C" items that InitializeComponent adds.
            viewdisk.Items.Clear();

            bt_Ok.Enabled = false;
            _btnSeletDisk.Enabled = false;

            foreach (var di in DriveInfo.GetDrives().Where(x => x.IsRemovable()))
            {
                AddDisk(di);
            }

            if (viewdisk.Items.Count == 0)
            {
                // Placeholder shown when no removable drive exists; its Name "NoCard" lets the
                // next USB change remove it.
                var itemNoDiscs = new ListViewItem
                {
                    Text = "Флеш-накопитель не обнаружен",
                    Name = "NoCard",
                    ImageIndex = 2,
                    BackColor = Color.White,
                    Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (204)))
                };
                viewdisk.Items.Add(itemNoDiscs);
            }
        }
        /// <summary>
        /// Adds a list item for a drive and starts its background scan; the item starts with image
        /// 1 (keyed diskRed in the designer) and the DriveInfo as its Tag.
        /// </summary>
        private void AddDisk(DriveInfo di)
        {
            var bt = new ListViewItem
            {
                Tag = di,
                Name = di.Name,
                ImageIndex = 1,
                Text = di.Name,
                BackColor = Color.White,
                Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (204)))
            };

            // Both branches scan the drive root; the second wraps the root path in a fresh
            // DirectoryInfo.
            if (di.DriveType == DriveType.Removable)
            {
                FindExamFolder(bt, di.RootDirectory);
            }
            else
            {
                FindExamFolder(bt, new DirectoryInfo(di.RootDirectory.FullName));
            }


            viewdisk.Items.Add(bt);
        }

        /// <summary>
        /// Scans a drive root off the UI thread through TaskPool. On a hit, it posts back an update
        /// that enables the select button, sets the item's Tag to the folders to read and sets
        /// image 0. _btnSeletDisk_Click relies on that pairing of image 0 with a DirectoryInfo[]
        /// Tag. If a lookup throws, the catch leaves the item unchanged.
        /// </summary>
        private void FindExamFolder(ListViewItem bt, DirectoryInfo di)
        {
            TaskPool.RunTask(() =>
            {
                try
                {
                    if (UseReservePack)
                    {
                        // Reserve mode looks only at the top level of the root, and the Tag
                        // becomes a one-element array holding the root.
                        if (Directory.GetFiles(di.FullName, "*.rpem").Any())
                        {
                            this.DoInvoke(() =>
                                {
                                    _btnSeletDisk.Enabled = true;
                                    bt.Tag = new[] { di };
                                    bt.ImageIndex = 0;
                                }
                            );
                        }

                    }
                    else
                    {
                        // Normal mode checks the root and its FullPackagesFolderName subfolder. If
                        // neither exists, the item keeps image 1; Any stops at the root when the
                        // root already has *.ipem files.
                        var dirs = new[] { di, new DirectoryInfo(Path.Combine(di.FullName, FullPackagesFolderName)) };

                        if (dirs.All(d => d.Exists == false)) return;
                        if (dirs.Any(d => d.GetFiles("*.ipem", SearchOption.TopDirectoryOnly).Any()))
                        {
                            this.DoInvoke(() =>
                                {
                                    _btnSeletDisk.Enabled = true;
                                    // Both folders are stored even if one does not exist; the
                                    // select handler skips missing folders through its Exists
                                    // check.
                                    bt.Tag = dirs;
                                    bt.ImageIndex = 0;
                                }
                            );
                        }
                    }
                }
                catch (Exception e)
                {

                }
            });
        }

        /// <summary>
        /// Empties the package list but leaves the drive list as it is.
        /// </summary>
        public void Clear()
        {
            _icFiles.Clear();
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Sets Cancel on the host form and closes it; if the control is not on a form, nothing
        /// happens.
        /// </summary>
        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            var frm = FindForm();
            if (frm != null)
            {
                frm.DialogResult = DialogResult.Cancel;
                frm.Close();
            }
        }
        #endregion

        /// <summary>
        /// Opens each file read-only and parses its metadata with a default validator. Any
        /// exception maps that path to null, which CreateItem later turns into an "invalid format"
        /// item. The indexer overwrites, so a repeated path keeps only its last result.
        /// </summary>
        private Dictionary<string, FullPackageMetadata> ReadPackage(string[] fileNames)
        {
            var dictionary = new Dictionary<string, FullPackageMetadata>();
            foreach (var fileName in fileNames)
            {
                try
                {
                    using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        var fm = _fullPackageCreator.ReadFullPackageMetadata(fs, new FullPackageMetadataValidator());
                        dictionary[fileName] = fm;
                    }
                }
                catch (Exception e)
                {
                    dictionary[fileName] = null;
                }

            }
            return dictionary;
        }

        /// <summary>
        /// Picks the item builder: a null value means the file could not be read, otherwise the
        /// metadata is checked against the station.
        /// </summary>
        private Item CreateItem(KeyValuePair<string, FullPackageMetadata> file)
        {
            if (file.Value == null)
            {
                return InvalidFormat(file);
            }

            return CheckHeader(file);
        }

        /// <summary>
        /// On a successful metadata check, it still requires ExistType to confirm the allowed
        /// package type; only then does it build the "available" item with the file pair as its
        /// Data. Failures get items built by the validator.
        /// </summary>
        private Item CheckHeader(KeyValuePair<string, FullPackageMetadata> file)
        {
            string invalidParamsMessage;
            string errorsMessage;
            string recomendationMessage;
            var crr = IsSuccessMetadata(file.Value, UseReservePack, out invalidParamsMessage, out errorsMessage, out recomendationMessage);

            if (crr == CheckRuleResult.Success)
            {
                if (ExistType(file.Key) == false)
                {
                    return
                       NotExistType(file);
                }
                return new Item(file.Key)
                {
                    CheckResult = crr,
                    Text = string.Format("{0}\nДоступен для загрузки", Path.GetFileName(file.Key)),
                    Data = file
                };
            }

            return InvalidMetadata(file, invalidParamsMessage, errorsMessage, recomendationMessage, crr);
        }

        /// <summary>
        /// Re-opens the file and reads it with a validator limited to the allowed package type and
        /// with hashes checked. It returns true only if the metadata is non-null and an entry has
        /// that type. Read errors, or metadata without that type, give false.
        /// </summary>
        private bool ExistType(string packagePath)
        {
            try
            {
                using (var fs = new FileStream(packagePath, FileMode.Open, FileAccess.Read))
                {
                    var pmd = _fullPackageCreator.ReadFullPackageMetadata(fs, new FullPackageMetadataValidator() { PackageType = new[] { _fullPackageValidator.AllowPackageType }, IgnoreHash = false });
                    if (pmd != null)
                    {
                        return pmd.Items.Any(x => x.PackageType == _fullPackageValidator.AllowPackageType);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        private Item NotExistType(KeyValuePair<string, FullPackageMetadata> file)
        {
            return _fullPackageValidator.NotExistType(file);
        }

        private Item InvalidMetadata(KeyValuePair<string, FullPackageMetadata> file, string invalidParamsMessage, string errorsMessage, string recomendationMessage, CheckRuleResult crr)
        {
            return _fullPackageValidator.InvalidMetadata(file, invalidParamsMessage, errorsMessage, recomendationMessage, crr);
        }

        /// <summary>
        /// Validates metadata against the station's exam date, region, station and subject codes.
        /// The result is Success only when the validator returns exactly Success; then the out
        /// strings stay empty. Otherwise each flag set in the result adds a parameter name, an
        /// error line and recommendations, in the order type, subject, date, region, station.
        /// </summary>
        private CheckRuleResult IsSuccessMetadata(FullPackageMetadata packageMetadata, bool useReservePack, out string invalidParamsMessage, out string errorsMessage, out string recomendationMessage)
        {
            invalidParamsMessage = string.Empty;
            errorsMessage = string.Empty;
            recomendationMessage = string.Empty;

            CheckRuleResult result;

            //выводим ошибку, если подложили чужой архив 
            var examInfo = Core.Loggers.Events.GetAuditoriumInfo();

            var fpvr = _fullPackageValidator.ValidateMetadata(packageMetadata, examInfo.ExamDateDate, examInfo.AuditoriumInfo.RegionCode, examInfo.AuditoriumInfo.StationCode, examInfo.SubjectCode.SubjectCode, useReservePack);

            if (fpvr == FullPackageValidateResult.Success)
            {
                result = CheckRuleResult.Success;
            }
            else
            {
                result = CheckRuleResult.Fail;
            }
            if (result != CheckRuleResult.Success)
            {
                var invalidParams = new List<string>();
                var errors = new List<string>();
                var recomendations = new List<string>();

                if (fpvr.HasFlag(FullPackageValidateResult.ErrorInvalidPackageType))
                {
                    invalidParams.Add("Пакет");
                    errors.Add("Загружаемый тип пакета не соответствует ожидаемому.");
                }

                if (fpvr.HasFlag(FullPackageValidateResult.ErrorInvalidSubject))
                {
                    invalidParams.Add("Предмет");
                    errors.Add("Предмет интернет-пакета не соответствует предмету на станции.");
                    recomendations.Add("Убедитесь, что на станции записи ответов выбран экзамен с правильным предметом, при необходимости перезапустите станцию и выберите экзамен по другому предмету.");
                    recomendations.Add("В случае отсутствия интернет-пакета по нужному предмету сохраните новый интернет-пакет по требуемому предмету.");
                }

                if (fpvr.HasFlag(FullPackageValidateResult.ErrorInvalidDate))
                {
                    invalidParams.Add("Дата");
                    errors.Add("Дата экзамена интернет-пакета не соответствует дате экзамена на станции.");
                    recomendations.Add("Убедитесь, что на станции записи ответов выбран экзамен с правильной датой экзамена, при необходимости перезапустите станцию и выберите экзамен на другую дату.");
                    recomendations.Add("В случае отсутствия интернет-пакета на нужную дату сохраните новый интернет-пакет на требуемую дату.");
                }

                if (fpvr.HasFlag(FullPackageValidateResult.ErrorInvalidRegion))
                {
                    invalidParams.Add("Регион");
                    errors.Add("Регион интернет-пакета не соответствует региону станции.");
                    recomendations.Add("Убедитесь в правильности региона на станции записи ответов. При необходимости измените настройки станции и повторите загрузку интернет-пакета.");
                    recomendations.Add("Убедитесь в правильности региона интернет-пакета. В случае необходимости получите новый интернет-пакет и выполните его загрузку.");
                }

                if (fpvr.HasFlag(FullPackageValidateResult.ErrorInvalidStation))
                {
                    invalidParams.Add("Код ППЭ");
                    errors.Add("Код ППЭ интернет-пакета не соответствует коду ППЭ станции.");
                    recomendations.Add("Убедитесь в правильности кода ППЭ на станции записи ответов. При необходимости измените настройки станции и повторите загрузку интернет-пакета.");
                    recomendations.Add("Убедитесь в правильности кода ППЭ интернет-пакета. В случае необходимости получите новый интернет-пакет и выполните его загрузку.");
                }

                // Parameter names are joined with "/"; for example, subject and date failures give
                // "Предмет/Дата".
                invalidParamsMessage = invalidParams.Aggregate((f, s) => f + "/" + s);
                errorsMessage = errors.Aggregate((f, s) => f + Environment.NewLine + s);
                // Recommendations are numbered from 1 through IndexOf, which works because every
                // text is distinct. With only the package-type flag there are none, and
                // DefaultIfEmpty makes the result an empty string.
                recomendationMessage =
                    recomendations.Select(x => string.Format("{0}. {1}", recomendations.IndexOf(x) + 1, x))
                        .DefaultIfEmpty(string.Empty)
                        .Aggregate((f, s) => f + Environment.NewLine + s);

            }
            return result;

        }


        /// <summary>
        /// Builds the failure item for unreadable files. It embeds station data for a support
        /// report: region and subject codes use two digits (code 5 gives "05 - name"), the station
        /// code uses four (12 gives "0012"), and the date is dd.MM.yyyy.
        /// </summary>
        private static Item InvalidFormat(KeyValuePair<string, FullPackageMetadata> file)
        {
            var examInfo = Core.Loggers.Events.GetAuditoriumInfo();
            var regionName = string.Format("{0:00} - {1}", examInfo.AuditoriumInfo.RegionCode, examInfo.AuditoriumInfo.RegionCode.GetRegionName());
            var subjectName = string.Format("{0:00} - {1}", examInfo.SubjectCode.SubjectCode, examInfo.SubjectCode.SubjectCode.GetSubjectName());
            return new Item(file.Key)
            {
                CheckResult = CheckRuleResult.Fail,
                Text = string.Format("{0}.\nФайл повреждён или не является интернет-пакетом", Path.GetFileName(file.Key)),
                DataError = new DataError()
                {
                    Title = "Файл повреждён или не является интернет-пакетом",
                    RedText = string.Format("Файл не может быть загружен\n{0}", Path.GetFileName(file.Key)),
                    Header = "Файл повреждён или не является интернет-пакетом. Загрузка невозможна",
                    Text = string.Format(
                        "Дальнейшие действия:\r\n" +
                        "1. Убедитесь, что файл интернет-пакета с флеш-накопителя может быть прочитан и скопирован стандартными средствами файловой системы. При необходимости повторите его сохранение на другой флеш-накопитель.\r\n" +
                        "2. Если проблема не решена, обратитесь на горячую линию, сообщив:\r\n" +
                        "- Ошибка: Файл интернет-пакета поврежден или не является интернет-пакетом.\r\n" +
                        "- Имя файла: {0}\r\n" +
                        "- Сведения о станции:\r\n" +
                        "    Регион: {1}\r\n" +
                        "    ППЭ: {2:0000}\r\n" +
                        "    Дата экзамена: {3:dd.MM.yyyy}\r\n" +
                        "    Предмет: {4}"
                        , Path.GetFileName(file.Key), regionName, examInfo.AuditoriumInfo.StationCode, examInfo.ExamDateDate, subjectName)
                }
                ,
                Data = file
            };
        }

        /// <summary>
        /// Reads packages from the selected drive. Only an item with image 0 and a DirectoryInfo[]
        /// Tag qualifies, which is the state FindExamFolder sets on a hit.
        /// </summary>
        private void _btnSeletDisk_Click(object sender, EventArgs e)
        {
            _icFiles.Clear();
            var list = new List<Tuple<DirectoryInfo[], bool>>();

            foreach (ListViewItem item in viewdisk.SelectedItems)
            {
                if (item.ImageIndex == 0)
                {
                    if (item.Tag is DirectoryInfo[] di)
                    {
                        // Items come from SelectedItems, so the flag stored with each folder set
                        // is true.
                        list.Add(new Tuple<DirectoryInfo[], bool>(di, item.Selected));
                    }
                }
            }

            DirectoryInfo[] _dirs = null;
            // viewdisk has MultiSelect off, so list normally holds zero or one entry; with several
            // entries the single-flag test picks none and nothing is read.
            if (list.Count == 1)
            {
                _dirs = list[0].Item1;
            }
            else if (list.Count > 1)
            {
                if (list.Count(x => x.Item2) == 1)
                {
                    _dirs = list.FirstOrDefault(x => x.Item2).Item1;
                }
            }

            if (_dirs != null)
            {
                var searchPattern = UseReservePack ? "*.rpem" : "*.ipem";
                // Missing folders contribute no files; each search covers only the top level of a
                // folder.
                var fileNames = _dirs.SelectMany(d => d.Exists ? d.GetFiles(searchPattern, SearchOption.TopDirectoryOnly) : Array.Empty<FileInfo>()).Select(f => f.FullName).ToArray();
                
                // No matching files leaves the list empty without a wait message.
                if (fileNames.Length == 0)
                    return;

                _icFiles.SetWaitState("Чтение интернет-пакетов...");

                // Reading and checking run on a worker thread, and only the Ok button update goes
                // through DoInvoke. For each item, the order key puts Success first, then Warning,
                // Attention and the rest; OrderBy keeps file order among equal keys.
                Task.Run(() =>
                {
                    var result = ReadPackage(fileNames.ToArray());
                    _icFiles.AddItems(result.Select(CreateItem).OrderBy(x => GetOrderIndex(x.CheckResult)).ToArray());
                    _icFiles.SetNormatState();
                    this.DoInvoke(() => bt_Ok.Enabled = _icFiles.GetSelectedItems().Any(x => x.CheckResult == CheckRuleResult.Success));
                });
            }
        }

        /// <summary>
        /// Sort key for package items: Success 1, Warning 2, Attention 3, and anything else, such
        /// as Fail, 4.
        /// </summary>
        private static int GetOrderIndex(CheckRuleResult crr)
        {
            switch (crr)
            {
                case CheckRuleResult.Success:
                    return 1;
                case CheckRuleResult.Warning:
                    return 2;
                case CheckRuleResult.Attention:
                    return 3;
                default:
                    return 4;
            }
        }

        /// <summary>
        /// Ok stays enabled only while a selected item passed every check.
        /// </summary>
        private void _icFiles_SelectionChanged(object sender, EventArgs e)
        {
            bt_Ok.Enabled = _icFiles.GetSelectedItems().Any(x => x.CheckResult == CheckRuleResult.Success);

        }

        /// <summary>
        /// Runs when Ok is clicked; the designer gives bt_Ok DialogResult.OK, and Files is filled
        /// from each selected item's Data, which holds the path/metadata pair.
        /// </summary>
        private void bt_Ok_Click(object sender, EventArgs e)
        {
            Files = _icFiles.GetSelectedItems()
                .Select(x => (KeyValuePair<string, FullPackageMetadata>)x.Data).ToArray();
        }
    }
}
