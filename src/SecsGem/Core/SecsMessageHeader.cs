namespace SecsGem.Core
{
    /// <summary>
    /// The 10-byte SECS-I block header: R-bit and device id, W-bit and stream, function, E-bit and
    /// block number, then the 4 system bytes, each multi-byte field high byte first.
    /// </summary>
    public class SecsMessageHeader
    {
        public bool ReverseBit { get; set; }
        public ushort DeviceId { get; set; }
        /// <summary>
        /// The W-bit: the sender waits for a reply.
        /// </summary>
        public bool ReplyFlag { get; set; }
        public byte Stream { get; set; }
        public byte Function { get; set; }
        public bool EndBit { get; set; } = true;
        public int BlockNumber { get; set; } = 1;
        /// <summary>
        /// The system bytes, which a reply copies from its primary.
        /// </summary>
        public int TransactionId { get; set; }

        public void EncodeTo(ref byte[] buffer)
        {
            buffer = new byte[]
            {
                (byte)((ReverseBit ? 0x80 : 0) | (DeviceId >> 8 & 0x7F)),
                (byte)DeviceId,
                (byte)((ReplyFlag ? 0x80 : 0) | (Stream & 0x7F)),
                Function,
                (byte)((EndBit ? 0x80 : 0) | (BlockNumber >> 8 & 0x7F)),
                (byte)BlockNumber,
                (byte)(TransactionId >> 24),
                (byte)(TransactionId >> 16),
                (byte)(TransactionId >> 8),
                (byte)TransactionId
            };
        }
    }

    /// <summary>
    /// A header decoded from a received SECS-I block.
    /// </summary>
    public class SecsSerialMessageHeader : SecsMessageHeader
    {
    }
}
