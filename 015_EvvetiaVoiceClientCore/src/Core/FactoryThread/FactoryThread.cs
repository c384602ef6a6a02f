/*
 * Starts an action on a new background thread and returns the running Thread, with the delegate
 * built by ThreadConvert. Because IsBackground is set, these threads do not keep the process alive
 * once the foreground threads end.
 */
using System;
using System.Threading;

namespace Evvetia.Voice.Client.Core.Core.FactoryThread
{
    public class FactoryThread
    {
        public static Thread ThreadRun(Action action)
        {
            var threadArgument = new Thread(ThreadConvert.Convert(action)) {IsBackground = true};
            threadArgument.Start();
            return threadArgument;
        }
        public static Thread ThreadRun<T>(Action<T> action) where T : class
        {
            var threadArgument = new Thread(ThreadConvert.Convert<T>(action)) { IsBackground = true };
            // Start is called with no argument, so the action receives null.
            threadArgument.Start();
            return threadArgument;
        }

        public static Thread ThreadRun(Action action, ApartmentState state)
        {
            var threadArgument = new Thread(ThreadConvert.Convert(action)) { IsBackground = true };
            // The apartment state has to be set before Start; setting it on a thread that has
            // already started fails.
            threadArgument.SetApartmentState(state);
            threadArgument.Start();
            return threadArgument;
        }
    }
}
