/*
 * Wraps another stream and XORs every byte passing through with a value derived from its position.
 * Since XOR undoes itself, Read and Write share one transform. Data decodes correctly only when
 * read at the same positions it was written.
 */
using System;
using System.IO;

namespace VoiceApi.Util
{
    /// <summary>
    /// The recordings' stream encoding: each byte is XORed with a key byte chosen by its position,
    /// so writing encodes and reading decodes. Seeking is passed to the inner stream.
    /// </summary>
    public class WeakCryptedStream : Stream
    {
        private static readonly byte[] Key = { 0x7F, 0xAB, 0x09, 0x9E, 0x50, 0x2B, 0xE2, 0x80, 0x05, 0x87, 0x18, 0xBE, 0x73, 0x2A, 0xF2, 0xA5 };
        private readonly Stream _inner;
        private long _read;
        private long _written;

        public WeakCryptedStream(Stream inner)
        {
            _inner = inner;
        }

        public override bool CanRead => _inner.CanRead;
        public override bool CanSeek => _inner.CanSeek;
        public override bool CanWrite => _inner.CanWrite;
        public override long Length => _inner.Length;

        public override long Position
        {
            get => _inner.Position;
            set => _inner.Position = value;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // A seekable inner stream supplies the true position, so reading after a seek still
            // decodes; otherwise the bytes read so far are counted.
            var position = _inner.CanSeek ? _inner.Position : _read;
            var read = _inner.Read(buffer, offset, count);
            Transform(buffer, offset, read, position);
            _read += read;
            return read;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // The copy leaves the caller's buffer unencoded.
            var copy = new byte[count];
            Array.Copy(buffer, offset, copy, 0, count);
            Transform(copy, 0, count, _inner.CanSeek ? _inner.Position : _written);
            _inner.Write(copy, 0, count);
            _written += count;
        }

        private static void Transform(byte[] buffer, int offset, int count, long position)
        {
            // The key byte at position mod 16 is increased by the number of whole key lengths
            // before it and cut to a byte, so position 17 uses Key[1] plus 1.
            for (var i = 0; i < count; i++)
                buffer[offset + i] ^= (byte)(Key[(position + i) % Key.Length] + (position + i) / Key.Length);
        }

        public override void Flush() => _inner.Flush();
        public override long Seek(long offset, SeekOrigin origin) => _inner.Seek(offset, origin);
        public override void SetLength(long value) => _inner.SetLength(value);

        protected override void Dispose(bool disposing)
        {
            // The inner stream is owned and closed with this one.
            if (disposing)
                _inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
