using SecsGem.Core.ItemModel;

namespace SecsGem.Core
{
    /// <summary>
    /// One SECS-II message: its header and its body item, which is null for a header-only message.
    /// </summary>
    public class SecsMessage
    {
        public SecsMessage(SecsMessageHeader header, Item data)
        {
            Header = header;
            Data = data;
        }

        public SecsMessageHeader Header { get; }

        public Item Data { get; }
    }
}
