namespace Msdk
{
	/// <summary>
	/// No 0 member; values start at 1.
	/// </summary>
	public enum eADType {
		/// <summary>
		/// 暂停式，不消耗广告次数
		/// </summary>
		Type_Pause 	 = 1,	
		
		/// <summary>
		/// 总次数计数，每次结束消耗广告次数
		/// </summary>
		Type_Stop    = 2,
	}
}
