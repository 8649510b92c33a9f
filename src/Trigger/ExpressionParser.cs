/*
 * Evaluates boolean expressions whose operands are numbered placeholders by rewriting them into
 * Lua source and running it in Main's Lua environment; LuaDoString runs any Lua text in that same
 * environment.
 */
using System;
using UnityEngine;

namespace Trigger
{
    /// <summary>
    /// 解析布尔表达式
    /// </summary>
    public class ExpressionParser : Singleton<ExpressionParser>
    {
        public ExpressionParser()
        {

        }

        /// <summary>
        /// 解析布尔表达式
        /// </summary>
        public bool Parse(string expression, params bool[] args)
        {
            // Zero values give true and a single value is returned as is, without reading the
            // expression or needing Lua.
            if(args.Length == 0) return true;
            if(args.Length == 1) return args[0];
            
            expression = FixString(expression, args);
            // Without a Lua environment the result is false.
            if (Main.Instance == null || Main.Instance.LuaEnv==null)
            {
                return false;
            }
            object[] ret = Main.Instance.LuaEnv.DoString(string.Format("return {0}",expression));
            return Convert.ToBoolean(ret[0]);
        }

        /// <summary>
        /// Replaces placeholder k with the text of args[k-1], maps &amp;, | and ! to Lua's and, or,
        /// not, and lowercases the result. Example: "1&amp;!2" with true, false becomes "true and
        /// not false", which Lua returns as true.
        /// </summary>
        private string FixString(string expression, params bool[] args)
        {
            string value;
            for (int i = 0; i < args.Length; i++)
            {
                value = (i + 1).ToString();
                expression = expression.Replace(value, args[i].ToString());
            }
            expression = expression.Replace("&", " and ");
            expression = expression.Replace("|", " or ");
            expression = expression.Replace("!", " not ");
            return expression.ToLower();
        }

        public void LuaDoString(string luaStr)
        {
            if (Main.Instance == null || Main.Instance.LuaEnv == null)
            {
                return;
            }
            Main.Instance.LuaEnv.DoString(luaStr);
        }
    }
}
