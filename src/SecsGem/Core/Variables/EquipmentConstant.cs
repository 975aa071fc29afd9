/*
 * Holds one equipment constant: its id, its logical name, its default value, and its current
 * value, which is kept both as text and as an item.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;

namespace SecsGem.Core.Variables
{
    public class EquipmentConstant
    {
        public int Id { get; set; }
        public string LogicalName { get; set; }
        /// <summary>
        /// The value as sent, of format ValueType.
        /// </summary>
        public Item ItemValue { get; set; }
        public string Value { get; set; }
        public string DefaultValue { get; set; }
        public DataFormat ValueType { get; set; }
    }
}
