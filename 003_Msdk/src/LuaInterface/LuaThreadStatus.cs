/*
 * Lua thread status codes 1–5: yield, then runtime, syntax, memory and error-handler errors.
 */
namespace LuaInterface
{
	public enum LuaThreadStatus
	{
		LUA_YIELD=1,
		LUA_ERRRUN=2,
		LUA_ERRSYNTAX=3,
		LUA_ERRMEM=4,
		LUA_ERRERR=5,
		
	}
}
