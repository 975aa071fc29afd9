/*
 * Integer items whose values are packed into one or two bytes each, high byte first, with
 * ByteItem, ShortItem and UShortItem fixing the format and converting their arguments to long.
 */
using System;
using SecsGem.Core.EnumData;

namespace SecsGem.Core.ItemModel
{
    /// <summary>
    /// An array of integers of one format, each value high byte first.
    /// </summary>
    public class NumberItem : Item
    {
        public NumberItem(DataFormat format, params long[] values) : base(format)
        {
            Values = values;
        }

        public long[] Values { get; }

        public override string GetValue()
        {
            return string.Join(" ", Values);
        }

        protected override byte[] EncodeBody()
        {
            int size = SizeOf(Format);
            byte[] body = new byte[Values.Length * size];
            for (int i = 0; i < body.Length; i++)
            {
                // Body byte i takes byte i % size of value i / size, high byte first: U2 value
                // 0x1234 gives 0x12, then 0x34.
                body[i] = (byte)(Values[i / size] >> 8 * (size - 1 - i % size));
            }
            return body;
        }

        /// <summary>
        /// The bytes of one value of the format.
        /// </summary>
        public static int SizeOf(DataFormat format)
        {
            // Every other format, Binary and I1 included, is one byte wide.
            return format == DataFormat.I2 || format == DataFormat.U2 ? 2 : 1;
        }
    }

    public class ByteItem : NumberItem
    {
        public ByteItem(params byte[] values) : base(DataFormat.Binary, Array.ConvertAll(values, value => (long)value))
        {
        }
    }

    public class ShortItem : NumberItem
    {
        public ShortItem(short value) : base(DataFormat.I2, value)
        {
        }
    }

    public class UShortItem : NumberItem
    {
        public UShortItem(ushort value) : base(DataFormat.U2, value)
        {
        }
    }
}
