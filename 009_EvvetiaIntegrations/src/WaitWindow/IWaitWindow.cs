/*
 * Contract taking an action to run together with a message text.
 */
namespace Evvetia.Integrations.WaitWindow
{
    using System;

    public interface IWaitWindow
    {
        void Execute(Action action, string message);
    }
}
