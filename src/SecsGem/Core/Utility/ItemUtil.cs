using System.Collections.Generic;
using System.Linq;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;

namespace SecsGem.Core.Utility
{
    /// <summary>
    /// Reads values out of decoded items, and makes an item of a value.
    /// </summary>
    public static class ItemUtil
    {
        /// <summary>
        /// The first value of a numeric item.
        /// </summary>
        public static int GetIntPropertyValue(Item item)
        {
            return (int)((NumberItem)item).Values[0];
        }

        public static byte GetBytePropertyValue(Item item)
        {
            return (byte)GetIntPropertyValue(item);
        }

        /// <summary>
        /// The first value of each item of a list, or every value of a numeric item.
        /// </summary>
        public static List<int> GetIntListPropertyValue(Item item)
        {
            if (item is NumberItem numbers)
            {
                return numbers.Values.Select(value => (int)value).ToList();
            }
            return item.DataItems.Select(GetIntPropertyValue).ToList();
        }

        public static List<string> GetStringListPropertyValue(Item item)
        {
            return item.DataItems.Select(child => child.GetValue()).ToList();
        }

        public static Item GetItem(DataFormat format, int value)
        {
            return new NumberItem(format, value);
        }
    }
}
