namespace SecsGemSerial.Core.EnumData
{
	/// <summary>
	/// Serial Receive Step
	/// </summary>
	public enum EnumSerialReceiveStep
	{
		/// <summary>
		/// The receive sequence steps through ENQ, LENGTH and DATA in that order, then waits for a
		/// reply.
		/// </summary>
		ENQ = 0,
		LENGTH = 1,
		DATA = 2,
		WaitReply = 3
	}
}
