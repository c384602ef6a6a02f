/*
 * Page kinds, each tagged with a System.ComponentModel Description that holds its display caption.
 */
using System.ComponentModel;

namespace Evvetia.Voice.Client.Core.Core.Common
{
    public enum EvvetiaPageType
    {
        [Description("")]
        None,

        [Description("Инструкция")]
        Instruction,

        [Description("Страница подготовки")]
        Preparation,

        [Description("Страница ответа")]
        Answer
    }
}
