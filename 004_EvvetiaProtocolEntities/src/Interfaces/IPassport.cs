using Evvetia.Common.Infrastructure.Entities;

namespace Evvetia.ProtocolEntities.Interfaces
{
    /// <summary>
    /// Паспорт станции колибри
    /// </summary>
    public interface IPassport
    {
        /// <summary>
        /// Номер станции 
        /// </summary>
        string Number { get; set; }

        /// <summary>
        /// Код региона, где функционирует станция
        /// </summary>
        int Region { get; set; }

        /// <summary>
        /// Код станции
        /// </summary>
        int StationCode { get; set; }

        /// <summary>
        /// Качество индикации
        /// </summary>
        string QualityDisplay { get; set; }

        /// <summary>
        /// Качество проигрывания мелодий
        /// </summary>
        string QualityMelody { get; set; }

        /// <summary>
        /// Качество связи
        /// </summary>
        string QualitySpeak { get; set; }

        /// <summary>
        /// Результат определения уровня фона
        /// </summary>
        string Noise { get; set; }

        /// <summary>
        /// Результат проверки способности станций решать свои задачи при возникновении взаимных помех 
        /// </summary>
        string Interop { get; set; }

        /// <summary>
        /// Результат установки уровней громкомпарителя
        /// </summary>
        string Volume { get; set; }

        /// <summary>
        /// Результат определения возможности станции выполнять свои задачи
        /// </summary>
        string Result { get; set; }

        /// <summary>
        /// Инвентарный номер станции
        /// </summary>
        string InvenraryNumber { get; set; }

        /// <summary>
        /// Результат определения наличия фоновой мелодии
        /// </summary>
        string BackGroundMylody { get; set; }

        /// <summary>
        /// 	Информация о компьютере станции
        /// </summary>
        ComputerInfo ComputerInfo { get; set; }
    }
}
