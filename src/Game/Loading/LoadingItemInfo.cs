/*
 * Describes one item to load or unload: an asset bundle name, an asset name inside it, an asset
 * type, and an additive flag the caller may set. The one-name constructor uses that name for both
 * the bundle and the asset, and Unload releases the bundle by its name.
 */
using System;
using AssetBundles;

namespace Game.Loading
{
    public class LoadingItemInfo : ILoadingItemInfo
    {
        public LoadingItemInfo(string p_ab_asset_name, LoadingAssetType p_asset_type = LoadingAssetType.NotDefined)
            : this(p_ab_asset_name, p_ab_asset_name, p_asset_type)
        {
        }

        public LoadingItemInfo(string p_ab_name, string p_asset_name, LoadingAssetType p_asset_type)
        {
            m_ab_name = p_ab_name;
            m_asset_name = p_asset_name;
            m_asset_type = p_asset_type;
        }

        protected string m_ab_name = String.Empty;
        protected string m_asset_name = String.Empty;
        protected LoadingAssetType m_asset_type = LoadingAssetType.NotDefined;
        protected bool m_is_additive = false;

        public String ABName
        {
            get { return m_ab_name; }
        }

        public String AssetName
        {
            get { return m_asset_name; }
        }

        public LoadingAssetType AssetType
        {
            get { return m_asset_type; }
        }

        public bool IsAdditive
        {
            get { return m_is_additive; }
            set { m_is_additive = value; }
        }

        public void Unload()
        {
            AssetManager.UnloadAssetBundle(this.ABName, true);
        }

        /// <summary>
        /// Joins type, bundle and asset; for example, a UI_Prefab item built from "ui_main_menu"
        /// gives "UI_Prefab - ui_main_menu - ui_main_menu".
        /// </summary>
        public String GetDescription()
        {
            return this.AssetType + " - " + ABName + " - " + AssetName;
        }
    }
}
