using System.Collections.Concurrent;

namespace SecsGem.Core
{
    /// <summary>
    /// The primaries that the caller handles itself: SecsGemSerialEquipment raises
    /// OnMessageTriggerEvent for them, and the caller answers with SendSecsReplyMessage.
    /// </summary>
    public static class ExternalMessageUtil
    {
        private static readonly ConcurrentDictionary<int, bool> _registered = new ConcurrentDictionary<int, bool>();

        public static void RegisterTriggerEvent(int stream, int function)
        {
            _registered[stream << 8 | function] = true;
        }

        public static bool IsTriggerEventHandle(int stream, int function)
        {
            return _registered.ContainsKey(stream << 8 | function);
        }
    }
}
