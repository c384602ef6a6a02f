namespace Evvetia.ProtocolEntities.Enums
{
    /// <summary>
    /// Версия станции записи ответов
    /// </summary>
    public enum StationVersion
    {
        VOICE,
        VOICE_OVZ_IP99,

        Основа = VOICE,
        ОВЗ = VOICE_OVZ_IP99
    }
}
