/*
 * Reads the 10 header bytes back into a SecsSerialMessageHeader, splitting bit 7 off the 15-bit
 * device id and block number and off the 7-bit stream; bytes 2 and 3 of 0x81 0x06 give the W-bit,
 * stream 1 and function 6.
 */
namespace SecsGem.Core
{
    /// <summary>
    /// Decodes the 10-byte SECS-I header that SecsMessageHeader.EncodeTo writes.
    /// </summary>
    public class SecsMessageHeaderDecoder
    {
        public void DecodeSerialHeader(byte[] bytes, out SecsSerialMessageHeader header)
        {
            header = new SecsSerialMessageHeader
            {
                ReverseBit = (bytes[0] & 0x80) != 0,
                DeviceId = (ushort)((bytes[0] & 0x7F) << 8 | bytes[1]),
                ReplyFlag = (bytes[2] & 0x80) != 0,
                Stream = (byte)(bytes[2] & 0x7F),
                Function = bytes[3],
                EndBit = (bytes[4] & 0x80) != 0,
                BlockNumber = (bytes[4] & 0x7F) << 8 | bytes[5],
                TransactionId = bytes[6] << 24 | bytes[7] << 16 | bytes[8] << 8 | bytes[9]
            };
        }
    }
}
