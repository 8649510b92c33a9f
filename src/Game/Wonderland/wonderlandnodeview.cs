/*
 * Shows a wonderland node as a stone model that opens and closes with animation. The walkable-node
 * asset fills the normal model slot, and LoadStoneModel separately loads the stone under the view
 * root. UpdateNodeView turns the node's visibility and state into a visible flag and a highlight
 * flag. SetVisible hides the normal model's children and moves the stone between looping on/off
 * clips by way of one-shot open/close clips. PlayAnimation records the current clip name and
 * starts a tween lasting the clip's length, whose completion, DOTweenComplete, turns open into on
 * and close into off.
 */
using Game.Graph;
using UnityEngine;
using DG.Tweening;

namespace Game.Wonderland
{
    public class WonderlandNodeView : NodeView
    {
        /// <summary>
        /// ON and OFF are looped resting clips; OPEN and CLOSE are the one-shot transitions between
        /// them.
        /// </summary>
        public const string STONE_ANIM_NAME__ON = "s_mj_fengyinshi_onkeep";
        public const string STONE_ANIM_NAME__OFF = "s_mj_fengyinshi_offkeep";
        public const string STONE_ANIM_NAME__OPEN = "s_mj_fengyinshi_on";
        public const string STONE_ANIM_NAME__CLOSE = "s_mj_fengyinshi_off";

        public const float CROSS_FADE_TIME_SEC = 0.1f;

        protected GameObject m_stone_model_go = null;
        protected bool m_is_high_light = false;
        /// <summary>
        /// Empty until the first clip plays, which makes SetVisible jump straight to a resting loop
        /// instead of a transition.
        /// </summary>
        protected string m_cur_playing_anim_name = string.Empty;

        #region ----------构造 & 析构----------
        public WonderlandNodeView(INode p_node)
            : base(p_node)
        {
        }
        #endregion

        #region ----------模型 - 加载----------

        protected override void LoadNodeModels()
        {
            UnityEngineHelper.LoadAssetBundleGo("s_mijing_xingzoudian", LoadNodeModelCallback);
        }
        /// <summary>
        /// A failed load is only logged; if the view has no root object by the time the asset
        /// arrives, the object is destroyed rather than kept.
        /// </summary>
        private void LoadNodeModelCallback(string p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }

            if (RootGo == null)
            {
                GameObjectHelper.DestroyGameObject(p_go);
                return;
            }

            m_node_model_normal_go = p_go;

            Node.InitModel(p_go, 3f);
            Node.UpdateNodeAppearance();
        }

        public void LoadStoneModel()
        {
            UnityEngineHelper.LoadAssetBundleGo("s_mj_fengyinshi", LoadStoneModelCallback);
        }
        private void LoadStoneModelCallback(string p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }

            if (RootGo == null)
            {
                GameObjectHelper.DestroyGameObject(p_go);
                return;
            }

            m_stone_model_go = p_go;
            // The Animation component starts disabled; SetVisible enables it again whenever the
            // stone is shown.
            Animation animation = p_go.GetComponent<Animation>();
            animation.enabled = false;

            // 开始各种初始化
            p_go.transform.parent = RootGo.transform;
            // Parented under the view root and reset to the local origin, so the stone sits on the
            // node.
            TransformHelper.ResetLocalPosition(p_go);

