/*
 * Broadcasts the current Exam to its subscribers through the standard IObservable pattern.
 * Subscribe adds an observer once and returns an Unsubscriber bound to the shared observer list.
 * TrackExam hands the exam to each observer, or an error if it is null. EndTransmission sends
 * OnCompleted and then drops every subscription.
 */
using System;
using System.Collections.Generic;

namespace Evvetia.Common.Observer
{
    /// <summary>
    /// Отдает текущий экзамен
    /// </summary>
    public class ExamTracker : IObservable<Exam>
    {
        private readonly List<IObserver<Exam>> _observers;

        public ExamTracker()
        {
            _observers = new List<IObserver<Exam>>();
        }

        public IDisposable Subscribe(IObserver<Exam> observer)
        {

            // A repeated Subscribe with the same observer does not add a duplicate, yet it still
            // returns a fresh unsubscriber for it.
            if (!_observers.Contains(observer))
                _observers.Add(observer);

            return new Unsubscriber(_observers, observer);

        }

        public void TrackExam(Exam exam)
        {
            foreach (var observer in _observers)
            {
                // A null exam is reported to each observer as an InvalidOperationException through
                // OnError, and OnNext is not called.
                if (exam == null)
                {
                    observer.OnError(new InvalidOperationException());
                }
                else
                {
                    observer.OnNext(exam);
                }
            }
        }

        public void EndTransmission()
        {
            // The copy lets observers remove themselves during OnCompleted. The Contains check
            // keeps an observer from being completed after an earlier callback removed it.
            foreach (var observer in _observers.ToArray())
                if (_observers.Contains(observer))
                    observer.OnCompleted();

            this._observers.Clear();
        }

        class Unsubscriber : IDisposable
        {
            private readonly List<IObserver<Exam>> _observers;
            private readonly IObserver<Exam> _observer;


            public Unsubscriber(List<IObserver<Exam>> observers, IObserver<Exam> observer)
            {
                _observers = observers;
                _observer = observer;
            }

            public void Dispose()
            {
                // Disposing twice, or after the list was cleared, is a no-op.
                if (_observer != null && _observers.Contains(_observer))
                    _observers.Remove(_observer);
            }
        }
    }
}
