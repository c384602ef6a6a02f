/*
 * Gives each validation message a fixed numeric code and holds its user-facing text in a
 * Description attribute on the enum member, so the code and the text travel together. Codes are
 * grouped by hundreds: 1xx for loading the access key, 2xx for matching a token to a key or
 * password, 3xx for the EM and its media, 4xx for the password file, 5xx for the internet package,
 * and 9xx for key and token status. The names after Type_506 are aliases: they share the
 * underlying values of earlier codes and repeat their texts.
 */
using System.ComponentModel;

namespace Evvetia.ValidationMessage.Enums
{
    /// <summary>
    /// The values are set explicitly, so gaps between groups (for example 114–200) are deliberate,
    /// and declaration order does not matter. Because aliases share values, two names with the same
    /// value cannot both be case labels in one switch; that is a compile error.
    /// </summary>
    public enum ValidatorMessageTypes
    {

        /// <summary>
        /// Type_102 and Type_401 have identical texts but different values, so they are separate
        /// codes, not aliases.
        /// </summary>
        [Description("Ключ доступа к ЭМ загружен успешно.")]
        Type_100 = 100,
        [Description("Ошибка загрузки ключа доступа к ЭМ. Неправильный формат ключа.")]
        Type_101 = 101,
        [Description("Ошибка загрузки пароля доступа к ЭМ. Неправильный формат файла.")]
        Type_102 = 102,
        [Description("Дата ключа доступа к ЭМ не соответствует дате экзамена на станции.\nЗагрузите ключ с правильной датой или выберите экзамен, соответствующий дате ключа.")]
        Type_103 = 103,
        [Description("Ключ доступа к ЭМ предназначен для другого региона.\nЗагрузите ключ своего региона или исправьте регион.")]
        Type_104 = 104,
        [Description("Ключ доступа к ЭМ предназначен для другого ППЭ.\nЗагрузите ключ своего ППЭ или исправьте код ППЭ.")]
        Type_105 = 105,
        [Description("Регистрационные сведения о станции отсутствуют.\nНеобходимо получить резервный ключ на данную станцию.")]
        Type_106 = 106,
        [Description("В загруженном интернет-пакете материалы для станции отсутствуют.\nНеобходимо обратиться на горячую линию.")]
        Type_107 = 107,
        [Description("№ аудитории не соответствует регистрационным сведениям о станции.\nНеобходимо обратиться на горячую линию.")]
        Type_108 = 108,
        [Description("Ошибка загрузки ключа на резервную станцию печати ЭМ.\nНеобходимо обратиться на горячую линию.")]
        Type_109 = 109,
        [Description("Ошибка загрузки ключа доступа к ЭМ. Некорректный ключ.\nНеобходимо обратиться на горячую линию.")]
        Type_110 = 110,
        [Description("Предмет не соответствует предмету на станции.")]
        Type_111 = 111,
        [Description("Ключ для данного типа станции отсутствует.\nНеобходимо обратиться на горячую линию.")]
        Type_112 = 112,
        [Description("Ключ для данной технологии доставки отсутствует.\nНеобходимо обратиться на горячую линию.")]
        Type_113 = 113,
        /// <summary>
        /// The 2xx codes report a token that does not fit the loaded key (201) or the password file
        /// (202). Both texts tell the user to change either the token or the file.
        /// </summary>
        [Description("Данный токен не подходит к ключу доступа к ЭМ.\nПодключите другой токен члена ГЭК или загрузите другой ключ доступа к ЭМ.")]
        Type_201 = 201,
        [Description("Данный токен не подходит к ключу по паролю.\nПодключите токен члена ГЭК, с помощью которого был получен данный пароль, или загрузите другой файл пароля.")]
        Type_202 = 202,
        /// <summary>
        /// The 9xx codes are declared before the 3xx group. Since every value is explicit, this
        /// order does not change any number.
        /// </summary>
        [Description("Ключ доступа к ЭМ не загружен.")]
        Type_901 = 901,
        [Description("Ошибка чтения токена члена ГЭК. Убедитесь, что токен установлен в USB-порт и опознан операционной системой: на токене должен гореть светодиод, после этого нажмите кнопку \"Обновить информацию о токене\".")]
        Type_902 = 902,
        [Description("Работа с токеном завершена, Вы можете извлечь токен члена ГЭК из компьютера.")]
        Type_903 = 903,
        /// <summary>
        /// The 3xx codes cover decrypting and reading the EM from a disc. Type_307 is the code for
        /// a missing medium in the drive.
        /// </summary>
        [Description("Невозможно расшифровать ЭМ.")]
        Type_301 = 301,
        [Description("Диск не содержит файлы с ЭМ.")]
        Type_302 = 302,
        [Description("Дата ЭМ не соответствует дате экзамена на станции.")]
        Type_303 = 303,
        [Description("ЭМ предназначен для другого региона.")]
        Type_304 = 304,
        [Description("ЭМ предназначен для другого предмета.")]
        Type_305 = 305,
        [Description("Неправильный формат ЭМ.")]
        Type_306 = 306,
        [Description("Отсутствует электронный носитель (компакт-диск в приводе CD-ROM).")]
        Type_307 = 307,
        [Description("Ключ доступа к КИМ или введенный пароль доступа к КИМ не подходит к архиву.")]
        Type_308 = 308,
        /// <summary>
        /// The 4xx codes skip numbers: only 401, 406 and 411 exist, and the aliases below reuse
        /// exactly these three.
        /// </summary>
        [Description("Ошибка загрузки пароля доступа к ЭМ. Неправильный формат файла.")]
        Type_401 = 401,
        [Description("В файле отсутствуют пароли для текущей станции")]
        Type_406 = 406,
        [Description("В файле отсутствуют пароли для текущего кода предмета")]
        Type_411 = 411,
        /// <summary>
        /// Types 504–506 repeat the texts of 304–306, but they have different values. A check can
        /// therefore tell whether the problem came from the internet package or from the disc, even
        /// though the user sees the same words.
        /// </summary>
        [Description("Ошибка загрузки интернет-пакета. Файл поврежден.")]
        Type_501 = 501,
        [Description("ЭМ предназначен для другого ППЭ.")]
        Type_502 = 502,
        [Description("Дата интернет-пакета не соответствует дате экзамена на станции.")]
        Type_503 = 503,
        [Description("ЭМ предназначен для другого региона.")]
        Type_504 = 504,
        [Description("ЭМ предназначен для другого предмета.")]
        Type_505 = 505,
        [Description("Неправильный формат ЭМ.")]
        Type_506 = 506,

