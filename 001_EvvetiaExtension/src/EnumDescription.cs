namespace Evvetia.Extension
{
    /// <summary>
    /// Описание типов документов
    /// </summary>
    public class EnumDescription
    {
        /// <summary>
        /// Pairs an enum member's numeric value with its text. ToString returns Description, so
        /// bound lists show the text. Description is null when the member has no
        /// DescriptionAttribute.
        /// </summary>
        public EnumDescription(long value, string description)
        {
            Value = value;
            Description = description;
        }
        /// <summary>
        /// ИД - типа документа
        /// </summary>
        public long Value { get; private set; }

        /// <summary>
        /// Описание - типа документа
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Представление объекта в виде строки
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Description;
        }
    }
}
