namespace SecsGemSerial.Core.EnumData
{
	/// <summary>
	/// Signals when the Port has opened.
	/// When PLU is in Manual or Service, PortStatus is set to PORTLocked.
	/// </summary>
	public enum EnumPortStatus
	{
		/// <summary>
		/// None sits at 2 after the two lock states, so a code of 0 or 1 alone means the port
		/// reported a lock state.
		/// </summary>
		PortUnLocked = 0,
		PortLocked = 1,
		None = 2
	}
}
