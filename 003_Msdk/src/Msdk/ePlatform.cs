namespace Msdk
{
	/// <summary>
	/// None is 0; the login platforms run 1 to 5.
	/// </summary>
	public enum ePlatform
	{
		/**无*/
		ePlatform_None  = 0,
		/**微信*/
		ePlatform_Weixin  = 1,
		/**手Q*/
		ePlatform_QQ  = 2,
		/**WG*/
		ePlatform_WTLogin = 3,
		/// <summary>
		/// Value 4 sits between WTLogin and Guest.
		/// </summary>
		ePlatform_QQHall   = 4,
		/**游客登录*/
		ePlatform_Guest = 5,
	}
}
