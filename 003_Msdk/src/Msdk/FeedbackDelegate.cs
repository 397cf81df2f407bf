/*
 * Feedback result callback taking an integer flag and a description string.
 */
namespace Msdk
{
	#region 反馈回调
	public delegate void FeedbackDelegate(int flag, string desc);
	#endregion
}