        /// <summary>
        /// Names of the key password checks (002), aliases of the codes above with the same texts,
        /// whichever name ToString gives.
        /// </summary>
        [Description("Ключ доступа к ЭМ загружен успешно.")]
        Success = Type_100,
        /// <summary>
        /// Each of these names equals its Type_ code. For example, DevicePasswordInvalid ==
        /// Type_401 is true, and casting 401 to the enum gives a value equal to both.
        /// </summary>
        [Description("Ошибка загрузки пароля доступа к ЭМ. Неправильный формат файла.")]
        DevicePasswordInvalid = Type_401,
        [Description("В файле отсутствуют пароли для текущей станции")]
        DevicePasswordIPAddressNotMatch = Type_406,
        [Description("В файле отсутствуют пароли для текущего кода предмета")]
        DevicePasswordSubjectNotMatch = Type_411,

        /// <summary>
        /// Names the station's key and KIM checks use (015), aliases of the codes above with the same texts.
        /// </summary>
        [Description("Ключ доступа к ЭМ загружен успешно.")]
        IsValid = Type_100,
        [Description("Ошибка загрузки ключа доступа к ЭМ. Неправильный формат ключа.")]
        ErrorLoadKeyFile = Type_101,
        [Description("Дата ключа доступа к ЭМ не соответствует дате экзамена на станции.\nЗагрузите ключ с правильной датой или выберите экзамен, соответствующий дате ключа.")]
        ActualDate = Type_103,
        [Description("Ключ доступа к ЭМ предназначен для другого региона.\nЗагрузите ключ своего региона или исправьте регион.")]
        WrongKeyRegion = Type_104,
        /// <summary>
        /// CrcError and InvalidHashControlWord both equal Type_110. Two different failed checks
        /// therefore produce a single code, and the user sees one message for both.
        /// </summary>
        [Description("Ошибка загрузки ключа доступа к ЭМ. Некорректный ключ.\nНеобходимо обратиться на горячую линию.")]
        CrcError = Type_110,
        [Description("Ошибка загрузки ключа доступа к ЭМ. Некорректный ключ.\nНеобходимо обратиться на горячую линию.")]
        InvalidHashControlWord = Type_110,
        [Description("Невозможно расшифровать ЭМ.")]
        ErrorRawMedia = Type_301,
        [Description("Диск не содержит файлы с ЭМ.")]
        NotExistStructFolder = Type_302,
        /// <summary>
        /// IncorrctExamDatePassWordKey equals ActualDate (103), and IncorrectInRegionPasswordKey
        /// equals WrongKeyRegion (104). Comparing the pair in each case gives true.
        /// </summary>
        [Description("Дата ключа доступа к ЭМ не соответствует дате экзамена на станции.\nЗагрузите ключ с правильной датой или выберите экзамен, соответствующий дате ключа.")]
        IncorrctExamDatePassWordKey = Type_103,
        [Description("Ключ доступа к ЭМ предназначен для другого региона.\nЗагрузите ключ своего региона или исправьте регион.")]
        IncorrectInRegionPasswordKey = Type_104,
        [Description("Неправильный формат ЭМ.")]
        NotExistValidFiles = Type_306,
        [Description("Отсутствует электронный носитель (компакт-диск в приводе CD-ROM).")]
        NotExistMediaStorageId = Type_307,
        /// <summary>
        /// FileNotRead equals DevicePasswordInvalid (401), so code that checks either name matches
        /// both.
        /// </summary>
        [Description("Ошибка загрузки пароля доступа к ЭМ. Неправильный формат файла.")]
        FileNotRead = Type_401

    }
}
