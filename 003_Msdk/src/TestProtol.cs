/// <summary>
/// Static holder for one shared LuaStringBuffer, reachable from any code.
/// </summary>
public static class TestProtol
{
    public static LuaStringBuffer data;
}
