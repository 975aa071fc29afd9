namespace SecsGemSerial.Core.EnumData
{
	public enum EnumRIC
	{
		/// <summary>
		/// Only 1 and 0x41 are defined; any other code received will cast to an unnamed value of
		/// this enum.
		/// </summary>
		LocalControlMode = 1,  //Sent Host wants PLU in Local Control Mode.	 
		HostReadyRemoteMode = 0x41  //Sent Host wants PLU to be in Remote Mode	 
	}
}
