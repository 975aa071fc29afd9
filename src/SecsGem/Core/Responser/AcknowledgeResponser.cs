using Torrozo.Core.Util;
using SecsGem.Core.ItemModel;

namespace SecsGem.Core.Responser
{
    /// <summary>
    /// Answers an accepted primary with an Ok acknowledge code.
    /// </summary>
    public class AcknowledgeResponser
    {
        public SecsMessage Reply(string moduleName, SecsMessage message)
        {
            SecsMessageHeader header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(message.Header);
            return new SecsMessage(header, new ByteItem(0));
        }
    }
}
