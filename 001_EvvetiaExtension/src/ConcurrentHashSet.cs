/*
 * Wraps a HashSet<T> in one ReaderWriterLockSlim so threads can share it. Each member except
 * Dispose enters the lock inside try and exits in finally only when the lock is held, so a failed
 * Enter does not also fail on Exit. Mutators, ToArray and Any take the write lock; Contains, Count
 * and the other delegate queries take the read lock and may run together. After Dispose, entering
 * the lock throws ObjectDisposedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Evvetia.Extension
{
    public class ConcurrentHashSet<T> : IDisposable
    {
        /// <summary>
        /// Recursion lets a thread holding the write lock, for example inside a predicate given to
        /// Any, call other members again; a delegate running under a read lock still cannot take
        /// the write lock, since the lock rejects read-to-write upgrades with
        /// LockRecursionException.
        /// </summary>
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        private readonly HashSet<T> _hashSet = new HashSet<T>();

        public bool Add(T item)
        {
            try
            {
                _lock.EnterWriteLock();
                return _hashSet.Add(item);
            }
            finally
            {
                if (_lock.IsWriteLockHeld) _lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Adds the whole batch under one write lock. Any exception, such as a null sequence,
        /// becomes false, and items added before it stay in the set; duplicates are skipped without
        /// affecting the result.
        /// </summary>
        public bool AddRange(IEnumerable<T> items)
        {
            try
            {
                _lock.EnterWriteLock();
                foreach (var item in items)
                {
                    _hashSet.Add(item);
                }

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (_lock.IsWriteLockHeld) _lock.ExitWriteLock();
            }
        }

        public T[] ToArray()
        {
            try
            {
                _lock.EnterWriteLock();
                return _hashSet.ToArray();
            }
            finally
            {
                if (_lock.IsWriteLockHeld) _lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Copies and clears in one write-locked step, so an item added by another thread ends up
        /// either in the returned array or in the set afterwards, never lost between the two.
        /// </summary>
        public T[] GetAllAndRemove()
        {
            try
            {
                _lock.EnterWriteLock();
                var allValues = _hashSet.ToArray();
                _hashSet.Clear();
                return allValues;
            }
            finally
            {
                if (_lock.IsWriteLockHeld) _lock.ExitWriteLock();
            }
        }

        public bool Any(Func<T, bool> func = null)
        {
            try
            {
                _lock.EnterWriteLock();
                return func == null ? _hashSet.Any() : _hashSet.Any(func);
            }
            finally
            {
                if (_lock.IsWriteLockHeld) _lock.ExitWriteLock();
            }
        }

        public void Clear()
        {
            try
            {
                _lock.EnterWriteLock();
                _hashSet.Clear();
            }
            finally
            {
                if (_lock.IsWriteLockHeld) _lock.ExitWriteLock();
            }
        }

        public bool Contains(T item)
        {
            try
            {
                _lock.EnterReadLock();
                return _hashSet.Contains(item);
            }
            finally
            {
                if (_lock.IsReadLockHeld) _lock.ExitReadLock();
            }
        }

        public bool Remove(T item)
        {
            try
            {
                _lock.EnterWriteLock();
                return _hashSet.Remove(item);
            }
            finally
            {
                if (_lock.IsWriteLockHeld) _lock.ExitWriteLock();
            }
        }

        public bool RemoveAll()
        {
            try
            {
                _lock.EnterWriteLock();
                _hashSet.Clear();
                return true;
            }
            finally
            {
                if (_lock.IsWriteLockHeld) _lock.ExitWriteLock();
            }
        }

        public int Count
        {
            get
            {
                try
                {
                    _lock.EnterReadLock();
                    return _hashSet.Count;
                }
                finally
                {
                    if (_lock.IsReadLockHeld) _lock.ExitReadLock();
                }
            }
        }

        public int CountWhere(Func<T, bool> func)
        {
            try
            {
                _lock.EnterReadLock();
                var count = _hashSet.Count(func);
                return count;
            }
            finally
            {
                if (_lock.IsReadLockHeld) _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Returns the matching item with the smallest orderby key, or default(T) when nothing
        /// matches; the filtered items are sorted while the read lock is held.
        /// </summary>
        public T FirstOrDefault<Field>(Func<T, bool> func, Func<T, Field> orderby)
        {
            try
            {
                _lock.EnterReadLock();
                return _hashSet.Where(func).OrderBy(orderby).FirstOrDefault();
            }
            finally
            {
                if (_lock.IsReadLockHeld) _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// HashSet enumeration order is not defined, so this returns whichever match the set yields
        /// last; with no match Last throws InvalidOperationException, which propagates after the
        /// read lock is released.
        /// </summary>
        public T GetLast(Func<T, bool> func)
        {
            try
            {
                _lock.EnterReadLock();
                return _hashSet.Where(func).Last();
            }
            finally
            {
                if (_lock.IsReadLockHeld) _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Enumerable.Sum over int checks for overflow, so a total beyond int range throws
        /// OverflowException.
        /// </summary>
        public int Sum(Func<T, int> func)
        {
            try
            {
                _lock.EnterReadLock();
                return _hashSet.Sum(func);
            }
            finally
            {
                if (_lock.IsReadLockHeld) _lock.ExitReadLock();
            }
        }


        #region IDisposable Support
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_lock != null) _lock.Dispose();
            }
        }

        ~ConcurrentHashSet()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

    }
}
