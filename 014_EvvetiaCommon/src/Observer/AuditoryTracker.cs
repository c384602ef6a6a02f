/*
 * Pushes Auditory values to subscribed observers. Subscribe registers an observer and returns a
 * disposable that removes it again. Track sends one value, or an error for null, to each current
 * subscriber. EndTransmission completes every subscriber and empties the list. The Unsubscriber
 * holds the same list instance as the tracker, so disposing it changes the tracker's subscribers
 * directly.
 */
using System;
using System.Collections.Generic;

namespace Evvetia.Common.Observer
{
    public class AuditoryTracker : IObservable<Auditory>
    {
        private readonly List<IObserver<Auditory>> _observers;


        public AuditoryTracker()
        {
            _observers = new List<IObserver<Auditory>>();
        }

        public IDisposable Subscribe(IObserver<Auditory> observer)
        {

            // Subscribing the same observer twice stores it once, but each call returns a new
            // unsubscriber, and disposing any one of them removes it.
            if (!_observers.Contains(observer))
                _observers.Add(observer);

            return new Unsubscriber(_observers, observer);

        }

        public void Track(Auditory auditory)
        {
            foreach (var observer in _observers)
            {
                // A null auditory does not reach OnNext; each observer gets an
                // InvalidOperationException through OnError instead.
                if (auditory == null)
                {
                    observer.OnError(new InvalidOperationException());
                }
                else
                {
                    observer.OnNext(auditory);
                }
            }
        }

        public void EndTransmission()
        {
            // The loop runs over a copy, so an observer may unsubscribe inside OnCompleted. The
            // Contains check skips observers that an earlier callback already removed.
            foreach (var observer in _observers.ToArray())
                if (_observers.Contains(observer))
                    observer.OnCompleted();

            this._observers.Clear();
        }

        class Unsubscriber : IDisposable
        {
            private readonly List<IObserver<Auditory>> _observers;
            private readonly IObserver<Auditory> _observer;


            public Unsubscriber(List<IObserver<Auditory>> observers, IObserver<Auditory> observer)
            {
                _observers = observers;
                _observer = observer;
            }

            public void Dispose()
            {
                // After EndTransmission has cleared the list, or on a second Dispose, nothing is
                // found and nothing happens.
                if (_observer != null && _observers.Contains(_observer))
                    _observers.Remove(_observer);
            }
        }
    }
}
