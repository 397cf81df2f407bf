// Stand-in for the Lua bridge's script manager that ActivityTest.Activity drives: one Lua state
// (NLua) that runs chunks, hands out global functions, and passes the engine's frame and level
// callbacks on to the script's global functions of the same names when it defines them.
using LuaInterface;

public class LuaScriptMgr
{
    NLua.Lua m_lua = new NLua.Lua();

    public void Start()
    {
        m_lua.LoadCLRPackage();
    }

    public object[] DoString(string chunk)
    {
        return m_lua.DoString(chunk);
    }

    /// <summary>The global function of that name, or null when there is none.</summary>
    public LuaFunction GetLuaFunction(string name)
    {
        NLua.LuaFunction function = m_lua[name] as NLua.LuaFunction;
        return function == null ? null : new LuaFunction(function);
    }

    public void Update() { CallGlobal("Update"); }

    public void FixedUpdate() { CallGlobal("FixedUpdate"); }

    public void LateUpate() { CallGlobal("LateUpdate"); }

    public void OnLevelLoaded(int level) { CallGlobal("OnLevelLoaded", level); }

    public void Destroy()
    {
        m_lua.Dispose();
    }

    void CallGlobal(string name, params object[] args)
    {
        NLua.LuaFunction function = m_lua[name] as NLua.LuaFunction;
        if (function != null)
        {
            function.Call(args);
            function.Dispose();
        }
    }
}

/// <summary>Stand-in for the bridge's holder of a Lua string's bytes; the game only keeps one (TestProtol.data).</summary>
public class LuaStringBuffer
{
}
