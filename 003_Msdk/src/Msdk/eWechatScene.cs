namespace  Msdk
{
	/// <summary>
	/// 分享的场景
	/// </summary>
	public enum eWechatScene
	{
		/** 分享给好友 */
		WechatScene_Session    = 0,
		/** 分享到朋友圈 */
		WechatScene_Timeline   = 1
	}
}
