using System;

namespace Evvetia.Common.Messages
{
    /// <summary>
    /// Объект шлющий глобальные сообщиния о процедуре шифрования
    /// </summary>
    public class GlobalMessages
    {
        /// <summary>
        /// The constructor is public, so separate instances can be created. Their events are not
        /// connected to Instance().
        /// </summary>
        public GlobalMessages() { }
        /// <summary>
        /// The instance is created eagerly, so the null check in Instance never fires unless a null
        /// instance is assigned.
        /// </summary>
        private static GlobalMessages instance=new GlobalMessages();
        static readonly object locker = new object();
        public static GlobalMessages Instance()
        {
            if (instance == null)

            {
                lock (locker)
                {
                    if (instance == null)
                        instance = new GlobalMessages();
                }
            }
            return instance;
        }
      
        /// <summary>
        /// Событие получения сообщения о новом зашифрованном файле
        /// </summary>
        public event Action OnEvvetiaPrepared;

        /// <summary>
        /// Each raiser runs its handlers synchronously on the caller's thread. UI subscribers
        /// therefore need to marshal to the UI thread themselves.
        /// </summary>
        public void EvvetiaPrepared()
        {
            // Events are checked for null before they are raised, so raising an event with no
            // subscribers does nothing.
            if (OnEvvetiaPrepared != null) 
                OnEvvetiaPrepared();
        }

        /// <summary>
        /// Событие получения сообщения о обновлении базы данных
        /// </summary>
        public event Action OnDataBaseLoaded;

        public void DataBaseLoaded()
        {
            if (OnDataBaseLoaded != null) OnDataBaseLoaded();
        }

        /// <summary>
        /// Событие получения сообщения о том что каталог не существует
        /// </summary>
        public event Action OnDataFolderNotExist;

        public void DataFolderNotExist()
        {
            if (OnDataFolderNotExist != null) OnDataFolderNotExist();
        }


        /// <summary>
        /// Событие получения сообщения о сбросе индикатора проигресса 
        /// </summary>
        public event Action OnProgressBarClear;

        public void ProgressBarClear()
        {
            if (OnProgressBarClear != null)
                OnProgressBarClear();
        }

        /// <summary>
        /// Событие получения сообщения об увеличении индикатора проигресса
        /// </summary>
        public event Action OnProgressBarIncrement;

        public void ProgressBarIncrement()
        {
            if (OnProgressBarIncrement != null)
                OnProgressBarIncrement();
        }

        /// <summary>
        /// Событие получения сообщения  с текущим значением индикатора проигресса
        /// </summary>
        public event Action<int> OnSetProgres;

        /// <summary>
        /// The value is passed through unchanged, with no clamping against the initial value set by
        /// ProgressInitialization.
        /// </summary>
        public void SetProgres(int currentValue)
        {
            if (OnSetProgres != null)
                OnSetProgres(currentValue);
        }


        /// <summary>
        /// Событие получения сообщения  с начальным значением индикатора проигресса
        /// </summary>
        public event Action<int> OnProgressInitialization;

        public void ProgressInitialization(int currentValue)
        {
            if (OnProgressInitialization != null)
                OnProgressInitialization(currentValue);
        }

        /// <summary>
        /// Событие оповещает о зашифрованном файле
        /// </summary>
        public event Action<string> OnFileEncrypted;

        /// <summary>
        /// Событие оповещает о том что файл был зашифрован
        /// </summary>
        /// <param name="sourceFileName"></param>
        public void FileEncrypted(string sourceFileName)
        {
            if (OnFileEncrypted != null) OnFileEncrypted(sourceFileName);
        }
    }
}
