/*
 * Wraps Action delegates as thread entry points. The generic form casts the thread's object
 * argument to T with as, so an argument of another type arrives as null.
 */
using System;
using System.Threading;

namespace Evvetia.Voice.Client.Core.Core.FactoryThread
{
    public class ThreadConvert
    {
        public static ThreadStart Convert(Action action)
        {
            return new ThreadStart(action);
        }

        public static ParameterizedThreadStart Convert<T>(Action<T> action) where T : class 
        {
            return new ParameterizedThreadStart((s) => { action(s as T); });
        }
    }
}
