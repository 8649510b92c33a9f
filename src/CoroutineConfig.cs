/*
 * Lists WaitForSeconds and WWW for xLua's LuaCallCSharp generation, so Lua code can create and use
 * these Unity types.
 */
using System;
using System.Collections.Generic;
using XLua;
using UnityEngine;

public static class CoroutineConfig
{
    [LuaCallCSharp]
    public static List<Type> LuaCallCSharp
    {
        get
        {
            return new List<Type>()
            {
                    typeof(WaitForSeconds),
                    typeof(WWW),
            };
        }
    }
}
