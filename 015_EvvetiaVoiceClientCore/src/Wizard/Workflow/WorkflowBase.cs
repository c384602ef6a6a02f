namespace Evvetia.Voice.Client.Core.Wizard.Workflow.Base
{
    /// <summary>
    /// Диалог, который представление показывает поверх своей формы
    /// </summary>
    public interface IModalDialog
    {
        void ShowModalDialog();
    }

    /// <summary>
    /// Параметры начала экзамена, которые получает представление
    /// </summary>
    public class StartupParams
    {
    }
}
