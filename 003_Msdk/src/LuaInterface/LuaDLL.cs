/*
 * Native Lua callback signature using Cdecl, plus a delegate that loads a file as bytes and the
 * state a chunk reader keeps.
 */
namespace LuaInterface
{
	using System;
	using System.Runtime.InteropServices;

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int LuaCSFunction(IntPtr luaState);

	public delegate byte[] ReadLuaFile(string name);

	public struct ReaderInfo
	{
		public string chunkData;
		public bool finished;
	}
}
