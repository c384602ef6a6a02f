/*
 * Connection channel kinds with Russian labels. None (0) carries prompt text asking the user to
 * choose, so it stands for "nothing chosen yet", while Havent (8) is a real answer meaning no
 * connection exists.
 */
using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    public enum ChannelTypes
    {
        [Description("Выберите тип доступа")]
        None = 0,
        [Description("Проводной, телефон (dial-up)")]
        DialUp = 1,
        [Description("Проводной, телефон (ISDN)")]
        Isdn = 2,
        [Description("Проводной, оптоволокно (хDSL)")]
        Xdsl = 3,
        [Description("Проводной, Ethernet")]
        Ethernet = 4,
        [Description("Беспроводной, спутник")]
        Satellite = 5,
        [Description("Беспроводной, мобильная связь")]
        Mobile = 6,
        [Description("Другое")]
        Other = 7,
        [Description("Отсутствует")]
        Havent = 8
    }
}
