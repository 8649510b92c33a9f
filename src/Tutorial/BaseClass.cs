/*
 * Sample type exposed to Lua through xLua's LuaCallCSharp attribute. It has a static field and an
 * instance property, which its two methods print to the Unity log.
 */
using XLua;

namespace Tutorial
{
    [LuaCallCSharp(GenFlag.No)]
    public class BaseClass
    {
        public int BMF { get; set; }
        public static int BSF = 1;

        public BaseClass()
        {
        }

        public static void BSFunc()
        {
            UnityEngine.Debug.Log("Driven Static Func, BSF = " + BSF);
        }

        public void BMFunc()
        {
            UnityEngine.Debug.Log("Driven Member Func, BMF = " + BMF);
        }
    }
}
