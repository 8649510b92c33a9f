/*
 * View for the needle trap. The model follows the trap's triggered flag. The first visible call
 * plays the open clip, then loops the idle clip and spawns an opening effect. ShowFx plays a hurt
 * effect on the trap, registered with FxGoManager so repeat calls reset it. The opening effect is
 * not registered: it is only parented, positioned and hidden after 5 seconds, and FxGoManager
 * calls do not reach it.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace Game.Wonderland
{
    /// <summary>
    /// 针刺陷阱
    /// </summary>
    public class NeedleTrapAttachmentView : TrapAttachmentView
    {
        #region 动画名称

        public const String ANIM_NAME__OPEN = "s_pve_zhencixianjing_open";
        public const String ANIM_NAME__IDLE = "s_pve_zhencixianjing_on";

        #endregion

        public NeedleTrapAttachmentView(Game.Graph.IAttachment p_attachment)
            : base(p_attachment)
        {
        }

        protected override void SetAttachmentGoVisibility(bool p_visible)
        {
            //为了播放下落动画
            UpdateTrapVisibility();

            // An empty clip name marks the first show, which is when the opening clip and effect
            // start.
            if ( String.IsNullOrEmpty(CurPlayingAnimName) )
            {
                if (p_visible)
                {
                    PlayAnimation(ANIM_NAME__OPEN, WrapMode.Once, () =>
                    {
                        PlayAnimation(ANIM_NAME__IDLE, WrapMode.Loop, null);
                    });

                    // Loaded each time this branch runs; LoadTrapFxCallback keeps no reference to
                    // the object.
                    UnityEngineHelper.LoadAssetBundleGo("e_pve_zhencixianjing_open", LoadTrapFxCallback);
                }
                else
                {
                }
            }
            else
            {
                // While the trap's own clips are running nothing changes here; otherwise the
                // registered effects follow p_visible.
                if ( CurPlayingAnimName == ANIM_NAME__OPEN || CurPlayingAnimName == ANIM_NAME__IDLE )
                {
                }
                else
                {
                    FxGoManager.SetActive(p_visible);
                }
            }
        }

        public void ShowFx()
        {
            string t_fx_name = "e_h_pve_wanglu_hurt";
            // A hurt effect that was already loaded is found by name and reset to replay; only the
            // first trigger loads it.
            if (GetFxGo(t_fx_name) != null)
            {
                GameObjectHelper.ResetFxGameObject(GetFxGo(t_fx_name));
            }
            else
            {
                UnityEngineHelper.LoadAssetBundleGo(t_fx_name, LoadHurtFxCallback);
            }
        }

        private void LoadHurtFxCallback(String p_res_name, GameObject p_go)
        {
            if ( p_go == null )
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }

            // Registration is what lets GetFxGo find it on the next ShowFx.
            FxGoManager.Add(p_res_name, p_go);

            p_go.transform.parent = m_attachment_root_go.transform;
            TransformHelper.ResetLocalPosition(p_go);

            GameObjectHelper.AutoHideGoByTime(p_go, 5);
        }

        private void LoadTrapFxCallback(String p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }

            // Unlike the hurt effect, this object is not added to FxGoManager.
            p_go.transform.parent = m_attachment_root_go.transform;
            TransformHelper.ResetLocalPosition(p_go);

            GameObjectHelper.AutoHideGoByTime(p_go, 5);
        }
    }
}
