namespace Evvetia.Common.AutofacImpl
{
    /// <summary>
    /// Registered by AutoRegystryExtension as the service T, an instance per resolve
    /// </summary>
    public interface IAutoRegystry<T>
    {
    }

    /// <summary>
    /// Registered by AutoRegystryExtension as the service T, a single instance
    /// </summary>
    public interface IAutoRegystrySingle<T>
    {
    }

    /// <summary>
    /// Registered by AutoRegystryExtension as itself, an instance per resolve
    /// </summary>
    public interface IAutoRegystry
    {
    }

    /// <summary>
    /// Registered by AutoRegystryExtension as itself, a single instance
    /// </summary>
    public interface IAutoRegystrySingle
    {
    }

    /// <summary>
    /// Registered by AutoRegystryExtension as itself and created when the container is built
    /// </summary>
    public interface IAutoActivate
    {
    }
}
