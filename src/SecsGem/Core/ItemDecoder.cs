/*
 * Turns SECS-II bytes back into items. Decode starts at offset 0, and DecodeAt advances one shared
 * offset past each item it reads, recursing for list children, so length ends as the byte count of
 * the whole outer item. Formats that are not DataFormat members throw NotSupportedException.
 */
using System;
using System.Text;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;

namespace SecsGem.Core
{
    /// <summary>
    /// Decodes the SECS-II item that Item.Encode writes.
    /// </summary>
    public static class ItemDecoder
    {
        /// <summary>
        /// Decodes the item at the start of bytes; length is the count of bytes it took.
        /// </summary>
        public static Item Decode(byte[] bytes, out int length)
        {
            length = 0;
            return DecodeAt(bytes, ref length);
        }

        private static Item DecodeAt(byte[] bytes, ref int offset)
        {
            // The upper six bits give the format and the lower two the count of length bytes, so
            // 0x41 is ASCII (0x10) with one length byte.
            DataFormat format = (DataFormat)(bytes[offset] >> 2);
            int lengthBytes = bytes[offset++] & 0x03;
            int length = 0;
            for (int i = 0; i < lengthBytes; i++)
            {
                // Length bytes come high byte first: 0x01 0x02 gives 258.
                length = length << 8 | bytes[offset++];
            }

            if (format == DataFormat.List)
            {
                Item list = new ListItem();
                // A list's length counts items, not bytes, so each child is decoded in turn from
                // the moving offset.
                for (int i = 0; i < length; i++)
                {
                    list.AddItem(DecodeAt(bytes, ref offset));
                }
                return list;
            }
            if (!Enum.IsDefined(format))
            {
                throw new NotSupportedException("SECS-II item format " + (int)format + " is not supported.");
            }

            int start = offset;
            offset += length;
            if (format == DataFormat.ASCII)
            {
                return new StringItem(format, Encoding.ASCII.GetString(bytes, start, length));
            }

            int size = NumberItem.SizeOf(format);
            // A U2 body of 4 bytes gives two values.
            long[] values = new long[length / size];
            for (int i = 0; i < values.Length; i++)
            {
                long value = 0;
                for (int j = 0; j < size; j++)
                {
                    value = value << 8 | bytes[start + i * size + j];
                }
                // I1 and I2 values are sign-extended by the casts, so 0xFF read as I1 becomes -1;
                // Binary and U2 stay unsigned.
                values[i] = format == DataFormat.I1 ? (sbyte)value : format == DataFormat.I2 ? (short)value : value;
            }
            return new NumberItem(format, values);
        }
    }
}
