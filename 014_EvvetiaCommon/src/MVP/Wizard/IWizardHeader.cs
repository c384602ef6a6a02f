namespace Evvetia.Common.MVP.Wizard
{
    /// <summary>
    /// Панель заголовка мастера
    /// </summary>
    public interface IWizardHeader
    {
    }

    /// <summary>
    /// Панель хлебных крошек мастера
    /// </summary>
    public interface IBreadcrumb
    {
    }
}
