/*
 * Produces and verifies a two-byte check value for data of at most 254 bytes; the value is the
 * plain sum of all data bytes held in a UInt16. GetCheckSumByte emits it high byte first on a
 * little-endian machine, and CheckCRC16 reverses the received pair before reading it, so the two
 * agree with each other.
 */
using System;

namespace SecsGemSerial.Core
{
    /// <summary>
    /// CRC16校验生成类
    /// </summary>
    public class CRC16
    {
        /// <summary>
        /// 数据最大长度
        /// </summary>
        private const int MAX_DATA_LENGTH = 254;

        /// <summary>
        /// 获取字节数据的校验值
        /// </summary>
        /// <param name="bytes">字节数据</param>
        /// <returns>校验值</returns>
        public static byte[] GetCheckSumByte(byte[] bytes)
        {
            if (bytes.Length > MAX_DATA_LENGTH)
            {
                throw new OverflowException("Data is too long for CRC16!");
            }

            // Example: data {0x01, 0x02} sums to 3; GetBytes gives {0x03, 0x00}, and the reverse
            // yields {0x00, 0x03}.
            byte[] checkSum = BitConverter.GetBytes(GetCheckSumUShort(bytes));
            Array.Reverse(checkSum);
            return checkSum;
        }

        /// <summary>
        ///  校验CRC码
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="crc">校验码数组</param>
        /// <returns>是否正确</returns>
        public static bool CheckCRC16(byte[] data, byte[] crc)
        {
            if (data.Length > MAX_DATA_LENGTH)
            {
                throw new OverflowException("Data is too long for CRC16!");
            }

            // Reverses the caller's crc array in place; the first two bytes of the result are then
            // read as the value.
            Array.Reverse(crc);
            UInt16 dataCrc = BitConverter.ToUInt16(crc, 0);

            return GetCheckSumUShort(data) == dataCrc;
        }

        /// <summary>
        /// 获取字节数据的校验值
        /// </summary>
        /// <param name="bytes">字节数据</param>
        /// <returns>校验值</returns>
        private static UInt16 GetCheckSumUShort(byte[] bytes)
        {
            UInt16 sum = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                // With at most 254 bytes of value 255, the total is at most 64770, so within the
                // length cap the sum stays below 65536.
                sum += bytes[i];
            }

            return sum;
        }
    }
}
