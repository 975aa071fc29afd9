using SecsGem.Core.ItemModel;
using SecsGem.Core.Validator;

namespace SecsGem.Core
{
    public static class SecsReplyMessageFactory
    {
        /// <summary>
        /// S9F3 for an unknown stream, S9F5 for an unknown function, S9F7 for illegal data, each
        /// carrying the rejected message's 10-byte header, with no W-bit.
        /// </summary>
        public static SecsMessage CreateErrorMessageReply(ValidateType validateType, SecsMessageHeader rejected)
        {
            byte function = validateType == ValidateType.UnrecognizedStream ? (byte)3
                : validateType == ValidateType.UnrecognizedFunction ? (byte)5 : (byte)7;
            byte[] rejectedHeader = null;
            rejected.EncodeTo(ref rejectedHeader);
            SecsMessageHeader header = new SecsMessageHeader
            {
                ReverseBit = !rejected.ReverseBit,
                DeviceId = rejected.DeviceId,
                Stream = 9,
                Function = function,
                TransactionId = rejected.TransactionId
            };
            return new SecsMessage(header, new ByteItem(rejectedHeader));
        }
    }
}
