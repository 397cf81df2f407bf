namespace  Msdk
{
	/// <summary>
	/// 设置屏幕方向的枚举
	/// </summary>
	public enum eMSDK_SCREENDIR
	{
		
		/// <summary>
		/// 自动感应
		/// </summary>
		eMSDK_SCREENDIR_SENSOR 		= 0,
		
		/// <summary>
		/// 竖屏
		/// </summary>
		eMSDK_SCREENDIR_PORTRAIT    = 1,
		
		/// <summary>
		/// 横屏
		/// </summary>
		eMSDK_SCREENDIR_LANDSCAPE   = 2
	}
}
