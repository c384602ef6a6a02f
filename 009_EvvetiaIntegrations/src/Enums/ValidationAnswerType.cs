namespace Evvetia.Integrations.Enums
{
    using System.ComponentModel;

    /// <summary>
    /// Values 1 to 8 match the XML ValidationAnswerType strings. 0 has no name and maps to the
    /// accept-all validator.
    /// </summary>
    public enum ValidationAnswerType
    {
        /// <summary>
        /// Цифры
        /// </summary>
        [Description("Цифры")]
        Gia11_1 = 1,
        /// <summary>
        /// Цифры, минус
        /// </summary>
        [Description("Цифры, минус")] 
        Gia11_2 = 2,
        /// <summary>
        /// Цифры, минус, запятая
        /// </summary>
        [Description("Цифры, минус, запятая")] 
        Gia11_3 = 3,
        /// <summary>
        /// Латиница
        /// </summary>
        [Description("Латиница")] 
        Gia11_4 = 4,
        /// <summary>
        /// Латиница, дефис
        /// </summary>
        [Description("Латиница, дефис")] 
        Gia11_5 = 5,
        /// <summary>
        /// Кириллица
        /// </summary>
        [Description("Кириллица")]
        Gia11_6 = 6,
        /// <summary>
        /// Кириллица, дефис
        /// </summary>
        [Description("Кириллица, дефис")] 
        Gia11_7 = 7,
        /// <summary>
        /// Цифры пробел
        /// </summary>
        [Description("Цифры, пробел")] 
        Gia11_8 = 8,
    }
}
