/*
 * Settings for each edition: names, folders, colors, instruction path, answer count and flags,
 * plus checks for which exam kind is configured.
 */
using System.Drawing;

namespace Evvetia.Voice.Client.Core.Core.VersionConfiguration
{
    public interface IVersionConfiguration
    {
        string ConfigurationName { get; }

        bool IsUseCsp { get; }

        bool IsMoscow { get; }

        string BaseFolderName();

        string ShortName { get; }

        string FullName { get; }

        Color MainPanelBackColor { get; }

        Color PageHeader { get; }

        /// <summary>
        /// Nullable, so an implementation may leave this color unset; LabelColor works the same
        /// way.
        /// </summary>
        Color? HeaderLabelColor { get; }

        string InstructionPath { get; }

        bool UseBackgroundMelody { get; }

        string ReportFolder { get; }

        int AnswerCount { get; }

        Color? LabelColor { get; }

        bool IsOmega();

        bool IsEge();

        bool IsOge();

        string FullPackageType();
    }
}
