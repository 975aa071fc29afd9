namespace SecsGemSerial.Core
{
	/// <summary>
	/// 設備主程式實作 O E S Interface 方便呼叫
	/// </summary>
	public interface ISerialEquipment
	{
		/// <summary>
		///處理 Alarm 訊息 ( Equipment → SecsGem Module、 Equipment → Tool )
		/// </summary>
		/// <param name="alarm">Alarm 的代碼</param>
		void NotifyAlarm(string alarm);

		/// <summary>
		///處理 Event訊息 ( Equipment → SecsGem Module、 Equipment → Tool )
		/// </summary>
		/// <param name="ceid">Event ID</param>
		void NotifyEvent(int ceid);
	}
}
