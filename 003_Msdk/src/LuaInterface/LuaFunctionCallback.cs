/*
 * Signature for functions given a raw Lua state pointer and returning an int.
 */
namespace LuaInterface
{
	using System;

	public delegate int LuaFunctionCallback(IntPtr luaState);
}
