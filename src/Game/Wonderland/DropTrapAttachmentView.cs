/*
 * Drives the drop trap's look on the map. The model is shown only after the trap has fired, and
 * the first visible call plays the open clip once and then loops the idle clip.
 * SetAttachmentGoVisibility handles visibility changes. ShowFx replays a one-off effect, loading
 * it through LoadTrapFxCallback the first time; that callback registers it with FxGoManager so
 * later calls find it by name.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace Game.Wonderland
{
    /// <summary>
    /// 下落陷阱
    /// </summary>
    public class DropTrapAttachmentView : TrapAttachmentView
    {
        #region 动画名称

        public const String ANIM_NAME__OPEN = "s_pve_zhuiluoxianjing_open";
        public const String ANIM_NAME__IDLE = "s_pve_zhuiluoxianjing_on";

        #endregion

        public DropTrapAttachmentView(Game.Graph.IAttachment p_attachment)
            : base(p_attachment)
        {
        }

        /// <summary>
        /// The model's visibility follows the trap's triggered flag first, whatever p_visible is;
        /// the branches below only pick the clip or effect work.
        /// </summary>
        protected override void SetAttachmentGoVisibility(bool p_visible)
        {
            //为了播放下落动画
            UpdateTrapVisibility();

            // An empty current clip name means nothing has played yet, so this is the first time
            // the trap is shown.
            if (String.IsNullOrEmpty(CurPlayingAnimName))
            {
                if (p_visible)
                {
                    // The idle loop is chained in the completion callback, so it starts only after
                    // the one-shot open clip ends.
                    PlayAnimation(ANIM_NAME__OPEN, WrapMode.Once, () =>
                    {
                        PlayAnimation(ANIM_NAME__IDLE, WrapMode.Loop, null);
                    });
                }
                else
                {
                }
            }
            else
            {
                // While the trap's own clips are running, a visible call clears the effect objects
                // held by FxGoManager; under any other clip name those effects are switched with
                // p_visible.
                if (CurPlayingAnimName == ANIM_NAME__OPEN || CurPlayingAnimName == ANIM_NAME__IDLE)
                {
                    if (p_visible)
                    {
                        FxGoManager.DestroyFxGos();
                    }
                    else
                    {
                    }
                }
                else
                {
                    FxGoManager.SetActive(p_visible);
                }
            }
        }

        public void ShowFx()
        {
            string t_fx_name = "e_pve_zhuiluoxianjing_open";
            // An effect that was already loaded is found by name and reset so it plays again; only
            // the first call loads the asset bundle.
            if (GetFxGo(t_fx_name) != null)
            {
                GameObjectHelper.ResetFxGameObject(GetFxGo(t_fx_name));
            }
            else
            {
                UnityEngineHelper.LoadAssetBundleGo(t_fx_name, LoadTrapFxCallback);
            }
        }

        /// <summary>
        /// Runs when the asynchronous load finishes; a null object means the load failed and
        /// nothing is registered.
        /// </summary>
        private void LoadTrapFxCallback(String p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }

            // Registering under the resource name is what lets GetFxGo find this object on the
            // next ShowFx.
            FxGoManager.Add(p_res_name, p_go);

            p_go.transform.parent = m_attachment_root_go.transform;
            TransformHelper.ResetLocalPosition(p_go);

            // Scheduled to hide after 5 seconds while staying registered, so ShowFx can reset it
            // later.
            GameObjectHelper.AutoHideGoByTime(p_go, 5f);
        }
    }
}
