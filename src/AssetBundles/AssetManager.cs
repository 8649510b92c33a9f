using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace AssetBundles
{
    /// <summary>
    /// Loads bundles and plain files (bytes, lua, textures) from the folder set by
    /// SetSourceAssetBundleURL, counting the users of each in m_LoadedAssetBundles. Bundles and
    /// files are read at once; each operation is updated once when made and then every frame by the
    /// component that Initialize adds, until its Update returns false.
    /// </summary>
    public class AssetManager : MonoBehaviour
    {
        private const string m_ManifestBundleName = "AssetBundles";

        public static Dictionary<string, LoadedWWW> m_LoadedAssetBundles = new Dictionary<string, LoadedWWW>();
        public static AssetBundleManifest AssetBundleManifestObject;

        private static string m_BaseURL = string.Empty;
        private static List<AssetLoadOperation> m_InProgressOperations = new List<AssetLoadOperation>();
        private static HashSet<string> m_ResidentResNames = new HashSet<string>();
        private static Dictionary<string, Shader> m_Shaders = new Dictionary<string, Shader>();
        private static Dictionary<string, Material> m_Materials = new Dictionary<string, Material>();

        public static void SetSourceAssetBundleURL(string url)
        {
            m_BaseURL = url;
        }

        /// <summary>
        /// Adds the updating component to go and loads the manifest of bundle dependencies.
        /// </summary>
        public static AssetLoadOperation Initialize(GameObject go)
        {
            if (go.GetComponent<AssetManager>() == null)
            {
                go.AddComponent<AssetManager>();
            }
            LoadAssetBundle(m_ManifestBundleName);
            return Track(new AssetBundleLoadManifestOperation(m_ManifestBundleName, "AssetBundleManifest", typeof(AssetBundleManifest)));
        }

        /// <summary>
        /// The entry of a loaded bundle, or null with error saying which file is missing.
        /// </summary>
        public static LoadedWWW GetLoadedAssetBundle(string assetBundleName, out string error)
        {
            LoadedWWW loaded;
            if (assetBundleName != null && m_LoadedAssetBundles.TryGetValue(assetBundleName, out loaded) && !loaded.m_isnormalres)
            {
                error = null;
                return loaded;
            }
            error = "asset bundle not loaded: " + Path.Combine(m_BaseURL, assetBundleName ?? string.Empty);
            return null;
        }

        /// <summary>
        /// Loads the bundle and its dependencies, each now used once more; UnloadAssetBundle gives
        /// that use back.
        /// </summary>
        public static AssetBundleLoadAssetOperationFull LoadAssetAsync(string assetBundleName, string assetName, System.Type type, bool loadAll)
        {
            LoadAssetBundle(assetBundleName);
            AssetBundleLoadAssetOperationFull operation = new AssetBundleLoadAssetOperationFull();
            operation.Init(assetBundleName, assetName, type, loadAll);
            return Track(operation);
        }

        public static AssetBundleLoadLevelOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive)
        {
            LoadAssetBundle(assetBundleName);
            AssetBundleLoadLevelOperation operation = new AssetBundleLoadLevelOperation();
            operation.Init(assetBundleName, levelName, isAdditive);
            return Track(operation);
        }

        /// <summary>
        /// Reads a plain file: bytes at the folder's root, lua under lua/. A texture is a blank
        /// placeholder named as asked. A missing bytes or lua file leaves the operation's m_loaded
        /// null.
        /// </summary>
        public static NormalResOperation LoadNormalAssetAsync(string name, EResType type)
        {
            LoadedWWW loaded;
            if (m_LoadedAssetBundles.TryGetValue(name, out loaded))
            {
                loaded.Retain();
            }
            else
            {
                NormalRes res = null;
                string path = Path.Combine(m_BaseURL, type == EResType.E_LUA ? Path.Combine("lua", name) : name);
                if (type == EResType.E_TEXTURE)
                {
                    Texture2D texture = new Texture2D(2, 2);
                    texture.name = name;
                    TextureRes textureRes = TextureRes.GetOne();
                    textureRes.Init(texture);
                    res = textureRes;
                }
                else if (File.Exists(path) && type == EResType.E_LUA)
                {
                    LuaRes luaRes = new LuaRes();
                    luaRes.Init(File.ReadAllBytes(path));
                    res = luaRes;
                }
                else if (File.Exists(path))
                {
                    BytesRes bytesRes = BytesRes.GetOne();
                    bytesRes.Init(File.ReadAllBytes(path));
                    res = bytesRes;
                }
                else
                {
                    Debug.LogError("resource not found: " + path);
                }
                if (res != null)
                {
                    loaded = LoadedWWW.Get();
                    loaded.Init(res, name, 1);
                    m_LoadedAssetBundles.Add(name, loaded);
                }
            }
            NormalResOperation operation = new NormalResOperation();
            operation.SetResName(name);
            return Track(operation);
        }

        /// <summary>
        /// Called once the caller has taken what it needs; the operation stops being updated.
        /// </summary>
        public static void Collect(AssetLoadOperation operation)
        {
            m_InProgressOperations.Remove(operation);
            operation.Reset();
        }

        /// <summary>
        /// Gives back one use of the bundle and of each dependency; at no uses left it is unloaded.
        /// Resident bundles are never unloaded. A nameless one (a plain Instantiate's clone of a
        /// loaded prefab) holds none.
        /// </summary>
        public static void UnloadAssetBundle(string assetBundleName, bool unloadAllLoadedObjects)
        {
            if (assetBundleName == null)
            {
                return;
            }
            foreach (string name in WithDependencies(assetBundleName))
            {
                LoadedWWW loaded;
                if (!m_ResidentResNames.Contains(name) && m_LoadedAssetBundles.TryGetValue(name, out loaded))
                {
                    loaded.AutoRelease(unloadAllLoadedObjects);
                }
            }
        }

        public static void UnloadNormalRes(string name)
        {
            LoadedWWW loaded;
            if (m_LoadedAssetBundles.TryGetValue(name, out loaded))
            {
                loaded.AutoRelease(false);
            }
        }

        /// <summary>
        /// One more use of a loaded bundle and of each dependency, matching a later
        /// UnloadAssetBundle.
        /// </summary>
        public static void AddRetainDependencies(string assetBundleName)
        {
            foreach (string name in WithDependencies(assetBundleName))
            {
                LoadedWWW loaded;
                if (m_LoadedAssetBundles.TryGetValue(name, out loaded))
                {
                    loaded.Retain();
                }
            }
        }

        public static void AddResidentResName(string assetBundleName)
        {
            m_ResidentResNames.Add(assetBundleName);
        }

        public static void KeepAllShader(Object[] objs)
        {
            foreach (Object obj in objs)
            {
                Shader shader = obj as Shader;
                if (shader != null)
                {
                    m_Shaders[shader.name] = shader;
                }
            }
        }

        /// <summary>
        /// A shader kept by KeepAllShader, else the engine's of that name.
        /// </summary>
        public static Shader GetShader(string shaderName)
        {
            Shader shader;
            if (!m_Shaders.TryGetValue(shaderName, out shader))
            {
                shader = Shader.Find(shaderName);
            }
            return shader;
        }

        /// <summary>
        /// One shared material per shader, made on first request; null when there is no such shader.
        /// </summary>
        public static Material GetMaterial(string shaderName)
        {
            Material material;
            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                Shader shader = GetShader(shaderName);
                if (shader == null)
                {
                    return null;
                }
                material = new Material(shader);
                m_Materials.Add(shaderName, material);
            }
            return material;
        }

        void Update()
        {
            for (int i = 0; i < m_InProgressOperations.Count;)
            {
                if (m_InProgressOperations[i].Update())
                {
                    i++;
                }
                else
                {
                    m_InProgressOperations.RemoveAt(i);
                }
            }
        }

        private static T Track<T>(T operation) where T : AssetLoadOperation
        {
            if (operation.Update())
            {
                m_InProgressOperations.Add(operation);
            }
            return operation;
        }

        private static void LoadAssetBundle(string assetBundleName)
        {
            foreach (string name in WithDependencies(assetBundleName))
            {
                LoadedWWW loaded;
                if (m_LoadedAssetBundles.TryGetValue(name, out loaded))
                {
                    loaded.Retain();
                }
                else
                {
                    loaded = LoadedWWW.Get();
                    loaded.Init(AssetBundle.LoadFromFile(Path.Combine(m_BaseURL, name)), name, 1);
                    m_LoadedAssetBundles.Add(name, loaded);
                }
            }
        }

        private static List<string> WithDependencies(string assetBundleName)
        {
            List<string> names = new List<string>();
            if (AssetBundleManifestObject != null)
            {
                names.AddRange(AssetBundleManifestObject.GetAllDependencies(assetBundleName));
            }
            names.Add(assetBundleName);
            return names;
        }
    }
}
