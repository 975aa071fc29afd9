/*
 * Builds outgoing SecsMessages for this serial link: one reply and three primaries.
 * CreateS1F6Message takes its header from the received primary through BuilderReplyHeader and
 * packs FormattedStatusData into a fixed nested list. The other three build a primary header for
 * the given deviceId, with the same fixed trailing arguments, plus a two-element list. The layout
 * is positional: reordering or retyping any AddItem changes the encoded message.
 */
using Torrozo.Core.Util;
using SecsGem.Core;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Variables;
using SecsGemSerial.Core.Model;

namespace SecsGemSerial.Core
{
    public class SecsSerialSendMessageFactory
    {
        public static SecsMessage CreateS1F6Message(FormattedStatusData data, SecsMessage secsMessage)
        {
            // The reply header is derived from the received header, so secsMessage must be the
            // primary being answered.
            SecsMessageHeader header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(secsMessage.Header);
            
            // The top-level list holds five elements: the 20-item status list, the 4-position
            // list, RDYST, ARM_SW and the 4-item PIO list.
            Item item = new ListItem();
            Item subItem = new ListItem();

            // Nineteen one-byte items in fixed order come first, then ALED as a short at the end
            // of the same list.
            subItem.AddItem(new ByteItem(data.MODE));
            subItem.AddItem(new ByteItem(data.PIP));
            subItem.AddItem(new ByteItem(data.HOMEST));
            // FUNC, PRTST and RDYST are cast to byte so they fit one-byte items.
            subItem.AddItem(new ByteItem((byte)data.FUNC));
            subItem.AddItem(new ByteItem(data.ACSMODE));
            subItem.AddItem(new ByteItem(data.LFUNC));
            subItem.AddItem(new ByteItem(data.GPST));
            subItem.AddItem(new ByteItem((byte)data.PRTST));
            subItem.AddItem(new ByteItem(data.ELUP));
            subItem.AddItem(new ByteItem(data.PLDN));
            subItem.AddItem(new ByteItem(data.MARMUP));
            subItem.AddItem(new ByteItem(data.MARMDN));
            subItem.AddItem(new ByteItem(data.TILUP));
            subItem.AddItem(new ByteItem(data.ELDN));
            subItem.AddItem(new ByteItem(data.PLUP));
            subItem.AddItem(new ByteItem(data.SWPOS));
            subItem.AddItem(new ByteItem(data.DIPSW));
            subItem.AddItem(new ByteItem(data.ARMTYP));
            subItem.AddItem(new ByteItem(data.ECV));
            subItem.AddItem(new ShortItem(data.ALED));
            item.AddItem(subItem);

            // subItem is reused as the variable for each following inner list.
            subItem = new ListItem();
            // The four positions are sent as short items.
            subItem.AddItem(new ShortItem(data.XPOS));
            subItem.AddItem(new ShortItem(data.YPOS));
            subItem.AddItem(new ShortItem(data.ELPOS));
            subItem.AddItem(new ShortItem(data.TLRPOS));
            item.AddItem(subItem);

            item.AddItem(new ByteItem((byte)data.RDYST));

            // ARM_SW is carried as ASCII text.
            item.AddItem(new StringItem(DataFormat.ASCII, data.ARM_SW));

            subItem = new ListItem();
            subItem.AddItem(new ByteItem(data.PIO_LU));
            subItem.AddItem(new ByteItem(data.PIO_LRDY));
            subItem.AddItem(new ByteItem(data.PIO_URDY));
            subItem.AddItem(new ByteItem(data.PIO_LOCK));
            item.AddItem(subItem);

            return new SecsMessage(header, item);
        }

        public static SecsMessage CreateS2F15Message(ushort deviceId, EquipmentConstant equipmentConstant)
        {
            // The last three arguments are identical in S5F3 and S6F3.
            SecsMessageHeader header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, (byte)S2F15.S2, (byte)S2F15.F15, HeaderType.DataMessage, 0, 1, 0);
            Item item = new ListItem();
            item.AddItem(new ByteItem((byte)equipmentConstant.Id));
            // The constant's value goes in as its own item, so its format is whatever ItemValue
            // holds; the Id is cast to one byte.
            item.AddItem(equipmentConstant.ItemValue);

            return new SecsMessage(header, item);
        }

        public static SecsMessage CreateS5F3Message(ushort deviceId, bool enabled, AlarmVariable alarmVariable)
        {
            SecsMessageHeader header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, (byte)S5F3.S5, (byte)S5F3.F3, HeaderType.DataMessage, 0, 1, 0);

            Item item = new ListItem();

            // enabled maps to 0x80 and disabled to 0x00; the alarm Id is sent as an unsigned short
            // rather than narrowed to one byte.
            item.AddItem(new ByteItem(enabled ? (byte)0x80 : (byte)0x00));
            item.AddItem(new UShortItem((ushort)alarmVariable.Id));

            return new SecsMessage(header, item);
        }

        public static SecsMessage CreateS6F3Message(ushort deviceId, CollectionEvent collectionEvent)
        {
            SecsMessageHeader header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, (byte)S6F3.S6, (byte)S6F3.F3, HeaderType.DataMessage, 0, 1, 0);
            Item item = new ListItem();
            // A one-byte item holding 0, followed by the event Id cast to one byte.
            item.AddItem(new ByteItem(new byte[]{0}));
            item.AddItem(new ByteItem((byte)collectionEvent.Id));

            return new SecsMessage(header, item);
        }
    }
}
