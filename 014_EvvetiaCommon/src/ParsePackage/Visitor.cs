/*
 * Reads length-prefixed items in sequence from a byte buffer or stream. Each item is a 4-byte
 * length followed by that many bytes, and GetItem returns prefix and payload together. Position
 * counts the bytes consumed so far. Dispose also disposes the stream passed in.
 */
using System;
using System.IO;

namespace Evvetia.Common.ParsePackage
{
    public sealed class Visitor : IDisposable
    {
        public Visitor(byte[] buffer)
        {
            _stream=new MemoryStream(buffer);
        }

        public Visitor(Stream stream)
        {
            _stream = stream;
        }

        public byte[] GetItem()
        {
           // Once every byte has been consumed, an empty array marks the end of the items.
           if(_pointer >= _stream.Length)
               return new byte[0];
            var b = new Byte[4];
            _stream.Read(b,0,b.Length);
            // Example: prefix bytes 03 00 00 00 on a little-endian machine give length 3, and the
            // result is 7 bytes: the prefix, then the payload.
            var length = BitConverter.ToInt32(b, 0);
            _pointer += b.Length;
            // A negative length, or one larger than the bytes left, is rejected before the payload
            // buffer is allocated.
            if (length < 0 || length > _stream.Length - _stream.Position)
                throw new InvalidDataException("Invalid package item length: " + length);
            var value = new Byte[length];
            _stream.Read(value, 0, value.Length);
            var result = new Byte[b.Length + value.Length];
            Buffer.BlockCopy(b, 0, result, 0, b.Length);
            Buffer.BlockCopy(value, 0, result, b.Length, value.Length);
            _pointer += value.Length;
            return result;
        }

        public int Position
        {
            get
            {
                return _pointer;
            }
        }

        public long Length
        {
            get
            {
                return _stream.Length;
            }
        }

       

        public void Dispose()
        {
            if (_stream != null)
                _stream.Dispose();
        }


        private int _pointer;
        private readonly Stream _stream;
    }
}
