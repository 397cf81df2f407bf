/*
 * None, U3dObj, NetObj and All as 0 to 3; All equals U3dObj | NetObj.
 */
using UnityEngine;

public enum ObjAmbig
{
	None,
	U3dObj,
	NetObj,
	All
}
