using System;
using System.Threading;

namespace Evvetia.Common.Services
{
    /// <summary>
    /// Класс предназначен для запуска только одной копии приложения
    /// </summary>
    public static class SingleRun
    {
        private static Mutex _mutex;
        /// <summary>
        /// Проверка того запущен уже процесс или нет
        /// </summary>
        /// <param name="application"></param>
        /// <returns></returns>
        public static bool IsRun(string application)
        {
            try
            {
                bool createdNew;
                // The first argument requests initial ownership of the named mutex. createdNew is
                // false when another process already created a mutex with the same name.
                _mutex = new Mutex(true, application, out createdNew);
                return !createdNew;
            }
            catch (Exception)
            {
                // Any failure, for example a denied access to an existing mutex, is treated as
                // another copy already running.
                return true;
            }
        }
        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        public static void Dispose()
        {
            if (_mutex != null)
                _mutex.Dispose();
        }
    }
}
