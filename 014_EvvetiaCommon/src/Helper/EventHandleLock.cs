using System;
using System.Threading;

namespace Evvetia.Common.Helper
{
	/// <summary>
	/// Блокирующий элемент для потока.
	/// Основан на AutoResetEvent.
	/// Разблокирует только один поток
	/// </summary>
	public sealed class EventHandleLock : IDisposable
	{
		#region Поля
		/// <summary>
		/// Starts unsignalled, so the first wait blocks until Set or the timeout.
		/// </summary>
		private readonly AutoResetEvent _lockEvent = new AutoResetEvent(false);

		/// <summary>
		/// Указывает, что поток заблокирован
		/// и ждет вызова метода Set
		/// </summary>
		private bool isLock = false;

		/// <summary>
		/// Эмулирование блокировки для 
		/// разных функций
		/// </summary>
		private bool isOpenFlag = false;

		private readonly object _object = new object();
		#endregion

		#region Открытые методы

		/// <summary>
		/// Signals only while a waiter has marked itself locked. A Set with no pending wait is
		/// dropped, not remembered.
		/// </summary>
		public void Set()
		{
			lock (_object)
			{
				if (!IsLock)
				{
					return;
				}

				isLock = false;
				isOpenFlag = _lockEvent.Set();
			}
		}

		/// <summary>
		/// Указывает, что поток заблокирован
		/// </summary>
		public void WaitEvent()
		{
			lock (_object)
			{
				// A second wait while one is pending returns at once instead of blocking.
				if (IsLock)
				{
					return;
				}

				isOpenFlag = false;
				isLock = true;
			}

			_lockEvent.WaitOne();
		}

		public void WaitEvent(int timeSpan)
		{
			lock (_object)
			{
				if (IsLock)
				{
					return;
				}

				isOpenFlag = false;
				isLock = true;
			}

			_lockEvent.WaitOne(timeSpan);

			// Cleared after either the timeout or a Set, so IsOpenFlag reads true in both cases.
			lock (_object)
			{
				isOpenFlag = true;
				isLock = false;
			}
		}

		public void WaitEvent(TimeSpan timeSpan)
		{
			lock (_object)
			{
				if (IsLock)
				{
					return;
				}

				isOpenFlag = false;
				isLock = true;
			}

			_lockEvent.WaitOne(timeSpan);

			lock (_object)
			{
				isOpenFlag = true;
				isLock = false;
			}
		}

		/// <summary>
		/// Устанавливает блокировку без
		/// заблокирования потока
		/// </summary>
		public void WaitUntilSet()
		{
			// Marks the lock without blocking, so the next Set signals the event and any WaitEvent
			// call returns at once.
			isLock = true;
		}
		#endregion

		#region Свойства
		/// <summary>
		/// Указывает, что событие заблокировано
		/// </summary>
		public bool IsLock => isLock;

		/// <summary>
		/// Используется для возврата обработанных значений
		/// </summary>
		public bool IsOpenFlag => isOpenFlag;
		#endregion

		#region Реализации IDispose

		public void Dispose()
		{
			if (_lockEvent.SafeWaitHandle.IsClosed)
			{
				return;
			}

			// Set before Close releases a thread still blocked in WaitOne.
			_lockEvent.Set();
			_lockEvent.Close();
		}
		#endregion

		public void Reset()
		{
			_lockEvent.Reset();
		}
	}
}
