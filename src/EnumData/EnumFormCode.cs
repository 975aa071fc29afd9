namespace SecsGemSerial.Core.EnumData
{
	/// <summary>
	///  Form Code 定義
	/// </summary>
	public enum EnumFormCode
	{
		/// <summary>
		/// LCD Data
		/// </summary>
		LCDData = 0x02
	}
}
