/*
 * Callback signature that supplies chunk text through ReaderInfo, with the size passed by
 * reference.
 */
namespace LuaInterface
{
	using System;

	public delegate string LuaChunkReader(IntPtr luaState, ref ReaderInfo data, ref uint size);
}
