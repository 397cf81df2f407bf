namespace LuaInterface
{
    /// <summary>
    ///     This interface allows to expose functions/methods which can be accessed from inside Lua.
    ///     Implement this interface in a partial class and implement the EditorBrowsable attribute
    ///     on <seealso cref="__luaInterface_getLuaTable()"/>.
    /// </summary>
    public interface ILuaGeneratedType
    {
        /// <summary>
        ///     The lua table used to store functions to be invoked from inside Lua.
        /// </summary>
        /// <returns>The Lua Table</returns>
        LuaTable __luaInterface_getLuaTable();
    }
}
