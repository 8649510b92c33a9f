/*
 * Creates a Lua environment, runs the async_test module on Start, and ticks the environment every
 * frame.
 */
using UnityEngine;
using XLua;

public class AsyncTest : MonoBehaviour
{

    LuaEnv luaenv = null;

    void Start()
    {
        luaenv = new LuaEnv();
        luaenv.DoString("require 'async_test'");
    }

    // Update is called once per frame
    void Update()
    {
        if (luaenv != null)
        {
            luaenv.Tick();
        }
    }
}
