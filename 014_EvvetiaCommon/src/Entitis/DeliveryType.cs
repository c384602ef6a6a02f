/*
 * Ways material is delivered; each Description holds the Russian display text shown for that
 * value.
 */
namespace Evvetia.Common.Entitis
{
    using System.ComponentModel;

    public enum DeliveryType
    {
        [Description("Тип не определен")]
        None,
        [Description("Доставка через интернет")]
        Internet,
        [Description("Доставка на дисках или флеш")]
        CD
    }
}
