using SecsGem.Core.ItemModel;

namespace SecsGemSerial.Core.Updater
{
    /// <summary>
    /// NotSupportUpdater.
    /// </summary>
    public class NotSupportUpdater : ItemDataUpdater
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
            return true;
        }
    }
}