            Node.UpdateNodeAppearance();
        }

        #endregion

        protected string CurPlayingAnimName 
        { 
            get { return m_cur_playing_anim_name; } 
            set { m_cur_playing_anim_name = value; } 
        }

        protected GameObject StoneModelGo { get { return m_stone_model_go; } }
        protected bool IsHighLight { get { return m_is_high_light; } set { m_is_high_light = value; } }

        /// <summary>
        /// The node is shown unless it is not self-visible or has an unexpected state, and it is
        /// highlighted only when Focused. For example, a self-visible Locked node is shown without
        /// highlight, while a node that is not self-visible is hidden whatever its state.
        /// </summary>
        public override void UpdateNodeView()
        {
            bool t_visibility = false;
            IsHighLight = false;

            if (!Node.SelfVisibility)
            {
                t_visibility = false;
                IsHighLight = false;
            }
            else
            {
                switch (Node.NodeState)
                {
                    case NodeState.Normal:
                        t_visibility = true;
                        IsHighLight = false;
                        break;
                    case NodeState.Focused:
                        t_visibility = true;
                        IsHighLight = true;
                        break;
                    case NodeState.Locked:
                        t_visibility = true;
                        IsHighLight = false;
                        break;
                    case NodeState.UnKnown:
                        t_visibility = true;
                        IsHighLight = false;
                        break;
                    default:
                        LogHelper.LogError("NodeState Error: " + Node.NodeState);
                        break;
                }
            }

            if (t_visibility)
            {
                SetVisible(true);
            }
            else
            {
                SetVisible(false);
            }
        }

        /// <summary>
        /// Does nothing until the stone has loaded. Each call deactivates all children of the
        /// normal model, so only the stone represents the node.
        /// </summary>
        protected void SetVisible(bool p_visible)
        {
            if (StoneModelGo == null)
            {
                return;
            }

            GameObjectHelper.UpdateChild(NormalGo, delegate(GameObject t_child)
            {
                t_child.SetActive(false);
            });

            StoneModelGo.SetActive(p_visible);
            if (p_visible)
            {
                // 否则会出现子节点播不了动画的问题。
                Animation spider_animation = StoneModelGo.GetComponent<Animation>();
                if (spider_animation != null)
                    spider_animation.enabled = true;
            }

            // With no clip played yet, the stone goes straight to the matching resting loop, with
            // no transition and no sound.
            if (string.IsNullOrEmpty(CurPlayingAnimName))
            {
                // 默认动画片段
                if (p_visible)
                {
                    LogViewInfo("Node.init on");
                    PlayAnimation(STONE_ANIM_NAME__ON, WrapMode.Loop);
                }
                else
                {
                    LogViewInfo("Node.init off");
                    PlayAnimation(STONE_ANIM_NAME__OFF, WrapMode.Loop);
                }

                return;
            }

            // A change of visibility starts a transition: an off or closing stone that is shown
            // plays the open sound and the open clip, and an on or opening stone that is hidden
            // plays the close clip. Otherwise the current clip continues.
            if (CurPlayingAnimName == STONE_ANIM_NAME__CLOSE || CurPlayingAnimName == STONE_ANIM_NAME__OFF)
            {
                // 正在播放 [关闭/Off] 动画
                if (p_visible)
                {
                    LogViewInfo("Node close/off ==> open");
                    AudioManager.Instance.PlayAudioFilter(AudioManager.AudioType.eCommon, "wondersound01", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly, false);

                    PlayAnimation(STONE_ANIM_NAME__OPEN, WrapMode.Once);
                }
                else
                {
                    // 继续保持 off
                }
            }
            else if (CurPlayingAnimName == STONE_ANIM_NAME__OPEN || CurPlayingAnimName == STONE_ANIM_NAME__ON)
            {
                // 正在播放 [打开/On] 动画
                if (p_visible)
                {
                    // 继续保持 on
                }
                else
                {
                    LogViewInfo("Node open/on ==> close");
                    PlayAnimation(STONE_ANIM_NAME__CLOSE, WrapMode.Once);
                }
            }
        }

        /// <summary>
        /// Returns early when the stone is missing, the clip is already current, or there is no
        /// Animation component; the same-name check keeps repeated calls from restarting a loop and
        /// its tween.
        /// </summary>
        protected void PlayAnimation(string p_anim_name, WrapMode t_wrap_mode)
        {
            LogViewInfo(GetDescription() + " WonderlandNodeView.PlayAnimation: " + p_anim_name + ", " + t_wrap_mode);

            if (StoneModelGo == null)
            {
                LogHelper.LogWarnning("StoneModelGo is null.");
                return;
            }

            if (CurPlayingAnimName == p_anim_name)
            {
                // Animation already_playing.
                LogViewInfo("Anim is the same.");
                return;
            }

            Animation animation = StoneModelGo.GetComponent<Animation>();
            if (animation == null)
            {
                LogHelper.Log("WonderlandNodeView's animation is null: " + TransformHelper.GetHierarchyPath(NormalGo.transform));
                return;
            }

            #region ++ Anim ++

            // 播放 [打开/关闭] 动画。
            CurPlayingAnimName = p_anim_name;
            // Loop is used for resting clips and Once for transitions.
            animation.CrossFade(p_anim_name, CROSS_FADE_TIME_SEC);
            animation.wrapMode = t_wrap_mode;

            #endregion

            #region ++ Tween ++

            // Kills the earlier tween without completing it, so a replaced clip's completion
            // callback never fires.
            if(StoneModelGo != null)
                StoneModelGo.transform.DOKill(false);

            AnimationState state = animation[p_anim_name];
            // Without a state the clip still plays, but no timer tween starts, so nothing chains
            // to the next clip.
            if (state == null)
            {
                LogHelper.LogWarnning("AnimationState is null: " + p_anim_name);
                return;
            }

            // Moves the stone to its current position, so it stays still; the tween only acts as a
            // timer. For example, a 1.5 s open clip completes after 1.5 s and then switches to the
            // on loop.
            Tweener tt2 = StoneModelGo.transform.DOLocalMove(StoneModelGo.transform.localPosition, animation[p_anim_name].length);
            tt2.SetEase(Ease.Linear);
            tt2.OnComplete(DOTweenComplete);

            #endregion
        }

        /// <summary>
        /// Resting clips chain to nothing; only OPEN and CLOSE lead on to their loops.
        /// </summary>
        protected void DOTweenComplete()
        {
            if (CurPlayingAnimName == STONE_ANIM_NAME__OPEN)
            {
                LogViewInfo("node open ==> on");
                PlayAnimation(STONE_ANIM_NAME__ON, WrapMode.Loop);
            }
            else if (CurPlayingAnimName == STONE_ANIM_NAME__CLOSE)
            {
                LogViewInfo("node close ==> off");
                PlayAnimation(STONE_ANIM_NAME__OFF, WrapMode.Loop);
            }
        }

        protected void LogViewInfo(string p_info)
        {
            if (Node.NodeId != 1003)
            {
                return;
            }
        }

        public string GetDescription()
        {
            return Node.GetDescription();
        }
    }
}
