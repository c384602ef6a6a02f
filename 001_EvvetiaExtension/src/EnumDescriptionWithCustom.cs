namespace Evvetia.Extension
{
    /// <summary>
    /// Описание типов полей с дополнительным пользовательским полем
    /// </summary>
    public class EnumDescriptionWithCustom
    {
        /// <summary>
        /// Same as EnumDescription, plus the Item of the member's CustomAttribute. CustomItem is
        /// null when the member has none. All values are fixed at construction.
        /// </summary>
        public EnumDescriptionWithCustom(long value, string description, object customItem)
        {
            Value = value;
            Description = description;
            CustomItem = customItem;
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
        /// Пользовательские дополнительные поля
        /// </summary>
        public object CustomItem { get; private set; }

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
