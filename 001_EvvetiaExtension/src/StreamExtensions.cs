using System.IO;

namespace Files.Core
{
    public static class StreamExtensions
    {
        /// <summary>
        /// Читает поток до конца; fromBegin - с начала потока, иначе с текущей позиции
        /// </summary>
        public static byte[] ReadFully(this Stream stream, bool fromBegin)
        {
            if (fromBegin && stream.CanSeek)
                stream.Position = 0;

            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
