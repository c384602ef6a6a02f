namespace Evvetia.Voice.Client.Core.Wizard.Configuration
{
    using System;
    using System.Linq;

    /// <summary>
    /// Объект конфигурации приводов
    /// </summary>
    public class CdRomConfiguration : IDisposable
    {
        /// <summary>
        /// Имена приводов
        /// </summary>
        private string[] _cdRomNames;

        /// <summary>
        /// Указывает, является ли привод выбранным
        /// </summary>
        public bool IsCdRomSelected
        {
            get
            {
                return IsSelected;
            }
        }

        /// <summary>
        /// Возвращает имена приводов
        /// </summary>
        public string[] CdRomNames
        {
            get { return _cdRomNames; }
        }

        /// <summary>
        /// Диск для записи
        /// </summary>
        public string CurrentCd { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public CdRomConfiguration()
        {
            // The initial list comes from the shared SelectedCdRom value, so a selection survives
            // new instances.
            _cdRomNames = Core.Loggers.Events.SelectedCdRom;
            IsSelected = _cdRomNames != null && _cdRomNames.Any(s => !string.IsNullOrEmpty(s));
        }

        /// <summary>
        /// Устанавливает приводы
        /// </summary>
        /// <param name="cdRomNames">Имена приводов</param>
        public void SetCdRom(string[] cdRomNames)
        {
            if (cdRomNames == null)
            {
                // Null clears the chosen disc and is treated as an empty list.
                CurrentCd = null;
                cdRomNames = new string[0];
            }

            // Identical lists change nothing, so the shared SelectedCdRom value is not rewritten.
            if (cdRomNames.SequenceEqual(_cdRomNames))
            {
                return;
            }

            _cdRomNames = cdRomNames;
            // A drive counts as selected only if at least one name is non-empty.
            IsSelected = cdRomNames.Any(s => !string.IsNullOrEmpty(s));
            Core.Loggers.Events.SelectedCdRom = cdRomNames;
        }

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        public void Dispose()
        {
            CurrentCd = null;
        }

        /// <summary>
        /// Выбран ли привод
        /// </summary>
        public bool IsSelected { get; set; }
    }
}
