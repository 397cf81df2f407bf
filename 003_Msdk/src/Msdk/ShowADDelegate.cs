/*
 * Ad display callback carrying an ADRet, the same shape as ADBackPressedDelegate.
 */
namespace Msdk
{
	public delegate void ShowADDelegate(ADRet ret);
}
