using System;

namespace SecsGemSerial.Core.EnumData
{
	/// <summary>
	/// AccessMode Enum (Manual / Auto)
	/// </summary>
	public enum EnumAccessMode
	{
		/// <summary>
		/// Description attributes give each mode a display name equal to its member name, so
		/// renaming a member without its attribute splits the two.
		/// </summary>
		[System.ComponentModel.Description("Manual")]
		Manual,  //Signals when PLU is in Manual or Service Mode and can no longer accept further P10 Control
		//commands.  This clears all existing Host to PLU commands.
		[System.ComponentModel.Description("Auto")]
		Auto    //Use this command when the Host is ready to accept commands and wants the PLU to go into
		//Auto mode.
	}
}
