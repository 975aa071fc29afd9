/*
 * Pairs a status variable's id and name with its data format and its current value as an item.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;

namespace SecsGem.Core.Variables
{
    public class StatusVariable
    {
        public int Id { get; set; }
        public string LogicalName { get; set; }
        public DataFormat ValueType { get; set; }
        public Item Value { get; set; }
    }
}
