using SecsGem.Core.ItemModel;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Utility;

namespace SecsGemSerial.Core.Updater
{
    /// <summary>
    /// Updates the remote command reply.
    /// </summary>
    public class RemoteCommandUpdater : ItemDataUpdater
    {
        public override void Initialize()
        {

        }
        /// <summary>
        /// Updates the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>System.Boolean.</returns>
        public override bool Update(Item data, out string reason)
        {
            reason = Function.NONE;
            // The whole reply data is a single byte code. Any value other than Ok fails, and its
            // enum description becomes the reason.
            SecsCMDA cmda = (SecsCMDA)ItemUtil.GetBytePropertyValue(data);
            bool ret = (cmda == SecsCMDA.Ok);
            if (cmda != SecsCMDA.Ok)
            {
                reason = EnumUtil.GetEnumDescription(cmda);
            }

            return ret;
        }
    }
}
