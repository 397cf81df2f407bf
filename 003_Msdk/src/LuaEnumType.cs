/// <summary>
/// Four values starting at 1, so AAA is 1 and DDD is 4; 0 names none of them.
/// </summary>
public enum LuaEnumType
{
	AAA= 1,
	BBB,
	CCC,
	DDD
}
