using System.Collections.Generic;
using System.Linq;
using SecsGemSerial.Core.Exceptions;

namespace SecsGem.Core.Validator
{
    /// <summary>
    /// Accepts the primaries that this side answers, with the items their notifiers read, and
    /// those that a caller registered with ExternalMessageUtil.
    /// </summary>
    public class SecsMessageValidator
    {
        /// <summary>
        /// The count of data items that each answered primary's notifier reads.
        /// </summary>
        private static readonly Dictionary<string, int> _itemCounts = new Dictionary<string, int>
        {
            { Constants.S2F41_STREAM_FUNCTION, 0 },
            { Constants.S2F49_STREAM_FUNCTION, 3 },
            { Constants.S2F37_STREAM_FUNCTION, 2 }
        };

        public ValidateType Validate(SecsMessage message)
        {
            SecsMessageHeader header = message.Header;
            if (ExternalMessageUtil.IsTriggerEventHandle(header.Stream, header.Function))
            {
                return ValidateType.Successful;
            }
            string stream = "S" + header.Stream + "F";
            if (!_itemCounts.TryGetValue(stream + header.Function, out int itemCount))
            {
                return _itemCounts.Keys.Any(key => key.StartsWith(stream)) ? ValidateType.UnrecognizedFunction : ValidateType.UnrecognizedStream;
            }
            int received = message.Data == null ? 0 : message.Data.DataItems.Count;
            return received < itemCount ? ValidateType.IllegalData : ValidateType.Successful;
        }
    }
}
