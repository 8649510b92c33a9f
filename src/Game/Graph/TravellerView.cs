/*
 * Owns the visual side of a traveller: a root GameObject created under a given parent, and a model
 * loaded from an asset bundle into that root. Init must run first, and the model only arrives
 * later through LoadCallback; until then animation and rotation calls log a warning and return.
 * PlayAnimation crossfades clips and uses a do-nothing DOTween move that lasts the clip's length
 * as a timer; when it completes, hurt and drop clips go back to the idle loop. UpdateAnimation
 * picks a looping clip from the traveller's state, and UpdateRotation turns the model toward a
 * point around the up axis it had when loaded.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Game.Graph
{
    public class TravellerView : IDisposable
    {
        /// <summary>
        /// Clip names passed to the model's Animation component; they must match clips in the
        /// loaded model.
        /// </summary>
        public const string ANIM_NAME__IDLE = "c_h_pve_wanglu_idle";
        public const string ANIM_NAME__WALK = "c_h_pve_wanglu_move";
        public const string ANIM_NAME__RUN = "c_h_pve_wanglu_run";
        public const string ANIM_NAME__HURT = "c_h_pve_wanglu_hurt";
        public const string ANIM_NAME__DROP = "c_h_pve_wanglu_drop";
        public const string ANIM_NAME__DIE = "c_h_pve_wanglu_die";
        public const string ANIM_NAME__PORTAL = "c_h_pve_wanglu_go";
        public const string ANIM_NAME__DIZZIED = "c_h_pve_wanglu_xuanyun";
        public const string ANIM_NAME__DROP_GOLD = "c_h_pve_wanglu_jiedaojinbi";
        public const string ANIM_NAME__DROP_STONE = "c_h_pve_wanglu_duobishitou";
        /// <summary>
        /// Blend time in seconds used by CrossFade in PlayAnimation.
        /// </summary>
        public const float CROSS_FADE_TIME_SEC = 0.1f;

        public TravellerView(ITraveller p_traveller)
        {
            m_traveller = p_traveller;
        }

        public void Init(GameObject p_parent_go)
        {
            // The root is named through GetDescription, which reads the traveller's NodeId, so the
            // traveller must be set before Init.
            m_traveller_root_go = new GameObject(this.GetDescription());
            m_traveller_root_go.transform.parent = p_parent_go.transform;
            TransformHelper.ResetLocalTransform(m_traveller_root_go);

            // Loading does not finish inside Init; TravellerModelGo stays null until LoadCallback
            // runs.
            UnityEngineHelper.LoadAssetBundleGo("c_h_pve_wanglu", LoadCallback);
        }

        void LoadCallback(string p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }

            // From here on the model guards in PlayAnimation, UpdateRotation and UpdateAnimation
            // pass.
            m_traveller_model_go = p_go;

            p_go.transform.parent = m_traveller_root_go.transform;
            TransformHelper.ResetLocalPosition(p_go);

            // Captured once at load; every later UpdateRotation uses it as the fixed axis to turn
            // around.
            m_model_up = p_go.transform.up;
            // Aims at a point one unit behind the model along world forward, which gives the model
            // its first heading.
            UpdateRotation(m_traveller_model_go.transform.position - Vector3.forward);
        }

        /// <summary>
        /// Destroys the model, then the root. Clearing m_traveller means GetDescription,
        /// UpdateRotation and UpdateAnimation can no longer be used after this.
        /// </summary>
        public void Dispose()
        {
            if (m_traveller_model_go != null)
            {
                UnityEngine.Object.Destroy(m_traveller_model_go);
            }

            if (m_traveller_root_go != null)
            {
                UnityEngine.Object.Destroy(m_traveller_root_go);
            }

            m_traveller = null;
        }

        //////////////////////////////////////////
        // Variables.
        //////////////////////////////////////////

        protected ITraveller m_traveller = null;
        protected GameObject m_traveller_root_go = null;
        protected GameObject m_traveller_model_go = null;
        /// <summary>
        /// Name of the last clip started by PlayAnimation; UpdateAnimation plays clips without
        /// changing it.
        /// </summary>
        protected String m_cur_playing_anim_name = String.Empty;
        protected Vector2 m_node_offset_xz = Vector2.zero;
        protected Vector3 m_model_up = Vector3.zero;

        public ITraveller Traveller
        {
            get { return m_traveller; }
        }

        public GameObject TravellerRootGo
        {
            get { return m_traveller_root_go; }
        }

        public GameObject TravellerModelGo
        {
            get { return m_traveller_model_go; }
        }

        protected String CurPlayingAnimName
        {
            get { return m_cur_playing_anim_name; }
            set { this.m_cur_playing_anim_name = value; }
        }

        public Vector2 NodeOffset_XZ
        {
            get { return m_node_offset_xz; }
            set { this.m_node_offset_xz = value; }
        }

        /// <summary>
        /// World position of the root, or zero with a warning before Init has run.
        /// </summary>
        public Vector3 Position
        {
            get
            {
                if (m_traveller_root_go == null)
                {
                    LogHelper.LogWarnning("Char.Model.Go is null.");
                    return Vector3.zero;
                }

                return m_traveller_root_go.transform.position;
            }
        }

        //////////////////////////////////////////
        // Functions
        //////////////////////////////////////////

        #region Functions

        public void PlayAnimation(String p_anim_name, WrapMode t_wrap_mode)
        {
            LogViewInfo("TravellerView.PlayAnimation: " + p_anim_name);
            if (this.TravellerModelGo == null)
            {
                LogHelper.LogWarnning("TravellerModelGo is null.");
                return;
            }

            // A request for the clip already marked as playing is ignored, so a hurt clip cannot
            // restart while it is still the current name.
            if (this.CurPlayingAnimName == p_anim_name)
            {
                LogViewInfo("Anim is the same.");
                return;
            }

            Animation t_animation = this.TravellerModelGo.GetComponent<Animation>();
            if (t_animation == null)
            {
                LogHelper.Log("TravellerView's animation is null: " +
                              TransformHelper.GetHierarchyPath(this.TravellerModelGo.transform));
                return;
            }

            // The name is stored before the clip's state is checked, so an unknown clip name still
            // becomes CurPlayingAnimName.
            this.CurPlayingAnimName = p_anim_name;
            t_animation.CrossFade(p_anim_name, CROSS_FADE_TIME_SEC);
            t_animation.wrapMode = t_wrap_mode;

            if (this.TravellerModelGo != null)
            {
                // Killing the model's tweens cancels the previous clip's timer, so its completion
                // cannot switch away from the new clip.
                this.TravellerModelGo.transform.DOKill(false);
            }

            AnimationState t_state = t_animation[p_anim_name];
            if (t_state == null)
            {
                LogHelper.LogWarnning("AnimationState is null: " + p_anim_name);
                return;
            }

            // Tweening the model to its own local position moves nothing and only waits out the
            // clip. For example, a 0.8 s hurt clip calls DOTweenComplete after 0.8 s.
            Tweener t_tweener = this.TravellerModelGo.transform.DOLocalMove(this.TravellerModelGo.transform.localPosition, t_animation[p_anim_name].length);
            t_tweener.SetEase(DG.Tweening.Ease.Linear).OnComplete(new TweenCallback(DOTweenComplete));
        }

        /// <summary>
        /// Hurt and drop go back to the idle loop when their timer ends; any other clip keeps
        /// playing.
        /// </summary>
        protected virtual void DOTweenComplete()
        {
            if (this.CurPlayingAnimName == ANIM_NAME__HURT ||
                this.CurPlayingAnimName == ANIM_NAME__DROP)
            {
                PlayAnimation(ANIM_NAME__IDLE, WrapMode.Loop);
            }
            else if (this.CurPlayingAnimName == ANIM_NAME__DIE)
            {
            }
        }

        /// <summary>
        /// Takes the direction from the model's XZ position (height zero) to the target and
        /// converts it through the graph manager. The two cross products give up × (d × up), which
        /// keeps only the part of d perpendicular to m_model_up, so LookAt turns the model around
        /// its up axis without tilting it.
        /// </summary>
        public void UpdateRotation(Vector3 p_target_world_pos)
        {
            if (this.TravellerModelGo == null)
            {
                LogHelper.LogWarnning("TravellerModelGo is null.");
                return;
            }

            Vector2 t_cur_pos_xz = new Vector2(m_traveller_model_go.transform.position.x,
                m_traveller_model_go.transform.position.z);
            Vector3 t_model_pos_xyz = new Vector3(t_cur_pos_xz.x, 0, t_cur_pos_xz.y);
            Vector3 t_target_direction_local = this.Traveller.GraphManager.LocalToGlobalDirection(p_target_world_pos - t_model_pos_xyz);
            Vector3 t_tangent = Vector3.Cross(t_target_direction_local, this.m_model_up);
            Vector3 t_result = Vector3.Cross(this.m_model_up, t_tangent);
            this.m_traveller_model_go.transform.LookAt(this.m_traveller_model_go.transform.position + t_result, this.m_model_up);
        }

        /// <summary>
        /// Plays the clip for the traveller's state at once, with no crossfade, and always sets
        /// looping. For an unknown state it keeps the current clip but still switches it to
        /// looping.
        /// </summary>
        public void UpdateAnimation()
        {
            if (this.TravellerModelGo == null)
            {
                LogHelper.LogWarnning("TravellerModelGo is null.");
                return;
            }

            Animation t_animation = m_traveller_model_go.GetComponent<Animation>();
            if (t_animation == null)
            {
                return;
            }

            switch (this.Traveller.TravellerState)
            {
                case TravellerState.Idle:
                    t_animation.Play(ANIM_NAME__IDLE);
                    break;
                case TravellerState.Walking:
                    t_animation.Play(ANIM_NAME__WALK);
                    break;
                case TravellerState.Running:
                    t_animation.Play(ANIM_NAME__RUN);
                    break;
                case TravellerState.Portaling:
                    t_animation.Play(ANIM_NAME__PORTAL);
                    break;
                default:
                    LogHelper.LogWarnning("Traveller.UpdateAnimation ==> Anim.Not.Exist: " +
                                          this.Traveller.TravellerState);
                    break;
            }

            t_animation.wrapMode = WrapMode.Loop;
        }

        public virtual String GetDescription()
        {
            return "TravellerView ==> " + this.Traveller.NodeId;
        }

        //////////////////////////////////////////
        // Debug
        //////////////////////////////////////////

        protected void LogViewInfo(string p_info)
        {
            LogHelper.Log(p_info);
        }

        #endregion
    }
}
