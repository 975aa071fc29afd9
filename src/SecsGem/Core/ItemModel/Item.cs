using System.Collections.Generic;
using System.Linq;
using SecsGem.Core.EnumData;

namespace SecsGem.Core.ItemModel
{
    /// <summary>
    /// A SECS-II item: the format byte, 1 to 3 length bytes high byte first, then the body. A
    /// list's length counts its items, any other item's counts its body bytes.
    /// </summary>
    public abstract class Item
    {
        private readonly List<Item> _dataItems = new List<Item>();

        protected Item(DataFormat format)
        {
            Format = format;
        }

        public DataFormat Format { get; }

        public List<Item> DataItems
        {
            get { return _dataItems; }
        }

        public void AddItem(Item item)
        {
            _dataItems.Add(item);
        }

        /// <summary>
        /// The values as text; for a list, those of its items, separated by spaces.
        /// </summary>
        public virtual string GetValue()
        {
            return string.Join(" ", _dataItems.Select(item => item.GetValue()));
        }

        public void Encode(ref byte[] buffer)
        {
            byte[] body = EncodeBody();
            int length = Format == DataFormat.List ? _dataItems.Count : body.Length;
            int lengthBytes = length > 0xFFFF ? 3 : length > 0xFF ? 2 : 1;
            buffer = new byte[1 + lengthBytes + body.Length];
            buffer[0] = (byte)((int)Format << 2 | lengthBytes);
            for (int i = 0; i < lengthBytes; i++)
            {
                buffer[1 + i] = (byte)(length >> 8 * (lengthBytes - 1 - i));
            }
            body.CopyTo(buffer, 1 + lengthBytes);
        }

        protected virtual byte[] EncodeBody()
        {
            return _dataItems.SelectMany(item =>
            {
                byte[] bytes = null;
                item.Encode(ref bytes);
                return bytes;
            }).ToArray();
        }
    }
}
