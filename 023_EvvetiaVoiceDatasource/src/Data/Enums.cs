using System.ComponentModel;

namespace Evvetia.Voice.Datasource.Data
{
    /// <summary>
    /// Шаги мастера; WizardStepsBuilder orders the steps by these values, so each value is distinct
    /// and the steps the program registers stand in their order first.
    /// </summary>
    public enum WizardPresenterStepEnum
    {
        CheckAuditorium,
        CheckRequirements,
        KEYS,
        RecordWrite,
        DemoEvvetiaPrepare,
        DemoEvvetiaShow,
        CheckToken,
        RegnumberCheck,
        EvvetiaInstructions,
        VolumeLeveMusicStep,
        BackGroundMusicShow,
        VerifideSelectedEvvetia,
        EvvetiaNumberRecorder,
        ActivatExam,
        Evvetia,
        EvvetiaResultPlayer,
        Finish,
        SaveResult,
        Export,

        // The participant's steps by number, from the instruction (10) to the end of the exam (18),
        // as the registration number step routes a participant by status
        Step10 = EvvetiaInstructions,
        Step13 = VerifideSelectedEvvetia,
        Step14 = EvvetiaNumberRecorder,
        Step18 = Finish,
        // Names the presenters navigate by, for the steps the program registers under the names above:
        // the first participant step after the KIM reading, back from the KIM number check, the next
        // participant, the answers after the exam, the key upload (also where "Подготовка к проверке
        // ЭМ" finds the key upload view), and the answers' saving that the end of the exam leaves for
        SummaryPresenter = RegnumberCheck,
        VerifideSelectedStep = RegnumberCheck,
        WorkCompliteSessionNext = RegnumberCheck,
        EvvetiaInfo = EvvetiaResultPlayer,
        KeyProcessingPresenter = KEYS,
        PrepearingScanningAuditory = KEYS,
        None = SaveResult,
        RecordTest = CheckRequirements,
        RecordState = RecordWrite,
        EvvetiaDisc = DemoEvvetiaPrepare,
        StartupTestFont32Presenter = CheckRequirements,
        DemoEvvetiaShowPresenter = DemoEvvetiaShow,
        DemoEvvetiaShowKeyPresenter = DemoEvvetiaPrepare,
        // and the names WizardForm shows its side links by: the technical setup, the key upload
        // that "Изменить ключ" returns to, the token step that asks the PIN, the end of the exam
        Setup = CheckRequirements,
        SelectType = KEYS,
        Pincode = CheckToken,
        EndExam = SaveResult,

        Staff = 100,
        Preparation,
        Places,
        FinalProtocol,
        LoadEvvetia,
        InfoNewScan,
        ExamInfo
    }

    /// <summary>
    /// Состояние участника (КИМ)
    /// </summary>
    public enum EvvetiaInfoStatusEnum
    {
        [Description("Не задано")]
        None = 0,
        [Description("Получен номер КИМ")]
        EvvetiaNumberGet,
        [Description("Номер КИМ проверен")]
        EvvetiaNumberTalonGet,
        [Description("Инструктаж пройден")]
        EvvetiaNumberStarted,
        [Description("Экзамен начат, но не завершен")]
        ExamNotFinished,
        [Description("Экзамен прерван")]
        ExamInterrupted,
        [Description("Экзамен завершен")]
        ExamComplete,
        [Description("Заблокирован для печати")]
        BlockedForPrinting,
        // The names the participant steps set, for the states the registration number step routes
        // by: instructions done (to the KIM number check), KIM number checked (to its recording),
        // KIM number recorded and the exam started (begun), answers listened to (finished)
        [Description("Инструктаж пройден")]
        Exam = EvvetiaNumberStarted,
        [Description("Номер КИМ проверен")]
        IsTruancy = EvvetiaNumberTalonGet,
        [Description("Экзамен начат, но не завершен")]
        TrainingPassed = ExamNotFinished,
        [Description("Экзамен начат, но не завершен")]
        IsShowing = ExamNotFinished,
        [Description("Экзамен завершен")]
        TrainingFinished = ExamComplete
    }

    /// <summary>
    /// Результат акта (паспорта) станции; 0 - ещё не заполнен
    /// </summary>
    public enum AnswerState
    {
        [Description("Ожидание")]
        None = 0,
        [Description("Да")]
        Yes,
        [Description("Нет")]
        No,
        [Description("Неудовлетворительно")]
        Bad,
        [Description("Внимание")]
        Warning,
        [Description("Отменено")]
        Cancel,
        [Description("Акт уже сохранен")]
        Exists,
        [Description("Акт скопирован")]
        Copied,
        // The passport dialog's conclusions: "Да" (with or without the melody) and "Нет"
        [Description("Да")]
        AnswerRun = Yes,
        [Description("Неудовлетворительно")]
        AnswerError = Bad
    }
}
