/*
 * Gives each alarm name a fixed integer ID; the IDs 9, 10 and 15 through 20 are not assigned.
 */
namespace SecsGemSerial.Core.EnumData
{
	// Some alarm ID mapping
	public enum EnumAlarm
	{
		PLUSError = 1,
		PodNotPresent = 2,
		ToolNotReady = 3,
		CassetteAtTool = 4,
		NoCassetteAtTool = 5,
		InManualMode = 6,
		LoadUnloadTimeout = 7,
		ParralHostPIOTimeout = 8,
		E84TP1TP2TP5Timeout = 11,
		E84TP3TP4Timeout = 12,
		PodTypeUnknown = 13,
		E84IsHandshaking = 14,
		PLUSMacroError = 21
	}
}
