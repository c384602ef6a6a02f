using System;
using System.Configuration;
using System.Drawing;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Plugins;

namespace Evvetia.Voice.Client.Core.Wizard.View.Plugin
{
    /// <summary>
    /// The behaviour of this station, chosen by the setting Station (Osnova, the default, or
    /// Audiozapis for the station for participants with disabilities).
    /// </summary>
    public class Plugin
    {
        public static Plugin Instance { get; } = new Plugin();

        public IBehavior GetBehavior()
        {
            System.Enum.TryParse(ConfigurationManager.AppSettings["Station"], out Station station);
            return new StationBehavior(station);
        }

        private class StationBehavior : IBehavior
        {
            private readonly Station _station;

            public StationBehavior(Station station) => _station = station;

            public int TechTraining => 0;

            public Station GetStation() => _station;

            public Color PageHeader => _station == Station.Audiozapis ? Color.FromArgb(64, 128, 96) : Color.FromArgb(84, 153, 188);
        }
    }
}

namespace Plugins
{
    /// <summary>
    /// Вид станции записи ответов
    /// </summary>
    public enum Station
    {
        Osnova,
        Audiozapis
    }
}
