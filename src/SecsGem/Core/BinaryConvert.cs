using System;

namespace SecsGem.Core
{
    public static class BinaryConvert
    {
        /// <summary>
        /// The 4 bytes of the value, low byte first on any host.
        /// </summary>
        public static byte[] GetBytesLittleEndian(int value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            if (!BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }
    }
}
