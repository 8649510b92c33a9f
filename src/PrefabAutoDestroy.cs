/*
 * Calls AssetManager to unload the bundle named in Assetboundname when this object is destroyed,
 * and Retain asks it to keep that bundle's dependencies.
 */
using AssetBundles;
using UnityEngine;


    class PrefabAutoDestroy : UnityEngine.MonoBehaviour {

        private string m_assetboundname;
        public string Assetboundname
        {
            get
            {
                return m_assetboundname;
            }

            set
            {
                m_assetboundname = value;
            }
        }
        void OnDestroy()
        {
            // The name must be set before destruction, because it is the only key passed to the
            // unload.
            AssetBundles.AssetManager.UnloadAssetBundle(m_assetboundname,true);
        }
        //过场动画保留依赖资源
        public void Retain()
        {
            AssetBundles.AssetManager.AddRetainDependencies(m_assetboundname);
        }
    }
