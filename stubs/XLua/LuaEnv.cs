// Part of the xLua stand-in: the Lua state, run by the MoonSharp interpreter.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Loaders;

namespace XLua
{
    public class LuaEnv : IDisposable
    {
        private Script m_script;
        private LuaTable m_global;

        static LuaEnv()
        {
            // MoonSharp, finding UnityEngine types loaded, tries Unity's resources by reflection as
            // it starts and prints the failure to standard output, which carries the game's own
            // output; that moment is silenced.
            TextWriter stdout = Console.Out;
            Console.SetOut(TextWriter.Null);
            try
            {
                RuntimeHelpers.RunClassConstructor(typeof(Script).TypeHandle);
            }
            finally
            {
                Console.SetOut(stdout);
            }
        }

        /// <summary>
        /// print goes to the engine's log as in xLua; require finds modules in the assets' lua
        /// folder (GAME_ASSETS, default &lt;program folder&gt;/assets), as NAME.lua or NAME.lua.txt.
        /// </summary>
        public LuaEnv()
        {
            m_script = new Script();
            m_script.Options.DebugPrint = s => UnityEngine.Debug.Log(s);
            string assets = Environment.GetEnvironmentVariable("GAME_ASSETS");
            if (string.IsNullOrEmpty(assets))
            {
                assets = Path.Combine(AppContext.BaseDirectory, "assets");
            }
            string luaDir = Path.Combine(assets, "lua");
            var loader = new FileSystemScriptLoader();
            loader.ModulePaths = new[] { Path.Combine(luaDir, "?.lua"), Path.Combine(luaDir, "?.lua.txt") };
            m_script.Options.ScriptLoader = loader;
            m_global = new LuaTable(m_script.Globals);
        }

        public LuaTable Global
        {
            get { return m_global; }
        }

        /// <summary>
        /// Runs the chunk and returns what it returns, or null when it returns nothing; an error
        /// in the Lua code is thrown.
        /// </summary>
        public object[] DoString(string chunk, string chunkName = "chunk")
        {
            if (m_script == null)
            {
                throw new InvalidOperationException("LuaEnv has been disposed");
            }
            DynValue result = m_script.DoString(chunk.TrimStart('\uFEFF'), null, chunkName);
            if (result.Type == DataType.Void)
            {
                return null;
            }
            if (result.Type != DataType.Tuple)
            {
                return new object[] { LuaTable.ToObject(result) };
            }
            if (result.Tuple.Length == 0)
            {
                return null;
            }
            object[] values = new object[result.Tuple.Length];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = LuaTable.ToObject(result.Tuple[i]);
            }
            return values;
        }

        public object[] DoString(byte[] chunk, string chunkName = "chunk")
        {
            return DoString(Encoding.UTF8.GetString(chunk), chunkName);
        }

        /// <summary>
        /// xLua frees here the Lua references that C# has dropped; MoonSharp's objects are
        /// collected by .NET, so there is nothing to free.
        /// </summary>
        public void Tick()
        {
        }

        public void Dispose()
        {
            m_script = null;
            m_global = null;
        }
    }
}
