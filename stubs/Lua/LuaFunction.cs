// Stand-in for the Lua bridge's function and table handles, over NLua's.
namespace LuaInterface
{
    public class LuaFunction
    {
        NLua.LuaFunction m_function;

        public LuaFunction(NLua.LuaFunction function)
        {
            m_function = function;
        }

        /// <summary>The function's results, in order.</summary>
        public object[] Call(params object[] args)
        {
            return m_function.Call(args) ?? new object[0];
        }

        public void Release()
        {
            m_function.Dispose();
        }
    }

    public class LuaTable
    {
        NLua.LuaTable m_table;

        public LuaTable(NLua.LuaTable table)
        {
            m_table = table;
        }
    }
}
