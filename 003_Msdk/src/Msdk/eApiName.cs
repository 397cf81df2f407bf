namespace Msdk
{
	/// <summary>
	/// Msdka分享所需api authority
	/// </summary>
	public enum eApiName{
		/*拉起手Q分享发送图片*/
		eApiName_WGSendToQQWithPhoto      = 0,
		/*拉起手Q加入群*/
		eApiName_WGJoinQQGroup      = 1,
		/*拉起手Q加好友*/
		eApiName_WGAddGameFriendToQQ      = 2,
		/*拉起手Q绑定群*/
		eApiName_WGBindQQGroup      = 3
	}
}
