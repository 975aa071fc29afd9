/*
 * An item holding one string, returned by GetValue and encoded as its ASCII bytes, where
 * characters outside ASCII become '?'.
 */
using System.Text;
using SecsGem.Core.EnumData;

namespace SecsGem.Core.ItemModel
{
    public class StringItem : Item
    {
        private readonly string _value;

        public StringItem(DataFormat format, string value) : base(format)
        {
            _value = value;
        }

        public override string GetValue()
        {
            return _value;
        }

        protected override byte[] EncodeBody()
        {
            return Encoding.ASCII.GetBytes(_value);
        }
    }
}
