/*
 * Field, the default 0, is a single line; Table is a grid.
 */
namespace Evvetia.Integrations.Enums
{
    using System.ComponentModel;

    public enum AnswerType
    {
        [Description("Строка")]
        Field = 0,
        [Description("Таблица")]
        Table = 1,
    }
}
