namespace  Msdk
{
	/// <summary>
	/// 分享的场景
	/// </summary>
	public enum eQQScene
	{
		/// <summary>
		/// None is 0; the real scenes are 1 and 2.
		/// </summary>
		QQScene_None       = 0,
		/** QQ分享到空间 */
		QQScene_QZone      = 1,
		/** 分享给好友 */
		QQScene_Session    = 2
	}
}
