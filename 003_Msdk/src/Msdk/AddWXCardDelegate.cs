/*
 * Callback signature that delivers a CardRet result for adding a WeChat card.
 */
namespace Msdk
{
	public delegate void AddWXCardDelegate(CardRet ret);
}
