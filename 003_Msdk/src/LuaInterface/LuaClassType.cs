/*
 * Pairs a CLR Type with a jagged array of return-type arrays.
 */
namespace LuaInterface
{
	using System;

	internal struct LuaClassType
	{
		public Type klass;
		public Type[][] returnTypes;
	}
}
