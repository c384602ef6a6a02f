namespace Evvetia.Voice.Client.Core.Wizard.View.RecordState
{
    /// <summary>
    /// Состояние записи на шаге записи
    /// </summary>
    public enum RecorderState
    {
        Stopped,
        Recording,
        Recorded,
        Play
    }

    /// <summary>
    /// Состояние кнопки записи
    /// </summary>
    public enum RecordStateButton
    {
        Stopped,
        Recording
    }
}
