/*
 * Collects workplace data (region, auditorium, station, position number, reserve flag, media
 * source type) and the wave, subject and exam choice in a wizard step, and stores it in the exam
 * info record kept by Core.Loggers.Events. OnLoad fills the view's lists from the datasource, and
 * DisplayStep copies the stored record back into the view. Region and station change events from
 * the view reset the selected container and passport flag on that record. TryToNext validates,
 * saves, switches culture to the chosen subject's culture and initializes the exam recorder. No
 * field caches the record, so each method fetches it fresh.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.StationLogic;
using Evvetia.Extension;
using Evvetia.Voice.Client.Core.Common;
using Evvetia.Voice.Client.Core.Core;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration.ApplicationTechnologyText;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Loggers;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
  public class AuditoriumInfoPresenter : WizardPresenterBase<IAuditoriumInfoView>
  {
    private readonly IApplicationText _applicationText;
    private readonly IFullPackageManager _fullPackageManager;
    /// <summary>
    /// When false, OnLoad hides exams whose date is listed in _debugExamDates.
    /// </summary>
    private readonly bool _showDebugExamDates;

    public override string StepName => "Информация о рабочем месте";

    public override string Description => _applicationText.AuditoriumInfoDescription;

    public override bool BackButtonIsVisible => false;

    /// <summary>
    /// Matched by exact DateTime equality, so only exams dated at midnight on these days are
    /// hidden.
    /// </summary>
    private readonly DateTime[] _debugExamDates = {
      new DateTime(2030, 12, 31)
    };

    public AuditoriumInfoPresenter(
      IVoiceDatasourceService datasource,
      IApplicationText applicationText,
      IFullPackageManager fullPackageManager,
      ILogger logger,
      IAuditoriumInfoView form) : 
      base(datasource, logger, (IWizardView) form, Enum.WizardType.TechSpec)
    {
      _applicationText = applicationText;
      _fullPackageManager = fullPackageManager;
      // Subscribed once here, so every region or station change made in the view reaches the
      // handlers below.
      View.OnRegionCodeChanged += ViewOnOnRegionCodeChanged;
      View.OnStationCodeChanged += ViewOnOnStationCodeChanged;
      // A missing key gives null, and the null-coalescing turns that into false.
      _showDebugExamDates = ConfigurationManager.AppSettings["ShowDebugExamDates"]?.To<bool>() ?? false;
    }

    /// <summary>
    /// Does nothing when the new region equals the stored one.
    /// </summary>
    private void ViewOnOnRegionCodeChanged(int regionCode)
    {
      var auditoriumInfo = Core.Loggers.Events.GetAuditoriumInfo();
      if (auditoriumInfo.AuditoriumInfo.RegionCode != regionCode)
      {
        // A loaded full package belongs to the old region, so the user must confirm its removal
        // first.
        if (auditoriumInfo.AuditoriumInfo.Source == SourceType.FullPackage &&
            auditoriumInfo.FullPackage != null)
        {
          if (MessageBox.Show(CurrentView,
                "На станцию записи ответов был загружен интернет-пакет. В случае изменения кода региона интернет-пакет будет удален.\n" +
                "Для проведения экзамена необходимо получить новый интернет-пакет, соответствующий новому коду региона.\n" +
                "Продолжить?",
                "Станция записи ответов", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) ==
              DialogResult.No)
          {
            // Declining puts the stored region back into the view and leaves the record unchanged.
            View.SetRegionCode(auditoriumInfo.AuditoriumInfo.RegionCode);
            return;
          }

          _fullPackageManager.RemovePackage(auditoriumInfo, true);
        }

        // A region change drops the selected container and passport flag, because both were chosen
        // for the old region.
        auditoriumInfo.SelectedCspContainer = null;
        auditoriumInfo.IsPassport = false;
        Core.Loggers.Events.SaveAuditoriumInfo(auditoriumInfo);
        // A code missing from View.Regions is stored as 0; for example, 99 with no matching key
        // becomes 0.
        auditoriumInfo.AuditoriumInfo.RegionCode = View.Regions.ContainsKey(regionCode) ? regionCode : 0;
        // The 00 format pads to two digits, so 5 is logged as 05.
        Logger.LoggerState(this, "", true, $"Изменен код региона на {regionCode:00}");
        View.SetStepCompleted(View.ValidateForm());
        View.SetSourceType(regionCode);
      }
    }

    /// <summary>
    /// Same reset as for the region, but without a package check or confirmation prompt.
    /// </summary>
    private void ViewOnOnStationCodeChanged(int stationCode)
    {
      var auditoriumInfo = Core.Loggers.Events.GetAuditoriumInfo();
      if (auditoriumInfo.AuditoriumInfo.StationCode != stationCode)
      {
        auditoriumInfo.SelectedCspContainer = null;
        auditoriumInfo.IsPassport = false;
        Core.Loggers.Events.SaveAuditoriumInfo(auditoriumInfo);
        auditoriumInfo.AuditoriumInfo.StationCode = stationCode;
        // The 0000 format pads to four digits, so 123 is logged as 0123.
        Logger.LoggerState(this, "", true, $"Изменен код ППЭ {stationCode:0000}");
        View.SetStepCompleted(View.ValidateForm());
      }
    }

    public override void OnLoad()
    {
      base.OnLoad();
      var regions = Datasource.GetAll<Region>();
      var waves = Datasource.GetAll<Wave>().ToList();
      var subjects = Datasource.GetAll<Subject>().ToList();
      var selectedExam = Core.Loggers.Events.GetAuditoriumInfo();
      // A stored record with a positive ExamGlobalId narrows the list to that single exam. A null
      // record or a non-positive id falls back to the available exams.
      var exams = selectedExam != null && selectedExam.ExamGlobalId > 0 ?
        Datasource.GetAll<Exam>(x => x.ExamGlobalId == selectedExam.ExamGlobalId) : 
        Core.Loggers.Events.GetAvalibleExam().ToList();
      if (!_showDebugExamDates)
        exams = exams.Where(x => !_debugExamDates.Contains(x.ExamDate)).ToList();
      // Both joins are inner joins, so an exam is kept only when its wave and its subject both
      // exist.
      var joinResult = from w in waves
        join e in exams on w.WaveCode equals e.WaveCode
        select new {w, e}
        into a
        join s in subjects on a.e.SubjectCode equals s.SubjectCode
        select new {subject = s, exam = a.e, wave = a.w};
      // Each list is rebuilt from the join results. A wave or subject that no remaining exam uses
      // is dropped, while regions stay unfiltered.
      exams = joinResult.Select(x => x.exam).Distinct().OrderBy(x => x.ExamDate).ToList();
      waves = joinResult.Select(x => x.wave).Distinct().OrderBy(x => x.WaveCode).ToList();
      subjects = joinResult.Select(x => x.subject).Distinct().OrderBy(x => x.SubjectCode).ToList();
      View.BindRegions(regions);
      View.BindWaves(waves);
      View.BindSubjects(subjects);
      View.BindExams(exams);
    }

    public override bool ShowSourceType => false;

    public override void DisplayStep()
    {
      base.DisplayStep();
      // Falls back to the last record when there is no current one, and shows nothing when both
      // are null.
      var info = Core.Loggers.Events.GetAuditoriumInfo() ?? Core.Loggers.Events.GetLastAuditoriumInfo();
      if (info == null)
        return;
      View.DisableExamSelection(info.IsComplete);
      // The empty AuditoriumInfo lets the setters below run. It is only attached in memory, not
      // saved here.
      if (info.AuditoriumInfo == null)
        info.AuditoriumInfo = new AuditoriumInfo();
      var auditoriumInfo = info.AuditoriumInfo;
      View.SetRegionCode(auditoriumInfo.RegionCode);
      View.SetSourceType(auditoriumInfo.RegionCode, auditoriumInfo.Source);
      View.SetAuditoriumCode(auditoriumInfo.AuditoriumCode);
      View.SetStationCode(auditoriumInfo.StationCode);
      View.SetPositionNumber(auditoriumInfo.PositionNumber);
      View.SetIsReserve(auditoriumInfo.IsReserve);
      View.SetWave(info.WaveCode);
      View.SetSubject(info.SubjectCode.SubjectCode);
      View.SetExam(info.ExamGlobalId);
      View.SetStepCompleted(View.ValidateForm());
    }

    public override bool IsStepCompleted
    {
      get
      {
        // Complete only when both the exam record and its auditorium part report IsComplete.
        var info = Core.Loggers.Events.GetAuditoriumInfo();
        if (info == null)
          return false;
        return info.IsComplete && info.AuditoriumInfo != null && info.AuditoriumInfo.IsComplete;
      }
    }

    public override bool TryToNext()
    {
      // Validation with true runs before anything is saved, so an invalid form leaves the stored
      // record untouched.
      if (!View.ValidateForm(true))
        return false;
      SaveAuditoriumInfo();
      // Re-read after saving, so the culture and recorder use the values just stored.
      var exam = Core.Loggers.Events.GetAuditoriumInfo();
      // Both the current culture and the UI culture are set from the subject's Culture string, and
      // the same culture goes into the application configuration.
      Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture =
        new System.Globalization.CultureInfo(exam.SubjectCode.Culture);
      AutofacBuilder.Get<IApplicationConfiguration>().Culture = new System.Globalization.CultureInfo(exam.SubjectCode.Culture);
      AutofacBuilder.Get<IExamRecorderImpl>().Initialize(exam);
      return true;
    }

    /// <summary>
    /// Resolves a record in three ways: the stored one, then a datasource ExamInfo matching the
    /// view's wave, subject and exam id, then a new one with a generated activation code. Each view
    /// value that differs is copied in, journaled and flagged in changeParam.
    /// </summary>
    private void SaveAuditoriumInfo()
    {
      var info = Core.Loggers.Events.GetAuditoriumInfo() ??
                 Datasource.Get<ExamInfo>(x => x.WaveCode == View.GetWaveCode() &&
                                               x.SubjectCode.SubjectCode == View.GetSubjectCode() &&
                                               x.ExamGlobalId == View.GetExamGlobalId());
      if (info == null)
      {
        var subject = Datasource.Get<Subject>(x => x.SubjectCode == View.GetSubjectCode());
        info = new ExamInfo(View.GetWaveCode(), subject, View.GetExamGlobalId())
        {
          ActivationCode = AutofacBuilder.Get<IActivationCodeImpl>().GenerateActivationCode()
        };
      }

      info.AppVersion = VersionHelper.ApplicationVersion(System.Reflection.Assembly.GetEntryAssembly());
      // Creates and attaches the auditorium part when it is missing, so the comparisons below
      // always have a target.
      var auditoriumInfo = info.AuditoriumInfo ?? (info.AuditoriumInfo = new AuditoriumInfo());
      var changeParam = false;
      var regionCode = View.GetRegionCode();
      if (auditoriumInfo.RegionCode != regionCode)
      {
        auditoriumInfo.RegionCode = regionCode;
        Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.Edit, $"Изменен код региона: {regionCode:00}"));
        changeParam = true;
      }

      var auditoriumCode = View.GetAuditoriumCode();
      if (auditoriumInfo.AuditoriumCode != auditoriumCode)
      {
        auditoriumInfo.AuditoriumCode = auditoriumCode;
        Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.Edit, $"Изменен № аудитории: {auditoriumCode:0000}"));
        changeParam = true;
      }

      var stationCode = View.GetStationCode();
      // Station, position and reserve changes set IsChange, but region and auditorium changes do
      // not.
      if (auditoriumInfo.StationCode != stationCode)
      {
        auditoriumInfo.StationCode = stationCode;
        auditoriumInfo.IsChange = true;
        Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.Edit, $"Изменен код ППЭ: {stationCode:0000}"));
        changeParam = true;
      }

      var positionNumber = View.GetPositionNumber();
      if (auditoriumInfo.PositionNumber != positionNumber)
      {
        auditoriumInfo.PositionNumber = positionNumber;
        auditoriumInfo.IsChange = true;
        Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.Edit, $"Изменен № компьютера: {positionNumber:0000}"));
        changeParam = true;
      }

      var isReserve = View.GetIsReserve();
      if (auditoriumInfo.IsReserve != isReserve)
      {
        auditoriumInfo.IsReserve = isReserve;
        auditoriumInfo.IsChange = true;
        Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.Edit, $"Изменен признак резерва на: {isReserve}"));
        changeParam = true;
      }

      var source = View.GetSourceType();
      if (auditoriumInfo.Source != source)
      {
        Logger.Info($"Изменен тип носителя: {auditoriumInfo.Source.GetDescription()} на {source.GetDescription()}");
        auditoriumInfo.Source = source;
        // A new media source invalidates the passport flag.
        info.IsPassport = false;
        Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.Edit,
          $"Изменен тип носителя: {source.GetDescription()}"));
        changeParam = true;
      }

      var waveCode = View.GetWaveCode();
      if (info.WaveCode != waveCode)
      {
        var wave = View.Waves.SingleOrDefault(c => c.WaveCode == waveCode);
        // A wave not in the view's list is stored as -1, although the journal still looks its name
        // up in the datasource.
        info.WaveCode = wave != null ? waveCode : -1;
        Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.Edit,
          $"Изменен этап: {Datasource.Get<Wave>(x => x.WaveCode == waveCode).WaveName}"));
        changeParam = true;
      }

      var subjectCode = View.GetSubjectCode();
      if (info.SubjectCode == null || info.SubjectCode.SubjectCode != subjectCode)
      {
        var subject = View.Subjects.SingleOrDefault(c => c.SubjectCode == subjectCode);
        // A subject code not in the view's list stores null here.
        info.SubjectCode = subject;
        Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.Edit,
          $"Изменен предмет: {Datasource.Get<Subject>(x => x.SubjectCode == subjectCode)}"));
        changeParam = true;
      }

      var examGlobalId = View.GetExamGlobalId();
      if (info.ExamGlobalId != examGlobalId)
      {
        var exam = View.Exams.SingleOrDefault(c => c.ExamGlobalId == examGlobalId);
        // An exam not in the view's list is stored as -1.
        info.ExamGlobalId = exam != null ? exam.ExamGlobalId : -1;
        Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.Edit,
          $"Изменен экзамен: {examGlobalId}"));
        changeParam = true;
      }

      var examDate = View.GetExamDate();
      // The stored date is formatted dd.MM.yyyy to compare with the view's string. A mismatch is
      // only journaled and counted as a change; the date itself is not assigned.
      if (info.ExamDateDate.ToString("dd.MM.yyyy") != examDate)
      {
        Datasource.SaveJournal(LoggerLournalExtensions.Set(ActionEnum.Edit,
          $"Изменена дата экзамена: {Datasource.Get<Exam>(x => x.ExamGlobalId == examGlobalId).ExamDate}"));
        changeParam = true;
      }

      // A code is generated on every save, and a different value resets ActivatiCodeState, marks
      // IsChange and saves at once.
      var activationCode = AutofacBuilder.Get<IActivationCodeImpl>().GenerateActivationCode();
      if (info.ActivationCode != activationCode)
      {
        info.ActivationCode = activationCode;
        info.ActivatiCodeState = false;
        auditoriumInfo.IsChange = true;
        Core.Loggers.Events.SaveAuditoriumInfo(info);
        changeParam = true;
      }

      // Any change clears the selected container, because it was chosen for the previous
      // parameters.
      if (changeParam)
        info.SelectedCspContainer = null;
      View.SetStepCompleted(View.ValidateForm());
      // The final save runs whether or not anything changed. The auditorium data is journaled
      // afterwards.
      Core.Loggers.Events.SaveAuditoriumInfo(info);
      Datasource.SaveJournal(
        LoggerLournalExtensions.Set(ActionEnum.Edit, $"Данные по аудитории сохранены\n{auditoriumInfo}"));
    }
  }
}
