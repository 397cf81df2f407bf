/*
 * Callback signature that delivers an ADRet result.
 */
namespace Msdk
{
	public delegate void ADBackPressedDelegate(ADRet ret);
}
