/*
 * Runs an action on one pool thread for items that any thread adds. The constructor starts the
 * worker loop and hooks Close to application exit. AddTask appends an item. SetTask replaces the
 * pending items with a single one. The EventHandleLock lets the loop wait while the collection is
 * empty and wakes it when work or Close arrives.
 */
using System;
using System.Collections.Concurrent;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Entitis;
using Evvetia.Common.Helper;

namespace Evvetia.Common.Services
{
    public class SingelThread<T>
    {

        private bool _token;
        private readonly SingelThreadType _singelThreadType;
        private readonly Action<T> _action = a => { };
        private IProducerConsumerCollection<T> _collection=new ConcurrentStack<T>();

        private readonly EventHandleLock _handleLock = new EventHandleLock();


        public SingelThread(Action<T> action, SingelThreadType singelThreadType)
        {
            _action = action;
            _singelThreadType = singelThreadType;
            InitTaskCollection();
            TaskPool.WorkItem(ThreadReadFolder);
            AutofacBuilder.Get<IApp>().OnExit += Close;
        }

        private void InitTaskCollection()
        {
            // Queue gives first-in first-out order; any other type uses a stack, so the newest
            // item runs first.
            _collection = _singelThreadType==SingelThreadType.Queue?new ConcurrentQueue<T>():(IProducerConsumerCollection<T>) new ConcurrentStack<T>();
        }

        private void ThreadReadFolder()
        {
            while (true)
            {
                if (_token)break;
                T item;
                if (_collection.TryTake(out item))
                {
                    _action(item);
                }
                // The loop waits only when nothing is left. After waking, it checks _token again,
                // which is how Close ends it.
                if(_collection.Count==0)_handleLock.WaitEvent();
            }
        }

        public void SetTask(T data)
        {
         
            // A new empty collection replaces the old one, so items not yet taken are dropped and
            // this item is processed next.
            InitTaskCollection();
            _collection.TryAdd(data);
            if(_handleLock.IsLock)_handleLock.Set();
        }

        public void AddTask(T data)
        {
            _collection.TryAdd(data);
            if (_handleLock.IsLock) _handleLock.Set();
        }

        public void Close()
        {
            // The loop stops at its next check; an item already being processed runs to the end.
            _token = true;
            if (_handleLock.IsLock)
                _handleLock.Set();
        }
    }
}
