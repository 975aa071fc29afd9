/*
 * Base for notifiers that turn a received message into a call on SerialEquipment.
 */
using SecsGem.Core;

namespace SecsGemSerial.Core.Notifier
{
    public abstract class ItemDataNotifier
    {
        public ISerialEquipment SerialEquipment;
        public abstract void Notify(SecsMessage message);
    }
}
