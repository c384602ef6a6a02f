namespace Evvetia.Voice.Client.Core.Wizard.Configuration
{
    using Evvetia.Common.Entitis;

    /// <summary>
    /// объект инициализации конфигурации КИМа
    /// </summary>
    public class Configurator : IConfigurator
    {
        /// <summary>
        /// конструктор для инициализации начальных параметров
        /// </summary>
        /// <param name="app"></param>
        public Configurator(IApp app)
        {
            CdRom = new CdRomConfiguration();
            AppStep = new ApplicationStep();
            // Clears the chosen disc when the app exits.
            app.OnExit += () => CdRom.Dispose();
        }

        /// <summary>
        /// конфигурация cd привода
        /// </summary>
        public CdRomConfiguration CdRom { get; private set; }

        /// <summary>
        /// текущий экран отображения конфигурации 
        /// </summary>
        public ApplicationStep AppStep { get; private set; }

        /// <summary>
        /// текущая стадия экзамена
        /// </summary>
        public ProcessExam StageExam { get; set; }
    }
}
