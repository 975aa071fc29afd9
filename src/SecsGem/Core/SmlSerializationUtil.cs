/*
 * Renders a message as one line of SML: S and F numbers, " W" when a reply is expected, the data
 * item if there is one, then a closing period. Append writes each item as "<", its format and
 * value, then ">". It walks lists depth first, so nesting in the text follows nesting in the item
 * tree.
 */
using System.Text;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;

namespace SecsGem.Core
{
    /// <summary>
    /// Writes a message as one line of SML, e.g. "S1F3 W &lt;L [2] &lt;U2 1&gt; &lt;U2 2&gt;&gt;.".
    /// </summary>
    public static class SmlSerializationUtil
    {
        public static string SerializeItemToString(SecsMessage message)
        {
            StringBuilder sml = new StringBuilder();
            sml.Append('S').Append(message.Header.Stream).Append('F').Append(message.Header.Function);
            if (message.Header.ReplyFlag)
            {
                sml.Append(" W");
            }
            // A message without data gives only the header and the period, e.g. "S1F1 W.".
            if (message.Data != null)
            {
                Append(sml, message.Data);
            }
            return sml.Append('.').ToString();
        }

        private static void Append(StringBuilder sml, Item item)
        {
            sml.Append(" <");
            switch (item.Format)
            {
                case DataFormat.List:
                    sml.Append("L [").Append(item.DataItems.Count).Append(']');
                    foreach (Item child in item.DataItems)
                    {
                        Append(sml, child);
                    }
                    break;
                case DataFormat.ASCII:
                    sml.Append("A \"").Append(item.GetValue()).Append('"');
                    break;
                case DataFormat.Binary:
                    // Binary prints GetValue without quotes; the tests show a single byte in
                    // decimal, as "<B 128>".
                    sml.Append("B ").Append(item.GetValue());
                    break;
                default:
                    // Every other format prints its enum name, such as U2 or I1, then GetValue's
                    // text, as in "<U2 258>".
                    sml.Append(item.Format).Append(' ').Append(item.GetValue());
                    break;
            }
            sml.Append('>');
        }
    }
}
