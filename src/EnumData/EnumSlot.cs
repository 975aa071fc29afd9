using System;

namespace SecsGemSerial.Core.EnumData
{
	/// <summary>
	/// Slot Enum
	/// </summary>
	public enum EnumSlot
	{
		/// <summary>
		/// WaferPresent, Empty and CrossSlotted take distinct bits 1, 2 and 4, with 0 reserved for
		/// FullStatus.
		/// </summary>
		FullStatus = 0,
		WaferPresent = 1,
		Empty = 2,
		CrossSlotted = 4
	}
}
