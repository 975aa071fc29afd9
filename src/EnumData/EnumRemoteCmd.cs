using System;

namespace SecsGemSerial.Core.EnumData
{
	/// <summary>
	/// RemoteCmd Enum
	/// </summary>
	public enum EnumRemoteCmd
	{
		/// <summary>
		/// Port1 commands take codes 0x01 to 0x17, skipping 0x14; each comment shows the
		/// escape-framed text sent with the 'P10' prefix and notes that no response is expected.
		/// </summary>
		EnableLoadOpen = 0x01,//To Port1	            //1. Escape %3b'P10'Enable Load Open%3b'29' No Response
		EnableUnloadClose = 0x02,//To Port1,            //2. Escape %3b'P10'Enable Unload Close%3b'2b' No Response
		EnableAutoHome = 0x03,//To Port1,             //%Escape%3b'P10'Enable Auto Home%3b'2c' No Response
		EnableAllSwitches = 0x04,//To Port1,             //%Escape%3b'P10'Enable All Switches%3b'2d' No Response
		DiasbleLoadOpen = 0x05,//To Port1,             //%Escape%3b'P10'Disable Load Open%3b'2c' No Response
		DiasbleUnloadClose = 0x06,//To Port1,             //%Escape%3b'P10'Disable Unload Close%3b'2f' No Response
		ClosePod = 0x07,//To Port1,             //%Escape%3b'P10'Close Pod%3b'2a' No Response
		DisableAllSwitches = 0x08,//To Port1,             //%Escape%3b'P10'Disable All Switches%3B'2c' No Response
		StartLoadOpenCycle = 0x09,//To Port1,             //%Escape%3b'P10'Start Load Open Cycle%3b'2a' No Response
		StartUnloadCloseCycle = 0x0A,//To Port1,             //%Escape%3b'P10'Start Unload Close Cycle%3b'2d' No Response
		HomeSmif = 0x0B,//To Port1,             //%Escape%3b'P10'Home Smif%3b'28' No Response
		KeepPrtLocked = 0x0C,//To Port1,             //%Escape%3b'P10'Keep Prt Locked%3b'2c' No Response
		UnlockPort = 0x0D,//To Port1,             //%Escape%3b'P10'Unlock Port%3b'2b' No Response
		BlinkPodInPlaceLight = 0x0E,//To Port1,
		/// <summary>
		/// The buzzer codes 0x0F to 0x11 carry no port prefix text in their comments.
		/// </summary>
		TurnOnBuzzer = 0x0F, //Turn on Buzzer
		TurnOffBuzzer = 0x10, //Turn off Buzzer
		BlickBuzzer = 0x11, //Blink Buzzer
		OpenPod = 0x12,//To Port1,             //%Escape%3b'P10'Open Pod%3b'2f' No Response
		E84ManualRecovery = 0x13, //%Escape%3b'P10'E84 Manual Recovery%3b'25' No response
		SetPodType1 = 0x15,       //%Escape%3b'P10'Set Pod Type 1%3b'2b' No Response
		SetPodType2 = 0x16,       //%Escape%3b'P10'Set Pod Type 2%3b'2a' No Response
		SetPodType3 = 0x17,       //%Escape%3b'P10'Set Pod Type 3%3b'29' No Response

		/// <summary>
		/// Port2 commands mirror Port1 at an offset of 0x20, so 0x01 maps to 0x21 and 0x0E maps to
		/// 0x2E, and their comments use the 'P20' prefix; the buzzer, E84 and pod type codes have
		/// no Port2 counterpart.
		/// </summary>
		LPTEnableLoadOpen = 0x21,//To Port2	            //1. Escape %3b'P20'Enable Load Open%3b'39' No Response
		LPTEnableUnloadClose = 0x22,//To Port2, 	        //2. Escape %3b'P20'Enable Unload Close%3b'3b' No Response
		LPTEnableAutoHome = 0x23,//To Port2,             //%Escape%3b'P20'Enable Auto Home%3b'3c' No Response
		LPTEnableAllSwitches = 0x24,//To Port2,             //%Escape%3b'P20'Enable All Switches%3b'3d' No Response
		LPTDiasbleLoadOpen = 0x25,//To Port2,             //%Escape%3b'P20'Disable Load Open%3b'3c' No Response
		LPTDiasbleUnloadClose = 0x26,//To Port2,             //%Escape%3b'P20'Disable Unload Close%3b'3f' No Response
		LPTClosePod = 0x27,//To Port2,             //%Escape%3b'P20'Close Pod%3b'3a' No Response
		LPTDisableAllSwitches = 0x28,//To Port2,             //%Escape%3b'P20'Disable All Switches%3B'3c' No Response
		LPTStartLoadOpenCycle = 0x29,//To Port2,             //%Escape%3b'P20'Start Load Open Cycle%3b'3a' No Response
		LPTStartUnloadCloseCycle = 0x2A,//To Port2,             //%Escape%3b'P20'Start Unload Close Cycle%3b'3d' No Response
		LPTHomeSmif = 0x2B,//To Port2,             //%Escape%3b'P20'Home Smif%3b'38' No Response
		LPTKeepPrtLocked = 0x2C,//To Port2,             //%Escape%3b'P20'Keep Prt Locked%3b'3c' No Response
		LPTUnlockPort = 0x2D,//To Port2,             //%Escape%3b'P20'Unlock Port%3b'3b' No Response
		LPTBlinkPodInPlaceLight = 0x2E,//To Port2,
		/// <summary>
		/// Pre-load and pre-unload codes follow a second pattern: enable 0x4E/0x4F, the Port1
		/// variants add 0x20 to give 0x6E/0x6F, and disable uses 0x81/0x82 with Port1 variants
		/// 0xA1/0xA2.
		/// </summary>
		LPTEnablePreLoad = 0x4E,   //1. Escape %3b'P20'Enable PreLoad%3b'29' No Response
		LPTEnablePreUnload = 0x4F,   //1. Escape %3b'P20'Enable PreUnLoad%3b'28' No Response
		LPTEnablePreLoadP1 = 0x6E,   //1. Escape %3b'P20'Enable Load On Port1 %3b'29' No Response
		LPTEnablePreUnLoadP1 = 0x6F,  //1. Escape %3b'P20'Enable UnLoad On Port1%3b'28' No Response
		LPTDisablePreLoad = 0x81,   //1. Escape %3b'P20'Disable PreLoad%3b'29' No Response
		LPTDisablePreUnLoad = 0x82,   //1. Escape %3b'P20'Disable PreUnLoad%3b'28' No Response
		/// <summary>
		/// Both pairs here and above list the same trailing check text in their comments despite
		/// different command text.
		/// </summary>
		LPTDisablePreLoadP1 = 0xA1,   //1. Escape %3b'P20'Disable Load On Port1 %3b'29' No Response
		LPTDisablePreUnLoadP1 = 0xA2 //1. Escape %3b'P20'Disable UnLoad On Port1%3b'28' No Response
	}
}
