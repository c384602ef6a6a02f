/*
 * Every setting of this build is a constant override, so none of them changes at run time; the
 * application text is passed straight to the base constructor.
 */
using System.Drawing;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
using Evvetia.Voice.Client.Core.Core.VersionConfiguration.ApplicationTechnologyText;

namespace Evvetia.Voice.Client.Ege.UiCore
{
    /// <summary>
    /// The Ege build: oral foreign language exam, four answers, the GEK token (CSP) in use
    /// </summary>
    public class VersionConfigurationEge : VersionConfiguration
    {
        public VersionConfigurationEge(IApplicationText applicationText) : base(applicationText)
        {
        }

        public override int AnswerCount => 4;

        public override string BaseFolderName() => "EvvetiaVoiceEge";

        public override string ConfigurationName => "EGE";

        public override bool IsUseCsp => true;

        public override string ShortName => "ЕГЭ";

        public override string FullName => "Станция записи ответов ЕГЭ";

        public override string InstructionPath => "Instructions";

        public override bool UseBackgroundMelody => true;

        /// <summary>
        /// The nullable Color lets this build return null, supplying no label color.
        /// </summary>
        public override Color? LabelColor => null;
    }
}
