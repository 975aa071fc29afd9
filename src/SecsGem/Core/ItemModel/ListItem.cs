/*
 * An item in list format, whose children are added with AddItem.
 */
using SecsGem.Core.EnumData;

namespace SecsGem.Core.ItemModel
{
    public class ListItem : Item
    {
        public ListItem() : base(DataFormat.List)
        {
        }
    }
}
