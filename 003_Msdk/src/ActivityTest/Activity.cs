/*
 * Hosts a Lua runtime inside a Unity component. Start creates a LuaScriptMgr, runs the luaText
 * script, and logs each value returned by its getRegisterCommandList function. Each later Unity
 * callback forwards to the matching manager call, so they rely on Start having created lua first.
 * Update also polls the A, B and C keys for test actions.
 */
using UnityEngine;

using LuaInterface;

namespace ActivityTest
{
    public class Activity : MonoBehaviour
    {

        public TextAsset luaText;

        public TextAsset luaReadCSV;

        private LuaScriptMgr lua;

        // Use this for initialization
        public void Start()
        {
            lua = new LuaScriptMgr();
            lua.Start();
            lua.DoString(luaText.text);


            // Fails the whole Start with an exception if the script defined no such global
            // function.
            LuaFunction func = lua.GetLuaFunction("getRegisterCommandList");
            if (func == null)
            {
                throw new UnityException(luaText.name + " has not define getRegisterCommandList!");
            }
            object[] objs = func.Call();
            // The results are already in objs, so the function handle can be released before the
            // loop logs them.
            func.Release();
            for (int i = 0, j = objs.Length; i < j; i++)
            {
                Debug.Log("Register Command:" + objs[i]);
            }

        }

        // Update is called once per frame
        public void Update()
        {
            lua.Update();

            if (Input.GetKeyDown(KeyCode.A))
            {
                UnityActivity();
            }

            if (Input.GetKeyDown(KeyCode.B))
            {
                Debug.LogError("B key press");
                // Runs the global UluaFunc, which the luaText script is expected to define.
                lua.DoString("UluaFunc()");
            }

            if (Input.GetKeyDown(KeyCode.C))
            {
                Debug.LogError("C key press");
            }

        }
        public void UnityActivity()
        {
            Debug.LogError("Activity UnityActivity()");
        }

        #region LUA
        public void LuaToUnity()
        {
            Debug.LogError("lua调用C#");
        }

        #endregion

        private void FixedUpdate()
        {
            lua.FixedUpdate();
        }

        private void LateUpdate()
        {
            lua.LateUpate();
        }
        private void OnLevelWasLoaded()
        {
            lua.OnLevelLoaded(Application.loadedLevel);
        }
        private void OnDestroy()
        {
            lua.Destroy();
        }
    }
}
