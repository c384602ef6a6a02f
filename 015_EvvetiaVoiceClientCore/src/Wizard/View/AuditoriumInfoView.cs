/*
 * Form for the workstation's details, built as a two-column table of label and control rows. The
 * presenter fills the lists through the Bind methods and sets values through the Set methods. Both
 * raise the _binding flag, so changes made by code are not taken as user edits. User edits go
 * through Changed, which refilters exams when the wave or subject changes, passes region and
 * station codes to the presenter's events and marks the step completed whenever ValidateForm
 * passes silently. Getters return 0, or -1 for the exam and null for names, when nothing is
 * chosen, which ValidateForm counts as missing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.StationLogic;
using Evvetia.Extension;
using Evvetia.Voice.Client.Core.Services.RegionSourceManagers;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource.Data;
using Region = Evvetia.Voice.Datasource.Data.Region;

namespace Evvetia.Voice.Client.Core.Wizard.View
{
    /// <summary>
    /// Информация о рабочем месте: регион, тип носителя, ППЭ, аудитория, компьютер, этап, предмет и
    /// экзамен
    /// </summary>
    public class AuditoriumInfoView : WizardViewBase, IAuditoriumInfoView, IAutoRegystry<IAuditoriumInfoView>
    {
        /// <summary>
        /// Offered when the region has no settings of its own, and the base set when its settings
        /// allow a change of source.
        /// </summary>
        private static readonly SourceType[] DefaultSources = { SourceType.Cd, SourceType.Flash, SourceType.FullPackage };

        private readonly TableLayoutPanel _table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(20) };
        private readonly ComboBox _region = List();
        private readonly ComboBox _source = List();
        /// <summary>
        /// The box's default minimum is 0, so the range is 0 to 9999, and 0 fails ValidateForm.
        /// </summary>
        private readonly NumericUpDown _station = Number(9999);
        private readonly NumericUpDown _auditorium = Number(9999);
        private readonly NumericUpDown _position = Number(999);
        private readonly CheckBox _reserve = new CheckBox { Text = "Резервная станция", AutoSize = true };
        private readonly ComboBox _wave = List();
        private readonly ComboBox _subject = List();
        private readonly ComboBox _exam = List();
        /// <summary>
        /// True while code fills or sets a control, so the change events that raises are ignored by
        /// Changed and by the region handler.
        /// </summary>
        private bool _binding;

        public AuditoriumInfoView()
        {
            BackColor = Color.FromArgb(242, 242, 242);
            Font = new Font("Tahoma", 10F);
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 260));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 420));
            AddRow("Регион", _region);
            AddRow("Тип носителя ЭМ", _source);
            AddRow("Код ППЭ", _station);
            AddRow("Номер аудитории", _auditorium);
            AddRow("Номер компьютера", _position);
            AddRow(string.Empty, _reserve);
            AddRow("Этап", _wave);
            AddRow("Предмет", _subject);
            AddRow("Экзамен", _exam);
            Controls.Add(_table);
            // Exams are shown by date only and sources by their description; items of other types
            // keep their default text.
            _exam.Format += (s, e) => e.Value = e.ListItem is Exam exam ? $"{exam.ExamDate:dd.MM.yyyy}" : e.Value;
            _source.Format += (s, e) => e.Value = e.ListItem is SourceType source ? source.GetDescription() : e.Value;
            _region.SelectedIndexChanged += (s, e) =>
            {
                // Without an exam record the presenter has nothing to compare, and the region's
                // sources are offered here
                if (!_binding && Core.Loggers.Events.GetAuditoriumInfo() == null)
                    SetSourceType(GetRegionCode());
                // The presenter gets 0 when no region is selected.
                Changed(() => OnRegionCodeChanged?.Invoke(GetRegionCode()));
            };
            _station.ValueChanged += (s, e) => Changed(() => OnStationCodeChanged?.Invoke(GetStationCode()));
            // The filter is passed as the view's own reaction, so it runs even before any exam
            // record exists.
            _wave.SelectedIndexChanged += (s, e) => Changed(null, FilterExams);
            _subject.SelectedIndexChanged += (s, e) => Changed(null, FilterExams);
            // These controls only lead to revalidation; the exam is hooked both by click and by
            // selection change.
            foreach (var control in new Control[] { _source, _auditorium, _position, _reserve, _exam })
                control.Click += (s, e) => Changed(null);
            _exam.SelectedIndexChanged += (s, e) => Changed(null);
            _auditorium.ValueChanged += (s, e) => Changed(null);
            _position.ValueChanged += (s, e) => Changed(null);
        }

        public event Action<int> OnRegionCodeChanged;
        public event Action<int> OnStationCodeChanged;

        public List<Wave> Waves { get; set; } = new List<Wave>();
        public IList<Subject> Subjects { get; set; } = new List<Subject>();
        public IList<Exam> Exams { get; set; } = new List<Exam>();
        public Dictionary<int, string> Regions { get; } = new Dictionary<int, string>();

        public void DisableExamSelection(bool disable)
        {
            _wave.Enabled = _subject.Enabled = _exam.Enabled = !disable;
        }

        public void BindRegions(IList<Region> items)
        {
            Regions.Clear();
            // A region code seen twice keeps the later name in the dictionary, while the combo box
            // gets every item.
            foreach (var region in items.OrderBy(x => x.RegionCode))
                Regions[region.RegionCode] = region.RegionName;
            Bind(_region, items.OrderBy(x => x.RegionCode));
        }

        public void BindWaves(IList<Wave> items)
        {
            // Stored as a copy, while Subjects and Exams keep the list passed in.
            Waves = items.ToList();
            Bind(_wave, items);
        }

        public void BindSubjects(IList<Subject> items)
        {
            Subjects = items;
            Bind(_subject, items);
        }

        public void BindExams(IList<Exam> items)
        {
            Exams = items;
            // The full list is kept for FilterExams, which rebinds the combo from it; until the
            // wave or subject changes, every exam is shown.
            Bind(_exam, items);
        }

        /// <summary>
        /// A code not in the list selects null and clears the region.
        /// </summary>
        public void SetRegionCode(int regionCode) => Select(_region, _region.Items.Cast<Region>().FirstOrDefault(x => x.RegionCode == regionCode));

        /// <summary>
        /// The region's own source from the settings, fixed unless the settings allow a change;
        /// without settings for the region, any of the usual sources
        /// </summary>
        public void SetSourceType(int regionCode, SourceType? source = null)
        {
            var regionSource = AutofacBuilder.Get<IRegionSourceManager>().GetSourceByRegion(regionCode);
            // Example: settings with Flash and no change allowed offer only Flash; with a change
            // allowed, the three defaults plus Flash if it is not already among them; no settings
            // offer the three defaults.
            var sources = regionSource == null ? DefaultSources
                : regionSource.AllowChangeSource ? DefaultSources.Union(new[] { regionSource.Source }).ToArray()
                : new[] { regionSource.Source };
            Bind(_source, sources.Cast<object>());
            // A requested source is used only when it is offered, with null tested as None.
            // Otherwise the region's own source is used, or the first one offered. Binding and
            // selecting here raise no user change.
            Select(_source, sources.Contains(source ?? SourceType.None) ? (object)source.Value : regionSource?.Source ?? sources[0]);
        }

        public void SetAuditoriumCode(int auditoriumCode) => Set(_auditorium, auditoriumCode);

        public void SetIsReserve(bool isReserve) => _reserve.Checked = isReserve;

        public void SetPositionNumber(int positionNumber) => Set(_position, positionNumber);

        public void SetStationCode(int stationCode) => Set(_station, stationCode);

        public void SetWave(int waveCode) => Select(_wave, Waves.FirstOrDefault(x => x.WaveCode == waveCode));

        public void SetSubject(int subjectCode) => Select(_subject, Subjects.FirstOrDefault(x => x.SubjectCode == subjectCode));

        public void SetExam(int exanGlobalId) => Select(_exam, Exams.FirstOrDefault(x => x.ExamGlobalId == exanGlobalId));

        /// <summary>
        /// 0 means nothing selected; the exam id uses -1 instead, and ValidateForm treats both as
        /// missing.
        /// </summary>
        public int GetRegionCode() => (_region.SelectedItem as Region)?.RegionCode ?? 0;

        public SourceType GetSourceType() => _source.SelectedItem is SourceType source ? source : SourceType.None;

        public int GetStationCode() => Read(_station);

        public int GetAuditoriumCode() => Read(_auditorium);

        public bool GetIsReserve() => _reserve.Checked;

        public int GetPositionNumber() => Read(_position);

        public int GetWaveCode() => (_wave.SelectedItem as Wave)?.WaveCode ?? 0;

        public string GetWaveName() => (_wave.SelectedItem as Wave)?.WaveName;

        public int GetSubjectCode() => (_subject.SelectedItem as Subject)?.SubjectCode ?? 0;

        public string GetSubjectName() => (_subject.SelectedItem as Subject)?.SubjectName;

        public int GetExamGlobalId() => (_exam.SelectedItem as Exam)?.ExamGlobalId ?? -1;

        public string GetExamDate() => (_exam.SelectedItem as Exam)?.ExamDate.ToString("dd.MM.yyyy");

        /// <summary>
        /// Checks every field and lists all missing ones in a single message, shown only when
        /// asked; Changed calls it with false to update the completed state silently.
        /// </summary>
        public override bool ValidateForm(bool showMessages)
        {
            var missing = new List<string>();
            if (GetRegionCode() <= 0) missing.Add("регион");
            if (GetSourceType() == SourceType.None) missing.Add("тип носителя ЭМ");
            if (GetStationCode() <= 0) missing.Add("код ППЭ");
            if (GetAuditoriumCode() <= 0) missing.Add("номер аудитории");
            if (GetPositionNumber() <= 0) missing.Add("номер компьютера");
            if (GetWaveCode() <= 0) missing.Add("этап");
            if (GetSubjectCode() <= 0) missing.Add("предмет");
            if (GetExamGlobalId() <= 0) missing.Add("экзамен");
            if (missing.Count > 0 && showMessages)
                MessageBox.Show(this, "Не заполнено: " + string.Join(", ", missing), "Информация о рабочем месте",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return missing.Count == 0;
        }

        /// <summary>
        /// Only exams of the chosen wave and subject are offered
        /// </summary>
        private void FilterExams()
        {
            var selected = _exam.SelectedItem;
            // A code of 0 means that field is not chosen and does not filter. For example, with
            // wave 2 and no subject, every exam of wave 2 is offered.
            Bind(_exam, Exams.Where(x => (GetWaveCode() == 0 || x.WaveCode == GetWaveCode()) && (GetSubjectCode() == 0 || x.SubjectCode == GetSubjectCode())));
            // The earlier exam stays selected only if it survived the filter; a new object is
            // never in the list, so no earlier selection leads to none.
            Select(_exam, _exam.Items.Contains(selected ?? new object()) ? selected : null);
        }

        /// <summary>
        /// A change by the user: the view's own reaction runs always, the presenter's only once an
        /// exam is chosen, since it compares the change with the stored exam record
        /// </summary>
        private void Changed(Action handler, Action own = null)
        {
            // Ignores events raised while Bind, Select or Set fill the controls.
            if (_binding)
                return;
            own?.Invoke();
            if (Core.Loggers.Events.GetAuditoriumInfo() != null)
                handler?.Invoke();
            // Runs after every user change, so the step's completed state follows the form.
            SetStepCompleted(ValidateForm(false));
        }

        private void Bind(ComboBox combo, IEnumerable<object> items)
        {
            _binding = true;
            // Clearing the items also clears the selection, so callers select again after binding.
            combo.Items.Clear();
            combo.Items.AddRange(items.ToArray());
            _binding = false;
        }

        private void Select(ComboBox combo, object item)
        {
            _binding = true;
            combo.SelectedItem = item;
            _binding = false;
        }

        private void Set(NumericUpDown number, int value)
        {
            _binding = true;
            // Out-of-range values are clamped instead of rejected; for example, 12345 set as the
            // station code becomes 9999.
            number.Value = Math.Max(number.Minimum, Math.Min(number.Maximum, value));
            _binding = false;
        }

        private void AddRow(string caption, Control control)
        {
            // Each row adds a label and then its control, filling the two columns in turn; the
            // reserve check box gets an empty label so it stays in the second column.
            _table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(3, 8, 3, 8) });
            control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _table.Controls.Add(control);
        }

        /// <summary>
        /// The number as typed, also before the box has taken it as its value (Mono takes it only
        /// when the box loses the focus)
        /// </summary>
        private static int Read(NumericUpDown number) =>
            int.TryParse(number.Text, out var value) && value >= number.Minimum && value <= number.Maximum ? value : (int)number.Value;

        /// <summary>
        /// Drop-down lists only, so the user can choose only among the items; formatting is enabled
        /// so the Format handlers set the shown text.
        /// </summary>
        private static ComboBox List() => new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, FormattingEnabled = true };

        private static NumericUpDown Number(int maximum) => new NumericUpDown { Maximum = maximum };
    }
}
