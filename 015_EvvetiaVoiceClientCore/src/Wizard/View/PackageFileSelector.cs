/*
 * Lets the user pick a removable drive, find a package folder on it, check each file in that
 * folder against the station's exam settings and return the chosen files. On load and on every USB
 * change the drive list is rebuilt, and a background scan marks a drive as usable once its package
 * folder holds at least one .pem file. The select button reads every file in the folder of the one
 * usable selected drive and turns each into a list item. That item is marked invalid format,
 * rejected for mismatched metadata, or loadable. The OK button is enabled only while a loadable
 * item is selected, and clicking it copies the selected items' data into Files for the host to
 * read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using Evvetia.FileManager;
using System.Linq;
using System.Windows.Forms;
using Files.Core;
using Evvetia.Common.CommonConstants;
using Evvetia.Common.Extensions;
using Evvetia.Common.Helper;
using Evvetia.Common.MVP.Views;
using Evvetia.Common.Services;
using Evvetia.Common.WMI;
using Evvetia.Crypto.Interfaces;
using Evvetia.Creator.Package;
using Evvetia.Entities;
using Evvetia.Entities.Packages;
using Evvetia.Serializer.Serializer;
using Evvetia.ValidationMessage.Enums;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource.Data;
using UICommon;

namespace Evvetia.Voice.Client.Core.Wizard.View
{
	/// <summary>
	/// Hosted in a form: bt_Ok carries DialogResult.OK and bt_Cancel sets DialogResult.Cancel on
	/// the parent form, so the host tells the outcome apart by the form's result.
	/// </summary>
	public class PackageFileSelector : BaseUserControl, IPackageFileSelector
	{
        /// <summary>
        /// Keyed by full file path, each value holding the file's raw bytes and its package
        /// metadata; it is assigned only in bt_Ok_Click and stays null until then.
        /// </summary>
        public KeyValuePair<string, Tuple<byte[], PackageMetadata>>[] Files { get; private set; }

	    private readonly IWMIEvents _wmiEvents;
	    private readonly IBSerializer _serializer;
	    private readonly IPackageCreator _packageCreator;
	    private readonly ICommonConstants _commonConstants;
	    private string[] _files;
	    /// <summary>
	    /// Folder name looked for directly under each drive root, taken from
	    /// ReservePackVoiceFolderName once in the constructor.
	    /// </summary>
	    private string PackagesFolderName;


	    public PackageFileSelector(IWMIEvents wmiEvents, IBSerializer serializer, IPackageCreator packageCreator, ICommonConstants commonConstants)
	    {
	        _wmiEvents = wmiEvents;
	        _serializer = serializer;
	        _packageCreator = packageCreator;
	        _commonConstants = commonConstants;
	        InitializeComponent();
            Load += PackageFileSelector_Load;

	        // The USB handler is routed through DoInvoke, the same helper the background folder
	        // scan uses before it touches controls.
	        _wmiEvents.OnUsbChange += () => this.DoInvoke(_wmiEvents_OnUsbChange);
	        _icFiles.SelectionChanged += _icFiles_SelectionChanged;

	        PackagesFolderName = _commonConstants.ReservePackVoiceFolderName;
	    }

        /// <summary>
        /// Resyncs the drive list with the removable drives present now. Items whose key matches no
        /// drive are gathered first and removed after the loop, because the Items collection cannot
        /// change while it is being enumerated. Drives still present are rescanned and new drives
        /// are added. The "NoCard" placeholder matches no drive root, so the first USB change
        /// removes it.
        /// </summary>
        void _wmiEvents_OnUsbChange()
	    {
	        // The select button stays off until a scan started below finds a package folder again.
	        _btnSeletDisk.Enabled = false;
	        List<string> lostDisks = new List<string>();
	        var currevent = DriveInfo.GetDrives().Where(x => x.IsRemovable());
	        foreach (ListViewItem di in viewdisk.Items)
	        {
	            var currDisk = currevent.FirstOrDefault(x => x.Name == di.Name);
	            if (currDisk == null)
	            {
                    lostDisks.Add(di.Name);
	                
	            }
	            else
	            {
	                FindExamFolder(di, currDisk);
	            }
                
	        }

	        if (lostDisks.Any())
	        {
	            foreach (var lostDiskKey in lostDisks)
	            {
	                viewdisk.Items.RemoveByKey(lostDiskKey);
	            }
	        }

	        foreach (var driveInfo in currevent)
	        {
	            var lstItem = viewdisk.Items.Find(driveInfo.Name, true);
                if(lstItem==null||!lstItem.Any())
                    AddDisk(driveInfo);
	        }

	    }

	    /// <summary>
	    /// The drive list is cleared first, which also drops the sample items the designer adds.
	    /// </summary>
	    private void PackageFileSelector_Load(object sender, EventArgs e)
	    {
	       
	        _icFiles.MultiSelect = false;

	        viewdisk.Items.Clear();
            bt_Ok.Enabled = false;
            _btnSeletDisk.Enabled = false;

	        var drives = DriveInfo.GetDrives();
	        foreach (DriveInfo di in drives)
	        {
                if (!di.IsRemovable()) continue;

	            AddDisk(di);
	        }

	        if (viewdisk.Items.Count == 0)
	        {
	            // Placeholder shown when no removable drive exists; its image index is neither 0
	            // nor 1, so the select click never treats it as a usable drive.
	            ListViewItem bt = new ListViewItem
	            {
	                Text = "Флеш-накопитель не обнаружен",
	                Name = "NoCard",
	                ImageIndex = 2,
	                BackColor = Color.White,
	                Font = new Font("Segoe UI", 10.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte) (204)))
	            };
	            viewdisk.Items.Add(bt);
	        }
	    }

	    /// <summary>
	    /// The item key is the drive root name, such as "E:\", which the USB handler uses to match
	    /// and remove items. It starts with image 1 and a DriveInfo tag until the scan succeeds.
	    /// </summary>
	    private void AddDisk(DriveInfo di)
	    {
	        ListViewItem bt = new ListViewItem
	        {
	            Tag = di,
	            Name = di.Name,
	            ImageIndex = 1,
	            Text = di.Name,
	            BackColor = Color.White,
	            Font = new Font("Segoe UI", 10.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)))
	        };
	        FindExamFolder(bt, di);
	        viewdisk.Items.Add(bt);
	    }

	    /// <summary>
	    /// Runs on a pool task so slow or unready drives do not block the UI. For drive "E:\" it
	    /// checks "E:\" plus PackagesFolderName and needs at least one top-level *.pem file. On
	    /// success it swaps the tag to that DirectoryInfo and sets image 0 on the UI thread. Any
	    /// exception is swallowed and leaves the item as it was.
	    /// </summary>
	    private void FindExamFolder(ListViewItem bt, DriveInfo di)
	    {
	        TaskPool.RunTask(() =>
	        {
	            try
	            {
                    DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(di.RootDirectory.FullName, PackagesFolderName));
	                if (!dirInfo.Exists)
	                    return;

	                if (!dirInfo.GetFiles("*.pem",SearchOption.TopDirectoryOnly).Any()) return;

	                this.DoInvoke(() =>
	                {
	                    _btnSeletDisk.Enabled = true;
	                    bt.Tag = dirInfo;
	                    bt.ImageIndex = 0;
                    });
	               
	            }
	            catch
	            {
	            }
	        });
	    }

	    /// <summary>
	    /// Empties only the file list; the drive list is kept.
	    /// </summary>
	    public void Clear()
	    {
	        _icFiles.Clear();
	    }
        
	    /// <summary>
	    /// Accepts only names that split on '-' into exactly seven parts. Parts 0, 1, 3 and 4 must
	    /// be integers and part 2 a yyyyMMdd date. Part 5 is kept as text and part 6 is not read.
	    /// Any other shape returns null.
	    /// </summary>
	    private static AuditoriumItem ParseAuditorium(string folderName)
	    {
	        AuditoriumItem auditoriumItem = null;
	        var folderParts = folderName.Split('-');

	        if (folderParts.Length == 7 &&
	            int.TryParse(folderParts[0], out int regionCode) &&
	            int.TryParse(folderParts[1], out int subjectCode) &&
	            DateTime.TryParseExact(folderParts[2], "yyyyMMdd", CultureInfo.InvariantCulture,
	                DateTimeStyles.None, out DateTime examDate) &&
	            int.TryParse(folderParts[3], out int stationCode) &&
	            int.TryParse(folderParts[4], out int auditoriumNumber))
	        {
	            auditoriumItem = new AuditoriumItem
	            {
	                RegionCode = regionCode,
	                SubjectCode = subjectCode,
	                ExamDate = examDate,
	                StationCode = stationCode,
	                AuditoriumNumber = auditoriumNumber,
	                PlaceNumber = folderParts[5]
	            };
	        }

	        return auditoriumItem;
	    }

	    public class AuditoriumItem
	    {
	        public int RegionCode { get; set; }
	        public int SubjectCode { get; set; }
	        public DateTime ExamDate { get; set; }
	        public int StationCode { get; set; }
	        public int AuditoriumNumber { get; set; }
	        public string PlaceNumber { get; set; }
	    }

	    /// <summary>
	    /// A null parent yields an empty sequence; otherwise only the immediate subfolders are
	    /// returned.
	    /// </summary>
	    private IEnumerable<DirectoryInfo> GetChildDirectories(DirectoryInfo parent)
	    {
	        if (parent == null)
	        {
                return Enumerable.Empty<DirectoryInfo>();

            }

            return parent.GetDirectories();
	    }

	    /// <summary>
	    /// Does nothing when the control sits in no form; otherwise it cancels and closes that
	    /// form.
	    /// </summary>
	    private void bt_Cancel_Click(object sender, EventArgs e)
	    {
	        var a = FindForm();
            if (a == null)
                return;

            a.DialogResult = DialogResult.Cancel;
            a.Close();
            
	    }

        /// <summary>
        /// Produces one entry per input path. A file is read fully into bytes and then re-read from
        /// the start for its metadata. If opening, reading or parsing fails, the entry's value is
        /// null, which CreateItem later shows as an invalid-format item.
        /// </summary>
        private Dictionary<string,Tuple<byte[],PackageMetadata>> ReadPackage(string[] fileNames)
	    {
            Dictionary < string , Tuple < byte [] , PackageMetadata >> rsult = new Dictionary<string, Tuple<byte[], PackageMetadata>>();

	        foreach (var fileName in fileNames)
	        {
	            try
	            {
                    using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        var b = fileStream.ReadFully(true);

                        // ReadFully leaves the stream at its end, so it must be rewound before the
                        // metadata reader can see the header.
                        fileStream.Position = 0;
                        var packageMetadata = _packageCreator.ReadMetadataPackage(fileStream, false);

                        rsult[fileName] = new Tuple<byte[], PackageMetadata>(b, packageMetadata);
                    }
                }
	            catch
	            {
	                rsult[fileName] = null;
	            }
	        }

	        return rsult;

	    }

	     #region Обработка файлов пакета данных

	    /// <summary>
	    /// A null tuple means ReadPackage failed; null metadata means the file was read but is not
	    /// a package. Both become the invalid-format item.
	    /// </summary>
	    private Item CreateItem(KeyValuePair<string, Tuple<byte[], PackageMetadata>> file)
	    {
            var packData = file.Value;
	        if (packData == null || packData.Item2 == null)
	            return InvalidFormat(file);

	        return CheckHeader(file);
	    }

	    private Item CheckHeader(KeyValuePair<string, Tuple<byte[], PackageMetadata>> file)
	    {
	        string invalidParamsMessage;
	        string errorsMessage;
	        string recomendationMessage;
	        string informationMessage;
	        if (!IsSuccessMetadata(file.Value.Item2, out invalidParamsMessage, out errorsMessage, out recomendationMessage,
	            out informationMessage))
	            return InvalidMetadata(file, invalidParamsMessage, errorsMessage, recomendationMessage, informationMessage);

	        // Data keeps the file pair so bt_Ok_Click can hand it back through Files.
	        return new Item(file.Key)
	        {
	            CheckResult = CheckRuleResult.Normal,
	            Text = string.Format("{0}\nДоступен для загрузки", Path.GetFileName(file.Key)),
	            Data = file
	        };
	    }

	    /// <summary>
	    /// The list shows a short line naming the mismatched parameters, while DataError carries
	    /// the full detail: a header with errors, then numbered recommendations, the invalid
	    /// parameters and the package values.
	    /// </summary>
	    private static Item InvalidMetadata(KeyValuePair<string, Tuple<byte[], PackageMetadata>> file, string invalidParamsMessage,
	        string errorsMessage, string recomendationMessage, string information)
	    {
	        return new Item(file.Key)
	        {
	            CheckResult = CheckRuleResult.Error,
	            Text = string.Format("{0}.\nЗагрузка запрещена. {1} пакета не соответствуют текущим настройкам станции", Path.GetFileName(file.Key),
	                invalidParamsMessage),
                DataError = new DataError
	            {
	                Title = "Пакет не соответствует настройкам станции",
	                RedText = string.Format("Пакет не может быть загружен.\n{0}", Path.GetFileName(file.Key)),
	                Header = errorsMessage,
	                Text =
	                    string.Format("{0}\r\nНеверные данные: {1}\r\n{2}", recomendationMessage, invalidParamsMessage,
	                        information)
	            },
	            Data = file
	        };
	    }

        /// <summary>
        /// The subject must always equal the station's current subject. Exam date and region must
        /// match the loaded symmetric key unless the key status is StringKey, in which case they
        /// are skipped. With no symmetric key loaded, both date and region fail. For example, a
        /// non-StringKey status, no key and a matching subject give invalid parameters
        /// "Дата/Регион".
        /// </summary>
        private static bool IsSuccessMetadata(PackageMetadata packageMetadata, out string invalidParamsMessage,
	        out string errorsMessage, out string recomendationMessage, out string informationMessage)
	    {
	        invalidParamsMessage = string.Empty;
	        errorsMessage = string.Empty;
	        recomendationMessage = string.Empty;
	        informationMessage = string.Empty;
	        var currentExamInfo = Core.Loggers.Events.GetAuditoriumInfo();

	        var keyStatus = AppConfigContainer.IsKeyToDecryptEvvetiaLoad();
	        var symmetricKeyInfo = Core.Loggers.Events.GetSymmetricKeyContainer();

	        // && binds tighter than ||, so each of the first two clauses reads as "StringKey, or
	        // key present and value equal".
	        bool result = (keyStatus == KeyLoadStatus.StringKey
	                || (symmetricKeyInfo?.SymmetricKey != null) &&
	                packageMetadata.ExamDate.Date == symmetricKeyInfo.SymmetricKey.ExamDate.Date)
	            && (keyStatus == KeyLoadStatus.StringKey || (symmetricKeyInfo?.SymmetricKey != null) &&
	                packageMetadata.RegionCode == symmetricKeyInfo.SymmetricKey.RegionCode)
	            && (packageMetadata.SubjectCode == currentExamInfo.SubjectCode.SubjectCode);

	        if (!result)
	        {
	            List<string> invalidParams = new List<string>();
	            List<string> errors = new List<string>();
	            List<string> recomendations = new List<string>();
	            List<string> information = new List<string>();

	            if (packageMetadata.SubjectCode != currentExamInfo.SubjectCode.SubjectCode)
	            {
	                invalidParams.Add("Предмет");
	                errors.Add("Предмет пакета не соответствует предмету на станции.");
	                recomendations.Add("Убедитесь, что пакет с другим предметом предназначен для данной станции, при необходимости перезапустите станцию и выберите экзамен по другому предмету.");
                    recomendations.Add("В случае правильности предмета на станции, используйте другой пакет из числа доступных для загрузки.");
                    recomendations.Add("В случае отсутствия пакета по нужному предмету сохраните или запросите новый пакет.");
	                information.Add(string.Format("Предмет: {0:00} - {1}", packageMetadata.SubjectCode, DatasourceDataExtension.GetSubjectName(packageMetadata.SubjectCode)));
	            }

	            // The date and region blocks repeat the clause tests of result, so every false
	            // clause adds exactly one block of messages.
	            if (keyStatus != KeyLoadStatus.StringKey)
	            {
	                if (symmetricKeyInfo?.SymmetricKey == null || packageMetadata.ExamDate.Date != symmetricKeyInfo.SymmetricKey.ExamDate.Date)
	                {
	                    invalidParams.Add("Дата");
	                    errors.Add("Дата экзамена пакета не соответствует дате экзамена на станции.");
                        recomendations.Add("Убедитесь, что пакет с другой датой экзамена предназначен для данной станции, при необходимости перезапустите станцию и выберите экзамен на другую дату.");
                        recomendations.Add("В случае правильности даты экзамена на станции, используйте другой пакет из числа доступных для загрузки.");
                        recomendations.Add("В случае отсутствия пакета на нужную дату сохраните или запросите новый пакет.");
                        information.Add(string.Format("Дата экзамена: {0:dd.MM.yyyy}", packageMetadata.ExamDate));
                    }
	            }

	            if (keyStatus != KeyLoadStatus.StringKey)
	            {
	                if (symmetricKeyInfo?.SymmetricKey == null || packageMetadata.RegionCode != symmetricKeyInfo.SymmetricKey.RegionCode)
	                {
	                    var regionName = string.Format("{0:00} - {1}", packageMetadata.RegionCode,
	                        packageMetadata.RegionCode.GetRegionName());
	                    invalidParams.Add("Регион");
	                    errors.Add("Регион пакета не соответствует загруженному ключу доступа к ЭМ на станции.");
                        recomendations.Add("Убедитесь в правильности региона пакета. В случае правильности, загрузите ключ доступа для другого региона, или обратитесь на горячую линию.");
	                    information.Add(string.Format("Регион пакета: {0}", regionName));
	                }
	            }

	            // Aggregate without a seed throws on an empty list. This works only because each
	            // failing rule adds to all four lists, so any new rule that can make result false
	            // must add entries here too.
	            invalidParamsMessage = invalidParams.Aggregate((f, s) => f + "/" + s);
	            errorsMessage = errors.Aggregate((f, s) => f + Environment.NewLine + s);
	            // Numbers come from IndexOf, which finds the first equal text, so numbering stays
	            // 1, 2, 3… only while the recommendation texts differ. With subject and region
	            // failing, the subject lines are 1 to 3 and the region line is 4.
	            recomendationMessage = recomendations.Select(x => string.Format("{0}. {1}", recomendations.IndexOf(x) + 1, x)).Aggregate((f, s) => f + Environment.NewLine + s);
	            informationMessage = information.Aggregate((f, s) => f + Environment.NewLine + s);
	        }

	        return result;
	    }

	    /// <summary>
	    /// Built for files that could not be read or carry no metadata; Data still holds the pair
	    /// so the item can be selected like any other.
	    /// </summary>
	    private static Item InvalidFormat(KeyValuePair<string, Tuple<byte[], PackageMetadata>> file)
	    {
	        return new Item(file.Key)
	        {
	            CheckResult = CheckRuleResult.Error,
	            Text = string.Format("{0}.\nФайл повреждён или не является пакетом", Path.GetFileName(file.Key)),
	            DataError = new DataError
	            {
	                Title = "Файл повреждён или не является пакетом",
	                RedText = string.Format("Файл не может быть загружен\n{0}", Path.GetFileName(file.Key)),
	                Header = "Файл повреждён или не является пакетом. Загрузка невозможна",
	                Text = "Дальнейшие действия:\r\n1. Повторите или используйте другой пакет для загрузки на станцию.\r\n2. В случае отсутствия другого пакета повторите его сохранение на флеш-накопитель."
	            },
	            Data = file
	        };
	    } 
        #endregion

	    /// <summary>
	    /// Only selected drives with image 0 count, and their tag is then the package
	    /// DirectoryInfo. Items come from SelectedItems, so their Selected flag is always true. A
	    /// folder is therefore picked only when exactly one such drive is selected. Every top-level
	    /// file in it is read, not only .pem files, and each becomes one list item.
	    /// </summary>
	    private void _btnSeletDisk_Click(object sender, EventArgs e)
	    {
	        _icFiles.Clear();
            List<Tuple<DirectoryInfo, bool>> packages = new List<Tuple<DirectoryInfo, bool>>();
	        foreach (ListViewItem selectedItem in viewdisk.SelectedItems)
	        {
	            if (selectedItem.ImageIndex != 0)
	                continue;
	            packages.Add(new Tuple<DirectoryInfo, bool>(selectedItem.Tag as DirectoryInfo,selectedItem.Selected));

	        }
            DirectoryInfo folder = null;
	        if (packages.Count == 1)
	            folder = packages[0].Item1;
	        else if (packages.Count > 1)
	        {
	            int selPackages = packages.Count(x => x.Item2);
                if(selPackages==1)
                    folder = packages.FirstOrDefault(x => x.Item2).Item1;
	        }
	        if (folder != null)
	        {
	            foreach (var keyValuePair in ReadPackage(folder.GetFiles().Select(x => x.FullName).ToArray()))
	            {
	                var result = CreateItem(keyValuePair);
	                _icFiles.AddItems(new[] { result });

	            }
                this.DoInvoke(() =>
                {
                    // Recomputed after loading because the new items may come with a selection
                    // already set.
                    bt_Ok.Enabled = _icFiles.GetSelectedItems().Any(x => x.CheckResult == CheckRuleResult.Normal);
                });
	            
	            
	        }
	    }

	    /// <summary>
	    /// OK is allowed only while at least one selected item passed every check.
	    /// </summary>
	    private void _icFiles_SelectionChanged(object sender, EventArgs e)
	    {
	        bt_Ok.Enabled = _icFiles.GetSelectedItems().Any(x => x.CheckResult == CheckRuleResult.Normal);
        }

	    /// <summary>
	    /// Copies the Data of every selected item, whatever its check result, into Files; the list
	    /// allows multiple selection.
	    /// </summary>
	    private void bt_Ok_Click(object sender, EventArgs e)
	    {
	        Files = _icFiles.GetSelectedItems().Select(x => (KeyValuePair<string, Tuple<byte[], PackageMetadata>>)x.Data).ToArray();
        }

	    #region Component Designer generated code
		/// <summary> 
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Код, автоматически созданный конструктором компонентов

		/// <summary>
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
            components = new Container();
            ListViewItem listViewItem1 = new ListViewItem("Disk A", 0);
            ListViewItem listViewItem2 = new ListViewItem("Disk C", 1);
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PackageFileSelector));
            pn_Disks = new Panel();
            viewdisk = new ListView();
            imageList1 = new ImageList(components);
            label1 = new Label();
            pn_Commands = new Panel();
            bt_Ok = new Button();
            bt_Cancel = new Button();
            panel1 = new Panel();
            _btnSeletDisk = new Button();
            label3 = new Label();
            _icFiles = new ItemsContainer();
            pn_Disks.SuspendLayout();
            pn_Commands.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // pn_Disks
            // 
            pn_Disks.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            pn_Disks.AutoScroll = true;
            pn_Disks.Controls.Add(viewdisk);
            pn_Disks.Controls.Add(label1);
            pn_Disks.Location = new Point(5, 0);
            pn_Disks.Name = "pn_Disks";
            pn_Disks.Size = new Size(540, 93);
            pn_Disks.TabIndex = 0;
            // 
            // viewdisk
            // 
            viewdisk.Dock = DockStyle.Fill;
            viewdisk.HideSelection = false;
            viewdisk.Items.AddRange(new ListViewItem[] {
            listViewItem1,
            listViewItem2});
            viewdisk.LargeImageList = imageList1;
            viewdisk.Location = new Point(0, 16);
            viewdisk.MultiSelect = false;
            viewdisk.Name = "viewdisk";
            viewdisk.Size = new Size(540, 77);
            viewdisk.SmallImageList = imageList1;
            viewdisk.TabIndex = 9;
            viewdisk.UseCompatibleStateImageBehavior = false;
            viewdisk.View = System.Windows.Forms.View.SmallIcon;
            // 
            // imageList1
            // 
            imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "diskGreen_24.png");
            imageList1.Images.SetKeyName(1, "diskRed_24.png");
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Dock = DockStyle.Top;
            label1.Font = new Font("Segoe UI", 8.25f);
            label1.Location = new Point(0, 0);
            label1.Name = "label1";
            label1.Padding = new Padding(0, 0, 0, 3);
            label1.Size = new Size(160, 16);
            label1.TabIndex = 3;
            label1.Text = "Выберите флеш-накопитель";
            // 
            // pn_Commands
            // 
            pn_Commands.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            pn_Commands.Controls.Add(bt_Ok);
            pn_Commands.Controls.Add(bt_Cancel);
            pn_Commands.Location = new Point(5, 449);
            pn_Commands.Name = "pn_Commands";
            pn_Commands.Padding = new Padding(0, 0, 22, 0);
            pn_Commands.Size = new Size(540, 33);
            pn_Commands.TabIndex = 9;
            // 
            // bt_Ok
            // 
            bt_Ok.BackColor = Color.White;
            bt_Ok.DialogResult = DialogResult.OK;
            bt_Ok.Dock = DockStyle.Left;
            bt_Ok.Enabled = false;
            bt_Ok.FlatStyle = FlatStyle.Flat;
            bt_Ok.Font = new Font("Segoe UI", 9F);
            bt_Ok.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.OK2_24;
            bt_Ok.ImageAlign = ContentAlignment.MiddleLeft;
            bt_Ok.Location = new Point(0, 0);
            bt_Ok.Margin = new Padding(6);
            bt_Ok.Name = "bt_Ok";
            bt_Ok.Size = new Size(127, 33);
            bt_Ok.TabIndex = 6;
            bt_Ok.Text = "Загрузить";
            bt_Ok.UseVisualStyleBackColor = false;
            bt_Ok.Click += new EventHandler(bt_Ok_Click);
            // 
            // bt_Cancel
            // 
            bt_Cancel.BackColor = Color.White;
            bt_Cancel.Dock = DockStyle.Right;
            bt_Cancel.FlatStyle = FlatStyle.Flat;
            bt_Cancel.Font = new Font("Segoe UI", 9F);
            bt_Cancel.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.redCross_24;
            bt_Cancel.ImageAlign = ContentAlignment.MiddleLeft;
            bt_Cancel.Location = new Point(391, 0);
            bt_Cancel.Margin = new Padding(6);
            bt_Cancel.Name = "bt_Cancel";
            bt_Cancel.Size = new Size(127, 33);
            bt_Cancel.TabIndex = 7;
            bt_Cancel.Text = "Отмена";
            bt_Cancel.UseVisualStyleBackColor = false;
            bt_Cancel.Click += new EventHandler(bt_Cancel_Click);
            // 
            // panel1
            // 
            panel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            panel1.Controls.Add(_btnSeletDisk);
            panel1.Location = new Point(5, 99);
            panel1.Name = "panel1";
            panel1.Padding = new Padding(0, 0, 22, 0);
            panel1.Size = new Size(540, 33);
            panel1.TabIndex = 11;
            // 
            // _btnSeletDisk
            // 
            _btnSeletDisk.BackColor = Color.White;
            _btnSeletDisk.Dock = DockStyle.Right;
            _btnSeletDisk.FlatStyle = FlatStyle.Flat;
            _btnSeletDisk.Font = new Font("Segoe UI", 9F);
            _btnSeletDisk.Image = global::Evvetia.Voice.Client.Core.Properties.Resources.OK2_24;
            _btnSeletDisk.ImageAlign = ContentAlignment.MiddleLeft;
            _btnSeletDisk.Location = new Point(391, 0);
            _btnSeletDisk.Margin = new Padding(6);
            _btnSeletDisk.Name = "_btnSeletDisk";
            _btnSeletDisk.Size = new Size(127, 33);
            _btnSeletDisk.TabIndex = 6;
            _btnSeletDisk.Text = "Выбрать";
            _btnSeletDisk.UseVisualStyleBackColor = false;
            _btnSeletDisk.Click += new EventHandler(_btnSeletDisk_Click);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Segoe UI", 8.25f);
            label3.Location = new Point(3, 135);
            label3.Name = "label3";
            label3.Size = new Size(228, 13);
            label3.TabIndex = 12;
            label3.Text = "Найденные на флеш-накопителе пакеты:";
            // 
            // _icFiles
            // 
            _icFiles.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            _icFiles.DisableSelection = false;
            _icFiles.Location = new Point(5, 151);
            _icFiles.MultiSelect = true;
            _icFiles.Name = "_icFiles";
            _icFiles.Size = new Size(540, 289);
            _icFiles.TabIndex = 10;
            _icFiles.VisibleStationCode = false;
            // 
            // PackageFileSelector
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            Controls.Add(label3);
            Controls.Add(panel1);
            Controls.Add(_icFiles);
            Controls.Add(pn_Commands);
            Controls.Add(pn_Disks);
            Name = "PackageFileSelector";
            Size = new Size(549, 484);
            pn_Disks.ResumeLayout(false);
            pn_Disks.PerformLayout();
            pn_Commands.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

		}
		#endregion

	    private DialogWindow _customDialog;
	    private IContainer components;
	    private Panel pn_Disks;
	    private Panel pn_Commands;
	    private Button bt_Ok;
	    private Button bt_Cancel;
	    private Label label1;
	    /// <summary>
	    /// Drive items keyed by root name. Image 0 with a DirectoryInfo tag marks a drive holding a
	    /// package folder; image 1 with a DriveInfo tag marks any other drive.
	    /// </summary>
	    private ListView viewdisk;
	    private ImageList imageList1;
	    /// <summary>
	    /// Holds one item per file read from the chosen folder; each item's Data is the
	    /// path-to-bytes-and-metadata pair.
	    /// </summary>
	    private ItemsContainer _icFiles;
	    private Panel panel1;
	    private Button _btnSeletDisk;
	    private Label label3;
	    #endregion
	}
}
