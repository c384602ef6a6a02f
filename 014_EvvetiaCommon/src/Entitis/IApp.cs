/*
 * Exposes an exit request, an exited flag and an exit event.
 */
namespace Evvetia.Common.Entitis
{
    using System;

    public interface IApp
    {
        event Action OnExit;
        bool IsExit { get; }
        void Exit();
    }
}
