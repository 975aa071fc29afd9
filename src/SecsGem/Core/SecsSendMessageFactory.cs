/*
 * Each public method shapes the body item of one host primary and passes it to Create, which takes
 * the header from the builder that Singleton supplies, so every message has the W-bit and, when
 * systemBytes is 0, the builder's next system number. S1F1 has no body, S1F5, S2F19 and S2F21
 * carry one Binary byte, S2F25 carries one ASCII string, and the others carry lists.
 */
using System.Collections.Generic;
using Torrozo.Core.Util;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Variables;

namespace SecsGem.Core
{
    /// <summary>
    /// Builds the primaries that the host sends. The last four arguments of each go to
    /// SecsMessageHeaderBuilder.BuilderPrimaryHeader.
    /// </summary>
    public class SecsSendMessageFactory
    {
        /// <summary>
        /// The body is null, so S1F1 is a header-only message.
        /// </summary>
        public static SecsMessage CreateS1F1Message(ushort deviceId, HeaderType headerType, byte reverseBit, int blockNumber, int systemBytes)
        {
            return Create(deviceId, 1, 1, null, headerType, reverseBit, blockNumber, systemBytes);
        }

        /// <summary>
        /// A list of the status variable ids, each U2.
        /// </summary>
        public static SecsMessage CreateS1F3Message(ushort deviceId, List<int> svIds, HeaderType headerType, byte reverseBit, int blockNumber, int systemBytes)
        {
            Item item = new ListItem();
            foreach (int id in svIds)
            {
                // Each id becomes a two-byte U2 item: ids 1 and 2 encode as 01 02 A9 02 00 01 A9
                // 02 00 02.
                item.AddItem(new UShortItem((ushort)id));
            }
            return Create(deviceId, 1, 3, item, headerType, reverseBit, blockNumber, systemBytes);
        }

        public static SecsMessage CreateS1F5Message(ushort deviceId, byte sfcd, HeaderType headerType, byte reverseBit, int blockNumber, int systemBytes)
        {
            // The function code is one Binary byte: sfcd 3 encodes as 21 01 03.
            return Create(deviceId, 1, 5, new ByteItem(sfcd), headerType, reverseBit, blockNumber, systemBytes);
        }

        public static SecsMessage CreateS2F19Message(ushort deviceId, byte ric, HeaderType headerType, byte reverseBit, int blockNumber, int systemBytes)
        {
            // The reset or initialize code goes as a single Binary byte.
            return Create(deviceId, 2, 19, new ByteItem(ric), headerType, reverseBit, blockNumber, systemBytes);
        }

        public static SecsMessage CreateS2F21Message(ushort deviceId, byte rcmd, HeaderType headerType, byte reverseBit, int blockNumber, int systemBytes)
        {
            // The remote command code goes as a single Binary byte.
            return Create(deviceId, 2, 21, new ByteItem(rcmd), headerType, reverseBit, blockNumber, systemBytes);
        }

        public static SecsMessage CreateS2F25Message(ushort deviceId, string abs, HeaderType headerType, byte reverseBit, int blockNumber, int systemBytes)
        {
            // The text goes as one ASCII item; an empty string encodes as 41 00.
            return Create(deviceId, 2, 25, new StringItem(DataFormat.ASCII, abs), headerType, reverseBit, blockNumber, systemBytes);
        }

        /// <summary>
        /// The access mode, then the list of load ports it is for.
        /// </summary>
        public static SecsMessage CreateS3F27Message(ushort deviceId, byte lpId, byte accessMode, HeaderType headerType, byte reverseBit, int blockNumber, int systemBytes)
        {
            // Access mode 0 for port 1 encodes as 01 02 21 01 00 01 01 21 01 01: the outer list,
            // the mode byte, then a one-item port list.
            Item item = new ListItem();
            item.AddItem(new ByteItem(accessMode));
            Item ports = new ListItem();
            ports.AddItem(new ByteItem(lpId));
            item.AddItem(ports);
            return Create(deviceId, 3, 27, item, headerType, reverseBit, blockNumber, systemBytes);
        }

        public static SecsMessage CreateS4F101Message(ushort deviceId, byte mode, byte formCode, HeaderType headerType, byte reverseBit, int blockNumber, int systemBytes)
        {
            Item item = new ListItem();
            // The mode, then the form code, each as one Binary byte in a two-item list.
            item.AddItem(new ByteItem(mode));
            item.AddItem(new ByteItem(formCode));
            return Create(deviceId, 4, 101, item, headerType, reverseBit, blockNumber, systemBytes);
        }

        /// <summary>
        /// The mode, the form code, then the list of tags, each ASCII.
        /// </summary>
        public static SecsMessage CreateS4F103Message(ushort deviceId, byte mode, byte formCode, List<string> tags, HeaderType headerType, byte reverseBit, int blockNumber, int systemBytes)
        {
            Item item = new ListItem();
            item.AddItem(new ByteItem(mode));
            item.AddItem(new ByteItem(formCode));
            Item tagList = new ListItem();
            // Tags keep their order; an empty tag list still encodes as the empty list 01 00.
            foreach (string tag in tags)
            {
                tagList.AddItem(new StringItem(DataFormat.ASCII, tag));
            }
            item.AddItem(tagList);
            return Create(deviceId, 4, 103, item, headerType, reverseBit, blockNumber, systemBytes);
        }

        /// <summary>
        /// Alarm code 0x80 (set), the alarm id as U2, then the alarm text.
        /// </summary>
        public static SecsMessage CreateS5F1AlarmSetMessage(ushort deviceId, AlarmVariable alarmVariable, HeaderType headerType, byte reverseBit, int blockNumber, int systemBytes)
        {
            Item item = new ListItem();
            // Code 0x80 marks the alarm as set; the id is cast to ushort for its U2 item and the
            // Description becomes the text.
            item.AddItem(new ByteItem(0x80));
            item.AddItem(new UShortItem((ushort)alarmVariable.Id));
            item.AddItem(new StringItem(DataFormat.ASCII, alarmVariable.Description));
            return Create(deviceId, 5, 1, item, headerType, reverseBit, blockNumber, systemBytes);
        }

        private static SecsMessage Create(ushort deviceId, byte stream, byte function, Item item, HeaderType headerType, byte reverseBit, int blockNumber, int systemBytes)
        {
            // With systemBytes 0 the header takes the builder's next number from
            // Interlocked.Increment, so the first such message gets 1, the next 2.
            SecsMessageHeader header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, stream, function, headerType, reverseBit, blockNumber, systemBytes);
            return new SecsMessage(header, item);
        }
    }
}
