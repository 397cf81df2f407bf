/*
 * Per-parameter extraction info: stack index, value extractor, and a params-array flag with its
 * element type.
 */
namespace LuaInterface
{
	using System;

	internal delegate object ExtractValue(IntPtr luaState, int stackPos);

	internal struct MethodArgs
	{
		// Position of parameter
		public int index;
		public ExtractValue extractValue;
		public bool isParamsArray;
		public Type paramsArrayType;
	}


}
