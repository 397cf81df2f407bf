/*
 * Location result callback, delivered as a LocationRet.
 */
namespace Msdk
{
	public delegate void LocateDelegate(LocationRet ret);
}
