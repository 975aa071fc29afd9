using Torrozo.Core.Util;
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
            // Addressed as a reply to the rejected message, but as stream 9 and the error's function.
            SecsMessageHeader header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(rejected);
            header.Stream = 9;
            header.Function = function;
            return new SecsMessage(header, new ByteItem(rejectedHeader));
        }
    }
}
