/*
 * A WinForms control that gathers what is needed to check EM at a station: an output device, a
 * region code and a station code, then an EM package and its access key. It keeps no business
 * logic of its own. The buttons and the device list raise OnStationInfoChanged, OnEMChanged,
 * OnKeyChanged and OnDeviceChanged, and the presenter replies through SetStationInfo, SetEm,
 * SetKey and SetDevice. Each of those updates private state and calls RefreshView. Init must run
 * first, because it stores the station type, regions, codes, paths and device list that every
 * later refresh and validation reads. Applying new codes clears the EM and key, and loading an EM
 * clears the key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Controls;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.MVP.Interfaces;

namespace Evvetia.Common.MVP.Views
{
    public partial class PrepareForCheckEMView : BaseUserControl, IPrepareForCheckEMView
    {
        #region Свойства реализации

        /// <summary>
        /// Set by Init. It picks the information text, the device header, whether the device row is
        /// shown, and the EM header and button state.
        /// </summary>
        private StationType CurrentStationType { get; set; }

        #endregion

        #region Внутренние переменные и свойства реализации

        /// <summary>
        /// The getter calls the container on every access; nothing is cached in the control.
        /// </summary>
        private ILogger Logger
        {
            get { return AutofacBuilder.Get<ILogger>(); }
        }

        /// <summary>
        /// Only the keys are read: ValidateStationInfo accepts a region code only if it is a key
        /// here.
        /// </summary>
        private Dictionary<int, string> Regions { get; set; }

        private int RegionCode { get; set; }

        private int StationCode { get; set; }

        /// <summary>
        /// Internet mode versus CD mode; RefreshView uses it to enable the EM and key buttons and
        /// to choose the EM header.
        /// </summary>
        private bool IsInternet { get; set; }

        /// <summary>
        /// Null means no EM is loaded; RefreshView then shows "Не загружен" in red.
        /// </summary>
        private string EmPath { get; set; }

        /// <summary>
        /// Null means no key is loaded; shown the same way as a missing EM.
        /// </summary>
        private string KeyPath { get; set; }

        /// <summary>
        /// The same list is bound to cbb_Devices; RefreshView checks its count to fall back to the
        /// first item.
        /// </summary>
        private List<string> DevicesDataSource { get; set; }

        /// <summary>
        /// When null, RefreshView selects the first device if there is one.
        /// </summary>
        private string DeviceName { get; set; }

        /// <summary>
        /// SetStationTypeLabelsText shows this for any type other than CDStation and VoiceStation.
        /// </summary>
        private string information_PrintStation = 
            "Выберите принтер, а также установите код региона и код ППЭ, соответствующий ЭМ, " + 
            "которые необходимо проверить, и нажмите \"Применить\". \r\nЗатем загрузите интернет-пакет и ключ доступа к ЭМ.";
        
        /// <summary>
        /// Shown only for VoiceStation.
        /// </summary>
        private string information_VoiceStation =
            "Выберите аудиоустройство, а также установите код региона и код ППЭ, соответствующий ЭМ, " +
            "которые необходимо проверить, и нажмите \"Применить\". \r\nЗатем загрузите интернет-пакет и ключ доступа к ЭМ.";
        
        /// <summary>
        /// Shown only for CDStation; this text does not mention a device, because the device row is
        /// hidden for this type.
        /// </summary>
        private string information_KegeStation = "Установите код региона и код ППЭ, соответствующий ЭМ, " +
            "которые необходимо проверить, и нажмите \"Применить\". \r\nЗатем загрузите интернет-пакет и ключ доступа к ЭМ.";

        private string emHeaderInternet = "Интернет-пакет: ";

        /// <summary>
        /// Used only for a CD station that is not in internet mode.
        /// </summary>
        private string emHeaderKegeCD = "КИМ: ";

        private string deviceHeaderPrint = "Принтер: ";

        /// <summary>
        /// Used only for VoiceStation; every other type gets the printer header.
        /// </summary>
        private string deviceHeaderVoice = "Аудиоустройство: ";

        #endregion

        #region Конструкторы
        /// <summary>Конструктор для окна выбора ЭМ для проверки на ППЭ</summary>
        public PrepareForCheckEMView()
        {
            // Стандартный конструктор Visual Studio
            InitializeComponent();
        }
        #endregion

        #region Обработка событий
        #region Обработчики ввода кодов

        /// <summary>Обработка события после ввода данных в поле для указания кода региона</summary>
        private void ntb_RegionCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only a backspace reaches the next line, which marks the key as not handled so the
            // box processes it; every other key leaves Handled as it was.
            if (e.KeyChar != '\b')
                return;
            e.Handled = false;
        }

        /// <summary>Обработка события после ввода данных в поле для указания кода ППЭ</summary>
        private void ntb_StationCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same backspace rule as the region code box.
            if (e.KeyChar != '\b')
                return;
            e.Handled = false;
        }


        #endregion

        #region Обработка событий кнопок главного экрана

        #region Выбор и загрузка ЭМ, ключа и устройства

        /// <summary>Обработка события для кнопки применения выбранных региона и ППЭ</summary>
        private void btn_SaveStationInfo_Click(object sender, EventArgs e)
        {
            // Validates and sends the values typed in the boxes, not RegionCode and StationCode;
            // those change only when the presenter answers through SetStationInfo.
            if (ValidateStationInfo())
                OnStationInfoChanged?.Invoke(ntb_RegionCode.Value, ntb_StationCode.Value);
            else{
                MessageBox.Show("Введены некорректные данные. ", "Применение настроек", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>Обработка события для кнопки выбора ЭМ для печати</summary>
        private void btn_EmSelector_Click(object sender, EventArgs e)
        {
            // The view does not pick the EM file itself; the presenter does and reports back
            // through SetEm.
            OnEMChanged?.Invoke();
        }

        /// <summary>Обработка события для кнопки выбора ключа доступа к ЭМ для печати</summary>
        private void btn_KeyUpload_Click(object sender, EventArgs e)
        {
            // The dialog is prepared again before every showing, so settings from an earlier use
            // are not relied on.
            openFileDialog1.PrepareToKeyLoad();
            Logger.Info("Получение списка дисков для загрузки ключа");
            // Only OK raises OnKeyChanged, with the chosen path; cancelling leaves the current key
            // in place.
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                OnKeyChanged?.Invoke(openFileDialog1.FileName);
        }

        /// <summary>Обработка события выбора устройства в списке</summary>
        private void cbb_Devices_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no ValueMember, SelectedValue is the bound item itself, a device name string.
            // It is null when nothing is selected, for example at index -1, and then no event is
            // raised.
            if (cbb_Devices.SelectedValue != null)
                OnDeviceChanged?.Invoke(cbb_Devices.SelectedValue.ToString());
        }
        #endregion

        #endregion

        #endregion

        #region Работа с формой
        #region Вспомогательные методы

        /// <summary>Обновление представления на форме</summary>
        private void RefreshView()
        {
            // Puts the stored codes back into the boxes, which discards any edits that were not
            // applied.
            ntb_RegionCode.Value = RegionCode;
            ntb_StationCode.Value = StationCode;

            // If the EM button is disabled, the label reads "Не предусмотрен" instead of a path.
            btn_EmSelector.Enabled = IsInternet || CurrentStationType == StationType.CDStation;
            lbl_EmName.Text = (IsInternet || 
                CurrentStationType == StationType.CDStation) ? (EmPath ?? "Не загружен") : "Не предусмотрен";
            // The colour depends only on EmPath, so "Не предусмотрен" is also red when no EM is
            // set.
            lbl_EmName.ForeColor = EmPath == null ? Color.Red : Color.Green;

            // This reduces to "enabled unless in internet mode with no EM loaded". IsInternet true
            // with EmPath null gives false; IsInternet false gives true.
            btn_KeyUpload.Enabled = (IsInternet && EmPath != null) || !IsInternet;
            lbl_KeyName.Text = KeyPath ?? "Не загружен";
            lbl_KeyName.ForeColor = KeyPath == null ? Color.Red : Color.Green;

            // If DeviceName is in the list, its index is selected. If it is not in the list,
            // IndexOf gives -1 and clears the selection. If DeviceName is null and devices exist,
            // index 0 is selected; with no devices, -1.
            cbb_Devices.SelectedIndex = DeviceName != null ? cbb_Devices.Items.IndexOf(DeviceName) : 
                                        DevicesDataSource != null && DevicesDataSource.Count > 0 ? 0 : -1;

            // The "КИМ: " header is used only for a CD station outside internet mode; every other
            // case shows the internet package header.
            lbl_EmHeader.Text = (CurrentStationType == StationType.CDStation & !IsInternet) ? 
                                emHeaderKegeCD : emHeaderInternet;
        }

        /// <summary>Задать описание ПЭ относительно его типа</summary>
        private void SetStationTypeLabelsText()
        {
            lbl_Information.Text = CurrentStationType == StationType.CDStation ?
                                information_KegeStation : CurrentStationType == StationType.VoiceStation ?
                                information_VoiceStation : information_PrintStation;

            lbl_DeviceHeader.Text = CurrentStationType == StationType.VoiceStation?
                                deviceHeaderVoice : deviceHeaderPrint;

            // For any type other than print or voice, the device row is hidden and row 1 collapses
            // to zero height. Nothing in this control makes it visible again.
            if (CurrentStationType != StationType.PrintStation && 
                CurrentStationType != StationType.VoiceStation)
            {
                flp_DeviceHeader.Visible = false;
                tableLayoutPanel1.RowStyles[1].SizeType = SizeType.Absolute;
                tableLayoutPanel1.RowStyles[1].Height = 0;
            }
        }

        /// <summary>Инициализация списка регионов и их кодов, а также выполнение основной регистрации</summary>
        /// <inheritdoc cref="StationType"/>
        public void Init(StationType stationType,
            Dictionary<int, string> regions,
            int regionCode,
            int stationCode,
            bool isInternet,
            string emPath,
            string keyPath,
            List<string> devicesDataSource, 
            string deviceName)
        {
            // State is stored before SetStationTypeLabelsText and RefreshView read it. DataSource
            // is bound before DeviceName is assigned, so a selection change raised by binding
            // happens while the old DeviceName is still set.
            CurrentStationType = stationType;
            Regions = regions;
            RegionCode = ntb_RegionCode.Value =  regionCode;
            StationCode = ntb_StationCode.Value = stationCode;
            IsInternet = isInternet;
            EmPath = emPath;
            KeyPath = keyPath;
            cbb_Devices.DataSource = DevicesDataSource = devicesDataSource;
            DeviceName = deviceName;
            SetStationTypeLabelsText();
            RefreshView();
        }

        /// <summary>Проверка введенных данных</summary>
        /// <returns>True, если регион выбран правильно, и ППЭ введен корректно</returns>
        private bool ValidateStationInfo()
        {
            // Example: region 77 passes only if it is a key in Regions. Station 0 is rejected,
            // 9999 is accepted, and 10000 is rejected.
            return Regions.ContainsKey(ntb_RegionCode.Value) && 
                   ntb_StationCode.Value > 0 && ntb_StationCode.Value <= 9999;
        }

        #endregion

        #region Открытие и закрытие окна
        /// <summary>Очистка ресурсов, используемых контрелом</summary>
        /// <param name="disposing"><b>true</b> если управляемые ресурсы должны быть удалены; иначе, <b>false</b>. </param>
        protected override void Dispose(bool disposing)
        {
            // The designer's components are released only on an explicit dispose, not on
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #endregion

        #region Обработчики событий - уведомления об изменениях
        /// <summary>Применить введенные регион и ППЭ (см. сопутствующий код)</summary>
        public event Action<int, int> OnStationInfoChanged;

        /// <summary>Выбрать новый ЭМ для печати (см. сопутствующий код)</summary>
        public event Action OnEMChanged;

        /// <summary>Выбрать новый ключ доступа к ЭМ для печати (см. сопутствующий код)</summary>
        public event Action<string> OnKeyChanged;

        /// <summary>Выбрать новое устройство (см. сопутствующий код)</summary>
        public event Action<string> OnDeviceChanged;

        /// <summary>Загрузка представления</summary>
        event EventHandler IView.Load
        {
            // Forwards the interface's Load event to the control's own Load, so a presenter that
            // subscribes through IView receives the real event.
            add { Load += value; }
            remove { Load -= value; }
        }

        #endregion

        #region Обновление данных

        /// <summary>Установить регион и код ППЭ</summary>
        /// <param name="regionCode">Код региона</param>
        /// <param name="stationCode">Код ППЭ</param>
        /// <param name="isInternet">Интернет-печать либо CD-печать</param>
        public void SetStationInfo(int regionCode, int stationCode, bool isInternet)
        {
            // New codes make the loaded EM and key invalid, so both are cleared and must be loaded
            // again.
            RegionCode = ntb_RegionCode.Value = regionCode;
            StationCode = ntb_StationCode.Value = stationCode;
            IsInternet = isInternet;
            EmPath = KeyPath = null;
            RefreshView();
        }

        /// <summary>Установить загруженный ЭМ</summary>
        /// <param name="filename">Путь к загруженному ЭМ</param>
        /// <param name="isSuccess">Статус переключения: успешно или нет</param>
        public void SetEm(string filename, bool isSuccess)
        {
            // On failure, the text passed as filename is shown as the error message, and the
            // stored state stays as it was.
            if (isSuccess && filename != null)
            {
                EmPath = filename;
                // A new EM makes the previous key invalid, so the key must be chosen again.
                KeyPath = null;
                RefreshView();
            }
            else
                MessageBox.Show(filename, "Загрузка ЭМ", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Установить ключ доступа к ЭМ</summary>
        /// <param name="filename">Путь для открытия загруженного ключа</param>
        /// <param name="isSuccess">Статус переключения: успешно или нет</param>
        public void SetKey(string filename, bool isSuccess)
        {
            // Same pattern as SetEm, except the EM stays and only the key path is replaced.
            if (isSuccess && filename != null)
            {
                KeyPath = filename;
                RefreshView();
            }
            else
                MessageBox.Show(filename, "Загрузка ключа доступа к ЭМ", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Установить устройство вывода</summary>
        /// <param name="deviceName">Название выбранного устройства</param>
        public void SetDevice(string deviceName)
        {
            // Null signals failure: an error is shown and the previously selected device is kept.
            if (deviceName != null)
            {
                DeviceName = deviceName;
                RefreshView();
            }
            else
                MessageBox.Show("При выборе устройства возникла ошибка. ", "Выбор устройства", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion
    }
}
