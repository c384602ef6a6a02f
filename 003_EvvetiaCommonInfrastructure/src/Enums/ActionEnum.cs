/*
 * Codes for journal actions. Each member has a fixed number and usually a Russian Description text
 * shown for that entry. Numbers 1–92 come first, then a set of aliases reuse existing numbers
 * under the voice-station names, and new codes continue from 93. Because aliases share a number,
 * ToString or Enum.GetName on such a value may return either name. A switch statement also cannot
 * have case labels for both an alias and its original.
 */
using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    public enum ActionEnum
    {
        /// <summary>
        /// The default value of any ActionEnum field; it has no Description.
        /// </summary>
        Empty = 0,
        
        [Description("Запуск системы")]
        WizardStarted = 1,
        
        [Description("Версия системы")]
        WizardVersion = 2,
        
        [Description("Выбран принтер")]
        SelectedPrinter = 3,
        
        [Description("Выполнена тестовая печать")]
        TestPrintCompleted = 4,
        
        /// <summary>
        /// Shares its Description text with Exit (70), so a display text alone does not tell which
        /// code was logged.
        /// </summary>
        [Description("Выход из системы")]
        WizardClosed = 5,
        
        [Description("Печать КИМ")]
        EvvetiaProcessed = 6,

        [Description("Дополнительная печать КИМ")]
        EvvetiaAdvancedProcessed = 7,

        [Description("Перепроверка принтера")]
        PrinterReCheck = 8,

        [Description("Перепроверка Cd-Rom")]
        CdRomReCheck = 9,

        /// <summary>
        /// Description texts are Russian user-facing strings; changing one changes what the journal
        /// displays for that code.
        /// </summary>
        [Description("Перепроверка токена члена ГЭК")]
        CryptoReCheck = 10,

        [Description("Прервана техническая подготовка")]
        CheckRequirementsBreaked = 11,

        [Description("Пауза печати")]
        PrintPaused = 12,

        /// <summary>
        /// PrintBreaked, PrintPaused, PrintRun and PrintCompleted (12–15) are separate codes;
        /// PrintCompletedManual (37) is a further one.
        /// </summary>
        [Description("Печать прервана")]
        PrintBreaked = 13,

        [Description("Печать запущена")]
        PrintRun = 14,

        [Description("Печать завершена")]
        PrintCompleted = 15,

        [Description("Подтверждение печати КИМ")]
        EVVETIAPrintConfirm = 16,

        [Description("Правильность печати КИМ не подтверждена")]
        EVVETIAPrintReject = 17,

        [Description("Изменены параметры")]
        SettingsChanged = 18,

        /// <summary>
        /// Number 19 is also reached through the alias CdRom.
        /// </summary>
        [Description("Выбран Cd-Rom")]
        SelectedCdRom = 19,

        [Description("Выбран контейнер")]
        SelectedContainer = 20,

        [Description("Запрос пароля")]
        TokenContextInitialized = 21,

        [Description("Инициализация декриптора")]
        DecryptorInitialized = 22,

        [Description("Проверка установленных криптосредств")]
        CryptoInstalledChecked = 23,

        [Description("Проверка доступа к контейнеру токена члена ГЭК")]
        ContainerChecked = 24,

        [Description("Указано фактическое кол-во участников")]
        ParticipantsCount = 25,

        [Description("Выполнена проверка границ печати")]
        PrintRangeCompleted = 26,

        [Description("Напечатан протокол готовности аудитории")]
        TechReadyProtocolPrinted = 27,

        [Description("Начать печать КИМ")]
        EVVETIAPrintStart = 28,

        [Description("Печать КИМ завершена")]
        EVVETIAPrintEnd = 29,

        [Description("Загрузка ключа доступа к ЭМ")]
        KeyUploadTime = 30,

        [Description("Запуск АРМ Организатора")]
        OrganizatorStarted = 31,

        [Description("Дополнительная печать")]
        AdditionalPrintInfo = 32,

        /// <summary>
        /// Number 33 is also reached through the alias ComputerInfo, which carries the same
        /// Description.
        /// </summary>
        [Description("Информация о компьютере")]
        ComputerInfoSaved = 33,

        [Description("Запрос дополнительных КИМ с CD")]
        CheckEvvetiaOnCd = 34,

        [Description("Сохранен протокол готовности аудитории")]
        TechReadyProtocolSaved = 35,

        /// <summary>
        /// Carries no Description attribute, unlike most members.
        /// </summary>
        LogFileExport = 36,

        [Description("Печать не может быть завершена")]
        PrintCompletedManual = 37,

        /// <summary>
        /// Number 38 is also reached through the alias TechnicalLogin.
        /// </summary>
        [Description("Запрос пароля технического специлиста")]
        TechSpecLogin = 38,

        [Description("Ошибка в приложении")]
        Error = 39,

        [Description("Результат печати КИМ")]
        EvvetiaReasonInfoCollection = 40,

        [Description("Печать протокола")]
        EvvetiaProtokolData = 41,

        [Description("Информация о действиях с аудиторией")]
        AuditoriumInfoLog = 42,

        [Description("КИМ расшифрован")]
        EvvetiaDecrypt = 43,

        [Description("Завершение работы")]
        CompletedManual = 44,

        [Description("КИМ обработан")]
        EvvetiaVoiceDone = 45,

        [Description("КИМ выбран")]
        EvvetiaSelected = 46,

        [Description("Загрузка КИМ")]
        ReadEvvetia = 47,

        [Description("Выполнена тестовая запись")]
        TestRecord = 48,

        [Description("Проверено отображение КИМ")]
        DemoEvvetiaShow = 49,

        [Description("Напечатан отчёт с кодом активации экзамена")]
        CodePrint = 50,

        [Description("Ввод номера бланка")]
        Authorization = 51,

        /// <summary>
        /// Number 52 is also reached through the alias RegistrationEnter.
        /// </summary>
        [Description("Введён номер бланка регистрации")]
        LogIn = 52,

        /// <summary>
        /// InstructionStart and InstructionEnd (53, 54) are also reached as InstructionShow and
        /// InstructionClosed.
        /// </summary>
        [Description("Выведена страница с инструкцией")]
        InstructionStart = 53,

        [Description("Просмотр инструкции закончен")]
        InstructionEnd = 54,

        /// <summary>
        /// EVVETIARecordStart and EVVETIARecordEnd (55, 56) are also reached as
        /// StartRecordEvvetiaNumber and EndRecordEvvetiaNumber.
        /// </summary>
        [Description("Начата запись номера КИМ")]
        EVVETIARecordStart = 55,

        [Description("Запись номера КИМ закончена")]
        EVVETIARecordEnd = 56,

        [Description("Номер КИМ прослушан")]
        EVVETIAListen = 57,

        [Description("Начата подготовка к ответу")]
        PreparationStart = 58,

        /// <summary>
        /// AnswerStart (59) and AnswerEnd (61) are also reached as StartRecordAnswer and
        /// EndRecordAnswer.
        /// </summary>
        [Description("Начата запись ответа")]
        AnswerStart = 59,

        [Description("Подготовка к ответу закончена")]
        PreparationEnd = 60,

        [Description("Запись ответа завершена")]
        AnswerEnd = 61,

        [Description("Начато прослушивание ответа")]
        TaskListenStart = 62,

        [Description("Прослушивание ответа закончено")]
        TaskListenEnd = 63,

        [Description("Экзамен закончен")]
        ExamEnd = 64,

        [Description("Экзамен на рабочем месте завершён")]
        ExamFinished = 65,

        [Description("Сформирован сопроводительный бланк")]
        BlankPrint = 66,

        [Description("Сформирован протокол создания аудиозаписи")]
        ProtocolPrint = 67,

        [Description("Найдено сетевое подключение")]
        DetectInternet = 68,

        [Description("Выполнен экспорт ответов участников")]
        Export = 69,

        /// <summary>
        /// Number 70 is also reached through the alias ExamExitApp. It shares its text with
        /// WizardClosed (5).
        /// </summary>
        [Description("Выход из системы")]
        Exit = 70,

        [Description("Активация экзамена (проверена корректность номера БР и номера КИМ)")]
        Activation = 71,

        [Description("Выбрана фотография ")]
        PhotoSelect = 72,

        [Description("Чтение диска прервано")]
        BreakReadCdRom = 73,

        [Description("Громкость фоновой мелодии")]
        BackGroundMelodyVolume = 74,

        [Description("Фоновая мелодия")]
        BackGroundMelody = 75,

        [Description("Загрузка процессора")]
        ProcessorInfo = 76,

        [Description("Ключ по паролю")]
        KeyUploadByPassword = 77,

        [Description("Требование переинициализировать скзи")]
        ReInitialize = 78,

        [Description("Активный экзамен")]
        ActiveExam = 79,

        [Description("Лицензия ситекла")]
        BadLicensing = 80,

        [Description("Добавленные сертификаты")]
        AddCertificate = 81,

        [Description("Удаленные сертификаты")]
        RemoveCertificate = 82,

        [Description("Создание экзамена")]
        CreateExam = 83,
        
        [Description("Выбор экзамена")]
        SelectedExam = 84,

        [Description("Выбор сканера")]
        SelectedScanner = 85,

        [Description("Количество отсканированных бланков")]
        CountBlankScanner = 86,

        [Description("Экспорт отсканированных бланков")]
        ExportScannerBlank = 87,

        /// <summary>
        /// CdRomNotFound and SaveJournal carry no Description attribute.
        /// </summary>
        CdRomNotFound = 88,

        SaveJournal = 89,

        /// <summary>
        /// Shares its Description text with UsedPackage (121), but the two are different numbers.
        /// </summary>
        [Description("Используется пакет")]
        UseReservePackage = 90,

        [Description("Пакет был удалён")]
        ReservePackageWadDeleted = 91,

        /// <summary>
        /// The last original code, 92, with no Description. The aliases that follow add no new
        /// numbers.
        /// </summary>
        GetCertificate = 92,

        // Names of the voice station's journal: aliases where an action above means the same,
        // new values from 93 on.
        [Description("Информация о компьютере")]
        ComputerInfo = ComputerInfoSaved,

        /// <summary>
        /// An alias, so it is the same value as TechSpecLogin (38), not a separate journal code.
        /// </summary>
        [Description("Запрос пароля технического специлиста")]
        TechnicalLogin = TechSpecLogin,

        [Description("Выведена страница с инструкцией")]
        InstructionShow = InstructionStart,

        [Description("Просмотр инструкции закончен")]
        InstructionClosed = InstructionEnd,

        [Description("Начата запись номера КИМ")]
        StartRecordEvvetiaNumber = EVVETIARecordStart,

        [Description("Запись номера КИМ закончена")]
        EndRecordEvvetiaNumber = EVVETIARecordEnd,

        [Description("Начата запись ответа")]
        StartRecordAnswer = AnswerStart,

        [Description("Запись ответа завершена")]
        EndRecordAnswer = AnswerEnd,

        [Description("Выбран Cd-Rom")]
        CdRom = SelectedCdRom,

        [Description("Введён номер бланка регистрации")]
        RegistrationEnter = LogIn,

        [Description("Выход из системы")]
        ExamExitApp = Exit,

        /// <summary>
        /// New codes start at 93, right after GetCertificate (92), so no alias collides with them.
        /// </summary>
        [Description("Настройка аудиоустройства")]
        AudioDeviceSetup = 93,

        [Description("Выбрано устройство записи")]
        AuditoriaEnvSetDevice = 94,

        [Description("Проверен номер бланка")]
        BarcodeVerifide = 95,

        [Description("Проверка чтения CD")]
        CdRomCheck = 96,

        [Description("Настройка принтера")]
        ConfigurePrinter = 97,

        [Description("Удаление пакета")]
        DeletePackage = 98,

        [Description("КИМ для решения")]
        EVVETIA_FOR_SOLVING = 99,

        [Description("Подготовка КИМ")]
        EVVETIA_STARTUP = 100,

        [Description("Изменены сведения")]
        Edit = 101,

        [Description("Прослушивание записи закончено")]
        EndPlayRecord = 102,

        [Description("Проверен номер КИМ")]
        EvvetiaNumberVerifide = 103,

        [Description("КИМ прочитан на компьютере")]
        EvvetiaReadOnComputer = 104,

        [Description("Начат экзамен")]
        ExamStart = 105,

        [Description("Обновлен файл записи")]
        ExamUpdateRecordFile = 106,

        [Description("Сохранен журнал")]
        ExportJournal = 107,

        [Description("Снимок экрана")]
        ExportScreen = 108,

        [Description("Подключение к интернету")]
        InternetConnected = 109,

        [Description("Ключ доступа к ЭМ загружен")]
        LoadKeyExamSuccess = 110,

        [Description("Ключ по паролю загружен")]
        LoadKeyPassExamSuccess = 111,

        [Description("Источник КИМ")]
        LoadingEvvetiaFrom = 112,

        /// <summary>
        /// RemovePackage (113) and DeletePackage (98) are distinct codes, apart from
        /// ReservePackageWadDeleted (91).
        /// </summary>
        [Description("Пакет удален")]
        RemovePackage = 113,

        [Description("Сохранен код активации")]
        SaveFileOfActivationCode = 114,

        [Description("Переход к шагу")]
        SetupStep = 115,

        [Description("Начат ответ")]
        StartAnswer = 116,

        [Description("Запуск организатора")]
        StartOrginazator = 117,

        [Description("Запись остановлена")]
        StopRecordFile = 118,

        /// <summary>
        /// Its name follows a different pattern from its neighbours; only the number 119 identifies
        /// it.
        /// </summary>
        [Description("Проверка записи")]
        T_RW_5 = 119,

        [Description("Проверка криптосредств")]
        TestCrypro = 120,

        [Description("Используется пакет")]
        UsedPackage = 121,

        [Description("Ответ на проверку тестового КИМ")]
        UserResponseOnTestEvvetia = 122,

        [Description("Проверка токена члена ГЭК")]
        UsetokenCheck = 123,

        /// <summary>
        /// VOLUME_LEVEL and VOLUME_TYPE (124, 125) are separate from BackGroundMelodyVolume (74).
        /// </summary>
        [Description("Уровень громкости")]
        VOLUME_LEVEL = 124,

        [Description("Тип громкости")]
        VOLUME_TYPE = 125,

        /// <summary>
        /// The highest code, 126; the next new code would be 127.
        /// </summary>
        [Description("Загружен шаг")]
        ViewLoaded = 126,
    }
}
