using System;

namespace Evvetia.Voice.Client.Core.Core.Common.AppEnvironments
{
    /// <summary>
    /// Application build, version, culture and restart operations.
    /// </summary>
    public interface IAppEnvironment
    {
        /// <summary>
        /// Билд приложения
        /// </summary>
        string Build();

        /// <summary>
        /// Свойство хранящее версию
        /// </summary>

        Version ApplicationVersion { get; }

        /// <summary>
        /// Read and write flag; its meaning is set by the implementations.
        /// </summary>
        bool RecordChange { get; set; }

        void SetCulture();

        void Restart();
    }
}
