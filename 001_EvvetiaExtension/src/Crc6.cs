/*
 * Computes a 6-bit CRC over a byte array, giving a value from 0 to 63; an empty array returns init
 * unchanged.
 */
namespace Evvetia.Extension
{
    /// <summary>
    /// Вычисляет CRC6
    /// </summary>
    internal static class Crc6
    {
        public static byte Compute(byte[] data, byte polynomial = 0x03, byte init = 0x00)
        {
            byte crc = init;
            foreach (byte block in data)
            {
                crc = (byte)(crc ^ (block << 2));

                for (int i = 0; i < 8; i++)
                {
                    // Bit 5 is the top bit of the 6-bit register; when it is set, the shifted
                    // value is XORed with the polynomial.
                    crc = (byte)(((crc & 0x20) != 0) ? ((crc << 1) ^ polynomial) : (crc << 1));
                }
                crc = (byte)(crc & 0x3f);
            }
            return crc;
        }
    }
}
