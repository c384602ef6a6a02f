/*
 * Abstract base for an exam-variant configuration. Subclasses supply names, counts, folders, flags
 * and label colours. The base derives the variant checks and the package label from the
 * ConfigurationName string, and takes some header colours from a plugin behavior shared by all
 * instances.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration.ApplicationTechnologyText;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.View.Plugin;
using Plugins;

namespace Evvetia.Voice.Client.Core.Core.VersionConfiguration
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public abstract class VersionConfiguration : IVersionConfiguration
    {
        /// <summary>
        /// Static, so it is fetched once when the type is first used and shared by every subclass.
        /// </summary>
        protected static IBehavior _plugInBehavior = Plugin.Instance.GetBehavior();
        private readonly IApplicationText _applicationText;

        public VersionConfiguration(IApplicationText applicationText)
        {
            _applicationText = applicationText;
        }

        public abstract int AnswerCount { get; }
        public abstract string BaseFolderName();
        public abstract string ConfigurationName { get; }
        public virtual string ReportFolder => "PPE_Export_EGE";
        public abstract bool IsUseCsp { get; }
        public abstract string ShortName { get; }
        public abstract string FullName { get; }
        public abstract string InstructionPath { get; }

        /// <summary>
        /// These checks compare ConfigurationName exactly and case-sensitively, so a subclass must
        /// return VOGE, EGE or OGE verbatim.
        /// </summary>
        public bool IsOmega()
        {
            return ConfigurationName == "VOGE";
        }

        public bool IsEge()
        {
            return ConfigurationName == "EGE";
        }

        public bool IsOge()
        {
            return ConfigurationName == "OGE";
        }

        public string FullPackageType()
        {
            // VOGE gets the КИМ file label, and every other configuration name gets the internet
            // package label.
            if (ConfigurationName == "VOGE")
            {
                return "Файл КИМ:";
            }
            return "Интернет-пакет:";
        }


        /// <summary>
        /// Queries the plugin behavior on every read instead of caching the answer.
        /// </summary>
        public static bool IsOvz => _plugInBehavior.GetStation() == Station.Audiozapis;
        /// <summary>
        /// Auto-property with no setter, so it stays false unless a subclass overrides it.
        /// </summary>
        public virtual bool IsMoscow { get; }

        public static bool IsInstructionLite => true;

        public virtual string StationName => "Станция записи ответов";

        public virtual Color MainPanelBackColor => Color.FromArgb(242, 242, 242);

        public virtual Color PageHeader => IsOvz
            ? _plugInBehavior.PageHeader
            : Color.FromArgb(84, 153, 188);

        public abstract bool UseBackgroundMelody { get; }

        public abstract Color? LabelColor { get; }

        public virtual Color? HeaderLabelColor => IsOvz ? default(Color?) : LabelColor;
    }
}
