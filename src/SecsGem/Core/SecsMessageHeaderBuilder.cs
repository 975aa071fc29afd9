using System.Threading;
using SecsGem.Core.EnumData;

namespace SecsGem.Core
{
    /// <summary>
    /// Builds the headers of the messages this side sends.
    /// </summary>
    public class SecsMessageHeaderBuilder
    {
        private int _lastSystemBytes;

        /// <summary>
        /// A primary carries the W-bit. SECS-I has one header form, so the header type changes
        /// nothing here. A systemBytes of 0 takes the next number of this builder.
        /// </summary>
        public SecsMessageHeader BuilderPrimaryHeader(ushort deviceId, byte stream, byte function, HeaderType headerType, byte reverseBit, int blockNumber, int systemBytes)
        {
            return new SecsMessageHeader
            {
                ReverseBit = reverseBit != 0,
                DeviceId = deviceId,
                ReplyFlag = true,
                Stream = stream,
                Function = function,
                BlockNumber = blockNumber,
                TransactionId = systemBytes != 0 ? systemBytes : Interlocked.Increment(ref _lastSystemBytes)
            };
        }

        /// <summary>
        /// A reply goes the other way: it keeps the device id, stream and system bytes of its
        /// primary, takes function + 1 and no W-bit.
        /// </summary>
        public SecsMessageHeader BuilderReplyHeader(SecsMessageHeader header)
        {
            return new SecsMessageHeader
            {
                ReverseBit = !header.ReverseBit,
                DeviceId = header.DeviceId,
                Stream = header.Stream,
                Function = (byte)(header.Function + 1),
                TransactionId = header.TransactionId
            };
        }
    }
}
