/*
 * Lets background code run delegates on the UI thread of a WinForms control. The Autofac-activated
 * instance publishes itself through the static Instance, and Owner must be set to a control before
 * any call does work. Each Invoke variant blocks on Control.Invoke, silently skips the call while
 * Owner is null or its handle is not yet created, and logs failures instead of rethrowing them.
 */
using System;
using System.Windows.Forms;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;

namespace Evvetia.Voice.Client.Core.Services
{
    public class AppManager : IAutoActivate
    {
        private readonly ILogger _logger;

        public static AppManager Instance { get; private set; }

        public AppManager(ILogger logger)
        {
            _logger = logger;
            // The most recently constructed instance wins, and Instance stays null until the
            // container creates one.
            Instance = this;
        }
        
        public void Invoke(Action action)
        {
            try
            {
                if (Owner != null && Owner.IsHandleCreated)
                {
                    Owner.Invoke(action);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, true);
            }
        }
        
        public T InvokeResult<T>(Func<T> action)
        {
            try
            {
                if (Owner != null && Owner.IsHandleCreated)
                {
                    return (T)Owner.Invoke(action);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, true);
            }

            // Reached when Owner is missing, has no handle, or the call threw; for example, an int
            // result comes back as 0.
            return default(T);
        }

        /// <summary>
        /// The action is invoked with a new instance of T as its argument; exceptions raised by
        /// Control.Invoke are logged, not rethrown.
        /// </summary>
        public void Invoke<T>(Action<T> action) where T : new()
        {
            try
            {
                if (Owner != null && Owner.IsHandleCreated)
                {
                    Owner.Invoke(action, new T());
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, true);
            }
        }

        public Control Owner { get; set; }
    }
}
