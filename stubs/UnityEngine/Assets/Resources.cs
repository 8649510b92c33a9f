// Part of the Unity engine stand-in: Resources and the blank placeholders that stand in for art, sound and data.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        // A file under the assets folder (path with or without its extension) loads as a TextAsset;
        // a prefab with a view file as its tree; anything else as a blank placeholder of the asked type.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == null || !typeof(Object).IsAssignableFrom(systemTypeInstance))
            {
                systemTypeInstance = typeof(Object);
            }
            string key = systemTypeInstance.FullName + "|" + path;
            Object found;
            if (s_Loaded.TryGetValue(key, out found) && found != null)
            {
                return found;
            }
            found = Placeholders.Load(path, systemTypeInstance, FindFile(path));
            s_Loaded[key] = found;
            return found;
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            return new ResourceRequest(Load(path, type));
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return LoadAsync(path, typeof(T));
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.SetDone();
            return op;
        }

        private static string FindFile(string path)
        {
            string exact = StandIn.Assets.FindFile(path);
            if (exact != null)
            {
                return exact;
            }
            string full = Path.Combine(StandIn.Assets.Root, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
            {
                return f;
            }
            return null;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest(Object asset)
        {
            this.asset = asset;
            SetDone();
        }

        public Object asset { get; private set; }
    }

    // Makes the objects that loading returns: views, files as TextAssets, and blank placeholders.
    internal static class Placeholders
    {
        internal static Object Load(string path, Type type, string file)
        {
            string name = path ?? "";
            int slash = name.LastIndexOfAny(new char[] { '/', '\\' });
            if (slash >= 0)
            {
                name = name.Substring(slash + 1);
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = Prefab(name) ?? BlankPrefab(name);
                if (type == typeof(GameObject))
                {
                    return go;
                }
                return go.GetComponent(type) ?? go.AddComponent(type);
            }
            if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
            {
                return TextFile(file, name);
            }
            if (type == typeof(Object) || type == typeof(object))
            {
                return (Object)Prefab(name) ?? Blank(typeof(TextAsset), name);
            }
            return Blank(type, name);
        }

        private static TextAsset TextFile(string file, string name)
        {
            TextAsset t = new TextAsset(File.ReadAllBytes(file));
            t.name = name;
            return t;
        }

        // The tree of assets/views/<name>.txt as a prefab (kept out of the scene), or null.
        internal static GameObject Prefab(string name)
        {
            return StandIn.Assets.LoadView(name, true);
        }

        internal static GameObject BlankPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.m_IsAsset = true;
            return go;
        }

        internal static Object Blank(Type type, string name)
        {
            Object o;
            if (type == typeof(GameObject))
            {
                return BlankPrefab(name);
            }
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                o = new Texture2D(2, 2);
            }
            else if (type == typeof(Sprite))
            {
                Texture2D tex = new Texture2D(2, 2);
                tex.name = name;
                o = Sprite.Create(tex, new Rect(0f, 0f, 2f, 2f), new Vector2(0.5f, 0.5f));
            }
            else if (type == typeof(Material))
            {
                o = new Material(Shader.Find(name));
            }
            else if (type == typeof(RenderTexture))
            {
                o = new RenderTexture(2, 2, 0);
            }
            else if (type == typeof(TextAsset))
            {
                o = new TextAsset("");
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = BlankPrefab(name);
                return go.GetComponent(type) ?? go.AddComponent(type);
            }
            else
            {
                o = (Object)Activator.CreateInstance(type, true);
            }
            o.name = name;
            return o;
        }
    }
}
