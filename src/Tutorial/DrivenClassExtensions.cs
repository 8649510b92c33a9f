/*
 * Extension methods marked for Lua access. They log and return an integer member of the extended
 * object, or call its generic method with string as the type argument.
 */
using XLua;

namespace Tutorial
{
    [LuaCallCSharp(GenFlag.No)]
    public static class DrivenClassExtensions
    {
        public static int GetSomeData(this DrivenClass obj)
        {
            UnityEngine.Debug.Log("GetSomeData ret = " + obj.DMF);
            return obj.DMF;
        }

        public static int GetSomeBaseData(this BaseClass obj)
        {
            UnityEngine.Debug.Log("GetSomeBaseData ret = " + obj.BMF);
            return obj.BMF;
        }

        public static void GenericMethodOfString(this DrivenClass obj)
        {
            obj.GenericMethod<string>();
        }
    }
}
