using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Windows.Forms;
using Evvetia.Extension;
using System.Text;

namespace Evvetia.Common.ExamExport
{
    /// <summary>
    /// Класс ExamPackage - выгрузного пакета экзамена (работ)
    /// </summary>
    [Serializable]
    public class ExamPackage
    {
        [NonSerialized]
        private string _filename;

        public string RegionCode { get; set; }

        public DateTime ExamDate { get; set; }

        public string SubjectCode { get; set; }

        /// <summary>
        /// Gets and sets данные выгружаются для пункта проведения экзамена.
        /// </summary>
        public string StationCode { get; set; }

        /// <summary>
        /// Gets and sets номер аудитории.
        /// </summary>
        public string AuditoriumNumber { get; set; }

        /// <summary>
        /// название пункта проведения экзамена.
        /// </summary>
        public string Place { get; set; }

        public int AnswersCount { get; set; }


        public int QuestionsCount { get; set; }

        /// <summary>
        /// Gets and sets контрольная сумма
        /// </summary>
        public string CheckSum { get; set; }

        [NonSerialized]
        private static readonly byte[] _key = Encoding.ASCII.GetBytes("012345678901234567890123");
        [NonSerialized]
        private static readonly byte[] _IV = Encoding.ASCII.GetBytes("12345678");

        /// <summary>
        /// Gets and sets значение MD5-хеша данных.
        /// </summary>
        public byte[] MD5HashValue { get; set; }

        /// <summary>
        /// Gets and sets зашифрованный XML с данными работ (данные выгрузки).
        /// </summary>
        public byte[] EncryptedXml { get; set; }

        /// <summary>
        /// Gets and sets свойство хранит имя файла диска, в каталог которого будет сохранен файл выгрузки
        /// </summary>
        public string FileNameToSave { get; set; }

        /// <summary>
        /// хранит имя пакета
        /// </summary>
        public string PackageName { get; set; }
        /// <summary>
        /// Gets and sets Номер места
        /// </summary>
        public int? PlaceNumber { get; set; }
        /// <summary>
        /// Gets and sets Порядок
        /// </summary>
        public string PlaceRow { get; set; }

        public string StuffCode { get;  set; } 

        /// <summary>
        /// Конструктор класса ExamPackage
        /// </summary>
        /// <param name="xml">строка с данными выгрузки в формате XML</param>
        public ExamPackage(string xml)
        {
            CryptoSetting();
            EncryptTextToMemory(xml);
            MD5 md5 = MD5CryptoServiceProvider.Create();
            MD5HashValue = md5.ComputeHash(EncryptedXml);
        }

        private void CryptoSetting()
        {
            var tdes = new TripleDESCryptoServiceProvider(); //создаем объект
            tdes.Key = _key; //добавляем ключ
            tdes.IV = _IV; //добавляем вектор
        }

        public string GetFilePackName()
        {
            if (!string.IsNullOrEmpty(_packageName))
                return _packageName;
            return "";
        }

        public void SetFilePackName(string s)
        {
            _packageName = s;
        }

        [NonSerialized]
        private string _packageName;

        public bool IsBroken()
        {
            MD5 md5 = MD5CryptoServiceProvider.Create();
            var newHash = md5.ComputeHash(EncryptedXml);
            return !MD5HashValue.SequenceEqual(newHash);
        }

        public void SetFileName(string s)
        {
            _filename = s;
        }

       
        public string GetFileName()
        {
            if (!string.IsNullOrEmpty(_filename)) return Path.GetFileName(_filename);
            return "";
        }

        public string GetPackFileName()
        {
            if (!string.IsNullOrEmpty(PackageName)) return Path.GetFileName(PackageName);
            return "";
        }

        [NonSerialized]
        private string _fileSize;

        public void SetFileSize(int s)
        {
            _fileSize = s.ToString();
        }

        public string GetFileSize()
        {
            return _fileSize;
        }

        public void SerializedToFile(string fullpath)
        {
            var formatter = new BinaryFormatter();
            using (FileStream fs = new FileStream(fullpath, FileMode.OpenOrCreate, FileAccess.Write))
            {
                formatter.Serialize(fs, this);
            }
        }


        /// <summary>
        /// Метод EncryptTextToMemory шифрует строку xml в вид массива байтов. 
        /// </summary>
        /// <param name="xml">строка xml с результатами экзамена.</param>
        private void EncryptTextToMemory(string xml)
        {
            try
            {
                //Data - это байтовый массив, в который будут записаны зашифрованные данные

                //PS: Это не единственный способ зашифровать строку.
                //Можно заменить MemoryStream на FileStream, тогда зашифрованные
                //данные запишутся не в байтовый массив, а в файл.

                MemoryStream mStream = new MemoryStream();

                TripleDESCryptoServiceProvider tdes =
                    new TripleDESCryptoServiceProvider();

                //CryptoStream(поток в который будут запианы зашифрованные данные,
                //метод который произведет шифрование, задает режим - запись)
                CryptoStream cs = new CryptoStream(mStream,
                    tdes.CreateEncryptor(_key, _IV),
                    CryptoStreamMode.Write);

                //записываем строку в поток cs
                UTF8Encoding utf = new UTF8Encoding();
                byte[] toEncrypt = utf.GetBytes(xml);

                cs.Write(toEncrypt, 0, toEncrypt.Length);
                cs.FlushFinalBlock();

                EncryptedXml = mStream.ToArray(); //записываем из потока в массив байтов
                cs.Close();
                mStream.Close();
            }
            catch (CryptographicException)
            {
                MessageBox.Show("Ошибка шифрования");
            }
        }


        /// <summary>
        /// Метод DecryptTextFromMemory рaсшифровывает массив байтoв 
        /// в случае корректного расшифровывания возвращает строку с результатами xml.
        /// в случае ошибки - возвращает строку с сообщением об ошибке.
        /// </summary>
        /// <return>результаты xml</return>
        public string DecryptTextFromMemory()
        {
            try
            {
                CryptoSetting();

                var mStream =
                    new MemoryStream(EncryptedXml);

                var tdes =
                    new TripleDESCryptoServiceProvider();

                var cs = new CryptoStream(mStream,
                    tdes.CreateDecryptor(_key, _IV),
                    CryptoStreamMode.Read);

                //создаем новый массив байтов такого же размера как и у Даты
                byte[] fromEncrypt = new byte[EncryptedXml.Length];

                //читаем поток и записываем дешифрованные данные в массив байтов
                int total = 0, n;
                while ((n = cs.Read(fromEncrypt, total, fromEncrypt.Length - total)) > 0)
                    total += n;

                //получаем строку
                UTF8Encoding utf = new UTF8Encoding();
                return utf.GetString(fromEncrypt, 0, total);
            }
            catch (CryptographicException)
            {
               
                return "Decrypted error";
            }
        }
    }
}
