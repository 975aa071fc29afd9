/*
 * Every message gets the same shared AcknowledgeResponser, whatever its stream or function.
 */
using Torrozo.Core.Util;

namespace SecsGem.Core.Responser
{
    public static class ResponserFactory
    {
        public static AcknowledgeResponser CreateResponser(SecsMessage message)
        {
            return Singleton<AcknowledgeResponser>.Instance;
        }
    }
}
