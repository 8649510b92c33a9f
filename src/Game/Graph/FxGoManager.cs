/*
 * Keeps one effect GameObject per resource name in a dictionary. ShowGeneralFx reuses a stored
 * effect by turning it off and on and handing it to the caller's callback. Otherwise it passes the
 * name and callback to the asset bundle loader. LoadGeneralFxCallback takes a loaded object and
 * records, parents and times it, or keeps the already stored object and destroys the new one.
 * Destroy, DestroyFxGos and SetActive work over the stored entries.
 */
using Game;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 特效物体 管理器
/// </summary>

namespace Game.Graph
{
    public class FxGoManager
    {
        /// <summary>
        /// Keyed by resource name; Add skips names that already have an object.
        /// </summary>
        protected Dictionary<string, UnityEngine.GameObject> m_attachment_fx_go_dict;

        public FxGoManager()
        {
            m_attachment_fx_go_dict = new Dictionary<string, GameObject>();
        }

        public Dictionary<string, UnityEngine.GameObject> FxGoDict
        {
            get { return m_attachment_fx_go_dict; }
        }

        public void ShowGeneralFx(string p_res_name, Action<string, UnityEngine.GameObject> p_callback)
        {
            var fx_go = GetFxGo(p_res_name);
            if (fx_go != null)
            {
                GameObjectHelper.ResetFxGameObject(fx_go);
                p_callback(p_res_name, fx_go);
                return;
            }

            // Nothing is recorded here; storing the loaded object is left to whatever the callback
            // does.
            UnityEngineHelper.LoadAssetBundleGo(p_res_name, p_callback);
        }

        public void LoadGeneralFxCallback(string p_res_name, GameObject p_fx_go, UnityEngine.GameObject p_parent_go)
        {
            if (p_fx_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }

            var fx_go = GetFxGo(p_res_name);
            if (fx_go == p_fx_go)
            {
                // 已经记录为当前的go时，直接重新装载
                p_fx_go.SetActive(false);
                p_fx_go.SetActive(true);
                return;
            }
            if (fx_go == null)
            {
                Add(p_res_name, p_fx_go);
                // Parenting happens after the object is recorded, and the local position is reset
                // so the effect sits at the parent's origin.
                p_fx_go.transform.parent = p_parent_go.transform;
                TransformHelper.ResetLocalPosition(p_fx_go);
                // Adds or reuses an AutoHideByTime component and gives it a five second wait.
                GameObjectHelper.AutoHideGoByTime(p_fx_go, 5f);
            }
            else
            {
                // 已存在，但不是当前go时，直接使用当前的go, 并销毁刚载入的go
                fx_go.SetActive(false);
                fx_go.SetActive(true);
                GameObjectHelper.DestroyGameObject(p_fx_go);
            }
        }

        public UnityEngine.GameObject GetFxGo(string p_fx_name)
        {
            UnityEngine.GameObject fx_go = null;
            // Returns null for unknown names, since TryGetValue sets the out value to default.
            TryGetValue(p_fx_name, out fx_go);
            return fx_go;
        }

        public void TryGetValue(string p_fx_name, out UnityEngine.GameObject p_go)
        {
            FxGoDict.TryGetValue(p_fx_name, out p_go);
        }

        public void Add(string p_res_name, GameObject p_go)
        {
            var fx_go = GetFxGo(p_res_name);
            if (fx_go != null)
            {
                LogHelper.LogWarnning("FxGo already added: " + p_res_name);
                return;
            }
            FxGoDict.Add(p_res_name, p_go);
        }

        public void Destroy(string p_res_name)
        {
            // Unknown names are ignored; the entry is removed before its object is destroyed.
            var fx_go = GetFxGo(p_res_name);
            if (fx_go != null)
            {
                FxGoDict.Remove(p_res_name);
                GameObjectHelper.DestroyGameObject(fx_go);
            }
        }

        public void DestroyFxGos()
        {
            foreach (var p in FxGoDict)
                GameObjectHelper.DestroyGameObject(p.Value);
            // Clear runs after the loop, because removing entries inside a foreach over the
            // dictionary would throw.
            FxGoDict.Clear();
        }

        public void SetActive(bool p_visible)
        {
            foreach (var p in FxGoDict)
                p.Value.SetActive(p_visible);
        }
    }
}
