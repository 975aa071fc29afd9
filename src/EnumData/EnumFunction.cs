using System;

namespace SecsGemSerial.Core.EnumData
{
	/// <summary>
	/// Function Enum
	/// </summary>
	public enum EnumFunction
	{
		/// <summary>
		/// Values run 0x00 to 0x05 in order; each member's code is fixed by its explicit value, not
		/// by its position, so reordering members is harmless.
		/// </summary>
		PlusIdle = 0x00,  //PLU is in an idle state 
		LoadProcess = 0x01,   //the following will occur: 1) POID is requested.  2) Load origin command would come if the POD is present. 
		UnloadProcess = 0x02, //the following will occur:  1) POID is requested  2) Pod present is communicated to
		SoftwareResetProcess = 0x03, //Execute software reset to PLU
		PortOpenProcess = 0x04,   //the following will occur: 1) POID is requested.
		PortCloseProcess = 0x05  //the following will occur: 1) POID is requested.
	}
}
