// Part of the Unity engine stand-in: the assets folder and the view files that stand in for prefabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Assets
    {
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        private static Dictionary<string, AnimationClip> s_Clips;

        // GAME_ASSETS, else the folder "assets" beside the program.
        public static string Root
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_ASSETS");
                return string.IsNullOrEmpty(path) ? Path.Combine(AppContext.BaseDirectory, "assets") : path;
            }
        }

        // The file at a path relative to the assets folder, or null when there is none.
        public static string FindFile(string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath))
            {
                return null;
            }
            string path = Path.Combine(Root, relativePath.Replace('\\', '/').TrimStart('/'));
            return File.Exists(path) ? path : null;
        }

        // A blank animation clip as assets/clips.txt gives it (one clip a line: name, seconds, and a wrap mode where the
        // prefab's clip has one, such as ClampForever), else of length 0.
        public static AnimationClip Clip(string name)
        {
            if (s_Clips == null)
            {
                s_Clips = new Dictionary<string, AnimationClip>();
                string path = FindFile("clips.txt");
                foreach (string line in path == null ? new string[0] : File.ReadAllLines(path))
                {
                    string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    float seconds;
                    WrapMode mode = WrapMode.Default;
                    if (parts.Length >= 2 && float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)
                        && (parts.Length == 2 || Enum.TryParse(parts[2], out mode)))
                    {
                        s_Clips[parts[0]] = new AnimationClip { length = seconds, wrapMode = mode };
                    }
                }
            }
            AnimationClip clip;
            return name != null && s_Clips.TryGetValue(name, out clip) ? new AnimationClip { length = clip.length, wrapMode = clip.wrapMode } : new AnimationClip();
        }

        // Builds the tree of assets/views/<name>.txt, or null when there is no such file.
        public static GameObject LoadView(string name)
        {
            return LoadView(name, false);
        }

        // As a prefab (asAsset): kept out of the scene, its scripts get no messages until it is instantiated.
        internal static GameObject LoadView(string name, bool asAsset)
        {
            string path = FindFile("views/" + name + ".txt");
            return path == null ? null : BuildView(File.ReadAllLines(path), asAsset);
        }

        // One node a line: two spaces of indent per level, "name" or "name: Component, Component" (a name in double quotes
        // keeps its spaces); the first line is the root. The word "inactive" among the components saves the node inactive,
        // as a prefab keeps a hidden child.
        public static GameObject BuildView(string[] lines)
        {
            return BuildView(lines, false);
        }

        private static GameObject BuildView(string[] lines, bool asAsset)
        {
            GameObject root = null;
            List<Transform> stack = new List<Transform>();
            foreach (string raw in lines)
            {
                if (raw.Trim().Length == 0)
                {
                    continue;
                }
                int indent = 0;
                while (indent < raw.Length && raw[indent] == ' ')
                {
                    indent++;
                }
                int level = indent / 2;
                string line = raw.Trim();
                int colon = line.IndexOf(':');
                string nodeName = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                // A name in double quotes keeps its leading and trailing spaces.
                if (nodeName.Length > 1 && nodeName[0] == '"' && nodeName[nodeName.Length - 1] == '"')
                {
                    nodeName = nodeName.Substring(1, nodeName.Length - 2);
                }
                GameObject go = new GameObject(nodeName);
                if (root == null)
                {
                    root = go;
                    go.m_IsAsset = asAsset;
                    stack.Add(go.transform);
                }
                else
                {
                    level = Math.Max(1, Math.Min(level, stack.Count));
                    stack.RemoveRange(level, stack.Count - level);
                    go.transform.SetParent(stack[level - 1], false);
                    stack.Add(go.transform);
                }
                if (colon >= 0)
                {
                    foreach (string part in line.Substring(colon + 1).Split(','))
                    {
                        string typeName = part.Trim();
                        if (typeName.Length == 0)
                        {
                            continue;
                        }
                        if (typeName == "inactive")
                        {
                            go.SetActive(false);
                            continue;
                        }
                        Type t = FindComponentType(typeName);
                        if (t == null)
                        {
                            Debug.LogWarning("View component type not found: " + typeName);
                        }
                        else if (go.GetComponent(t) == null)
                        {
                            go.AddComponent(t);
                        }
                    }
                }
            }
            return root;
        }

        // A component type by simple name, searched across every loaded assembly.
        public static Type FindComponentType(string simpleName)
        {
            Type found;
            if (s_Types.TryGetValue(simpleName, out found))
            {
                return found;
            }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && t.Name == simpleName && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                    {
                        found = t;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            if (found != null)
            {
                s_Types[simpleName] = found;
            }
            return found;
        }
    }
}
