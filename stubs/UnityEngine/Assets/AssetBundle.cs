// Part of the Unity engine stand-in: AssetBundle; every bundle opens, and its assets are views, files or blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();
        private AssetBundleManifest m_Manifest;

        private static AssetBundle Open(string name)
        {
            AssetBundle b = new AssetBundle();
            b.name = name ?? "";
            return b;
        }

        public static AssetBundle LoadFromFile(string path)
        {
            return Open(Path.GetFileName(path));
        }

        public static AssetBundle LoadFromFile(string path, uint crc)
        {
            return LoadFromFile(path);
        }

        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
        {
            return LoadFromFile(path);
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest(LoadFromFile(path));
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc)
        {
            return LoadFromFileAsync(path);
        }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            return Open("memory");
        }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            return new AssetBundleCreateRequest(LoadFromMemory(binary));
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        // A GameObject is the tree of assets/views/<name>.txt or a blank one named as asked; a TextAsset is the
        // file of that name under assets/; the manifest is an AssetBundleManifest; anything else a blank placeholder.
        public Object LoadAsset(string name, Type type)
        {
            if (type == null || !typeof(Object).IsAssignableFrom(type))
            {
                type = typeof(Object);
            }
            if (type == typeof(AssetBundleManifest) || name == "AssetBundleManifest" && type == typeof(Object))
            {
                return m_Manifest ?? (m_Manifest = new AssetBundleManifest { name = "AssetBundleManifest" });
            }
            string baseName = Path.GetFileNameWithoutExtension(name ?? "");
            string key = type.FullName + "|" + name;
            Object found;
            if (m_Loaded.TryGetValue(key, out found) && found != null)
            {
                return found;
            }
            string file = type == typeof(TextAsset) || type == typeof(Object) ? FindFile(name) : null;
            if (type == typeof(Object))
            {
                type = file != null ? typeof(TextAsset) : typeof(GameObject);
            }
            found = Placeholders.Load(baseName, type, file);
            m_Loaded[key] = found;
            return found;
        }

        private static string FindFile(string name)
        {
            string exact = StandIn.Assets.FindFile(name);
            if (exact != null)
            {
                return exact;
            }
            string root = StandIn.Assets.Root;
            if (!Directory.Exists(root))
            {
                return null;
            }
            string file = Path.GetFileName(name);
            foreach (string f in Directory.EnumerateFiles(root, file, SearchOption.AllDirectories))
            {
                return f;
            }
            return null;
        }

        public AssetBundleRequest LoadAssetAsync(string name)
        {
            return LoadAssetAsync(name, typeof(Object));
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            return LoadAssetAsync(name, typeof(T));
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            Object asset = LoadAsset(name, type);
            return new AssetBundleRequest(asset, new Object[] { asset });
        }

        // The bundle's asset list is not known, so it holds its own (blank) main asset, named as the bundle.
        public Object[] LoadAllAssets()
        {
            return LoadAllAssets(typeof(Object));
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            return new T[] { LoadAsset<T>(Path.GetFileNameWithoutExtension(name)) };
        }

        public Object[] LoadAllAssets(Type type)
        {
            return new Object[] { LoadAsset(Path.GetFileNameWithoutExtension(name), type) };
        }

        public AssetBundleRequest LoadAllAssetsAsync(Type type)
        {
            Object[] all = LoadAllAssets(type);
            return new AssetBundleRequest(all[0], all);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in m_Loaded.Values)
                {
                    DestroyImmediate(o);
                }
            }
            m_Loaded.Clear();
            DestroyNow();
        }

    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            assetBundle = bundle;
            SetDone();
        }

        public AssetBundle assetBundle { get; private set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset, Object[] allAssets)
        {
            this.asset = asset;
            this.allAssets = allAssets;
            SetDone();
        }

        public Object asset { get; private set; }
        public Object[] allAssets { get; private set; }
    }

    // The dependency map of the bundles; the stand-in's bundles depend on nothing.
    public class AssetBundleManifest : Object
    {
        public string[] GetAllAssetBundles()
        {
            return new string[0];
        }

        public string[] GetAllDependencies(string assetBundleName)
        {
            return new string[0];
        }

        public string[] GetDirectDependencies(string assetBundleName)
        {
            return new string[0];
        }

    }

}
