/*
 * Builds and drives the scene objects for one attachment. LoadModels creates a root object at the
 * owner node's position plus an offset and requests the model, name label, effect and keeper
 * models by path; each load callback parents its result under that root, or destroys the result if
 * the root is null by the time it runs. The root is the shared anchor for bubbles, effects and
 * labels, and Unload or Dispose clears it so later callbacks discard what they load. Showing an
 * interaction bubble records a type and parameters, and a click on the loaded bubble dispatches on
 * them, then deletes treasure-box attachments and plays a sound. Animation playback uses a tween
 * of the model to its own position only as a timer for the completion callback.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using System;

namespace Game.Graph
{
    public class AttachmentView : IDisposable
    {
        /// <summary>
        /// Seconds Animation.CrossFade takes to blend from the current clip into a newly requested
        /// one.
        /// </summary>
        public const float CROSS_FADE_TIME_SEC = 0.1f;
        protected GameObject m_attachment_root_go;
        protected GameObject m_attachment_model_go;
        protected GameObject m_attachment_name_go;
        /// <summary>
        /// Stays -1 until LoadModels runs; a negative template id means no objects are built.
        /// </summary>
        private int m_attachment_template_id = -1;
        protected FxGoManager m_fx_go_manager;
        /// <summary>
        /// XZ offset from the owner node's position, applied to the root's local position.
        /// </summary>
        private Vector2 m_node_offset_xz = Vector2.zero;
        protected GameObject m_attachment_interaction_bubble_go;
        protected GameObject m_attachment_task_guide_bubble_go;
        /// <summary>
        /// Meaning depends on m_bubble_type: a story id, a DefaultBubbleAction value or a trigger
        /// id; it is read back when the bubble is clicked.
        /// </summary>
        private int m_bubble_param = -1;
        /// <summary>
        /// Extra argument passed to panels opened by a default bubble action; only the
        /// DefaultAction overload of ShowInteractionBubble sets it.
        /// </summary>
        private object m_bubble_param_extend = -1;
        protected string m_cur_playing_anim_name = string.Empty;
        /// <summary>
        /// Model's up vector captured when the model loads; UpdateRotation turns the model around
        /// this axis.
        /// </summary>
        protected Vector3 m_model_up = Vector3.zero;
        private float m_rot_angle;
        /// <summary>
        /// Rotation given by LoadModels, kept apart from RotAngle, which can be changed through its
        /// setter.
        /// </summary>
        protected float m_config_rot_angle;

        private IAttachment m_attachment;
        private BubbleType m_bubble_type;
        /// <summary>
        /// When true, DefaultAction and Story clicks also destroy the bubble.
        /// </summary>
        private bool m_is_click_to_clear = false;
        private Action m_bubble_callback = null;

        public AttachmentView(IAttachment p_attachment)
        {
            m_attachment = p_attachment;
            m_fx_go_manager = new FxGoManager();
        }

        /// <summary>
        /// init transform
        /// </summary>
        public void LoadModels(int p_template_id, GameObject p_parent_go, Vector2 p_node_offset_xz, float p_rot)
        {
            m_attachment_template_id = p_template_id;
            m_node_offset_xz = p_node_offset_xz;

            // Rotation is recorded before the template check, so RotAngle is set even when no
            // model will be built.
            RotAngle = p_rot;
            m_config_rot_angle = p_rot;

            // Returns before the root exists, so later load callbacks, and UpdateGoName, would see
            // a null root.
            if (p_template_id < 0)
            {
                return;
            }

            GameObject parent = p_parent_go;

            m_attachment_root_go = new GameObject();
            // The root must exist before naming; the name is the attachment's description.
            UpdateGoName();
            m_attachment_root_go.transform.parent = parent.transform;
            TransformHelper.ResetLocalTransform(m_attachment_root_go);
            Vector2 node_postion = this.Attachment.OwnerNode.Position_XZ;
            // Root sits on the ground plane at the node's XZ plus the offset: node (3, 5) with
            // offset (1, -2) gives local (4, 0, 3).
            m_attachment_root_go.transform.localPosition = new Vector3(node_postion.x + m_node_offset_xz.x, 0, node_postion.y + m_node_offset_xz.y);

            string t_attachment_model_path = this.Attachment.OwnerNode.GraphManager.GetAttachmentTemplateModelPath(m_attachment_template_id);

            // An empty model path is logged and nothing is requested, so AttachmentModelGo stays
            // null and animation, rotation and visibility calls skip the model.
            if (t_attachment_model_path == string.Empty)
            {
                LogHelper.LogError("SceneObject must have model: " + m_attachment_template_id);
            }
            else
            {
                UnityEngineHelper.LoadAssetBundleGo(t_attachment_model_path, LoadModelCallback);
            }

            // Name labels are requested only for PVE graphs and only when a name path is
            // configured for this attachment id.
            if (this.Attachment.GraphManager.IsPVE())
            {
                string tAttachmentNamePath = this.Attachment.OwnerNode.GraphManager.GetAttachmentNamePath(this.Attachment.AttachmentId);
                if (!string.IsNullOrEmpty(tAttachmentNamePath))
                {
                    UnityEngineHelper.LoadAssetBundleGo(tAttachmentNamePath, LoadNameCallback);
                }
            }

            string tAttachmentFxPath = this.Attachment.OwnerNode.GraphManager.GetAttachmentTemplateFxPath(m_attachment_template_id);

            if (tAttachmentFxPath != string.Empty)
            {
                UnityEngineHelper.LoadAssetBundleGo(tAttachmentFxPath, LoadFxCallback);
            }

            LoadKeeperModel();
        }

        public void LoadKeeperModel()
        {
            // Keeper entries with no config are skipped; each model found is parented under the
            // root by LoadKeeperCallBack.
            for (int i = 0; i < this.Attachment.AttachmentKeeper.AttachmentObjectList.Count; i++)
            {
                TDStruct.WonderlandInstanceCfg info = this.Attachment.AttachmentKeeper.AttachmentObjectList[i].ExcelConfig;

                if (info != null)
                {
                    string t_attachment_model_path = this.Attachment.OwnerNode.GraphManager.GetAttachmentTemplateModelPath(info.TemplateId);

                    UnityEngineHelper.LoadAssetBundleGo(t_attachment_model_path, LoadKeeperCallBack);
                }
            }
        }

        protected virtual void LoadModelCallback(string p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }

            // A null root means the view was unloaded or disposed while loading, so the arrival is
            // destroyed instead of kept.
            if (m_attachment_root_go == null)
            {
                GameObject.Destroy(p_go);
                return;
            }

            m_attachment_model_go = p_go;

            p_go.transform.parent = m_attachment_root_go.transform;
            TransformHelper.ResetLocalPosition(p_go);

            // The up vector is read after parenting and resetting position but before
            // ResetRotation, and UpdateRotation later turns the model about it.
            m_model_up = p_go.transform.up;
            ResetRotation();
        }

        void LoadNameCallback(string p_res_name, GameObject p_go)
        {
            if (m_attachment_root_go == null)
            {
                GameObject.Destroy(p_go);
                return;
            }

            m_attachment_name_go = p_go;
            p_go.transform.SetParent(m_attachment_root_go.transform, false);
            // The label floats 2 units above the root, the same height used for keeper models and
            // both bubbles.
            p_go.transform.localPosition = new Vector3(0, 2, 0);
            TextMeshPro attachNameTM = p_go.GetComponent<TextMeshPro>();
            if (attachNameTM != null)
            {
                // The label text is the Name of the scene-instance config whose id equals this
                // attachment's id.
                TDStruct.SceneInstanceCfg instance_cfg = Singleton<SceneInstanceConfig>.instance.GetInfoById(this.Attachment.AttachmentId);
                attachNameTM.text = instance_cfg.Name;
            }
        }

        void LoadFxCallback(string p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }

            // After Dispose the effect manager is null, so a late effect is destroyed rather than
            // registered.
            if (FxGoManager == null || m_attachment_root_go == null)
            {
                GameObject.Destroy(p_go);
                return;
            }

            // Registration under the resource name is what lets GetFxGo and ShowGeneralFx find and
            // reuse it.
            FxGoManager.Add(p_res_name, p_go);
            p_go.transform.parent = m_attachment_root_go.transform;
            TransformHelper.ResetLocalPosition(p_go);
        }

        void LoadKeeperCallBack(string p_res_name, GameObject p_go)
        {
            if (m_attachment_root_go == null)
            {
                GameObject.Destroy(p_go);
                return;
            }

            p_go.transform.parent = m_attachment_root_go.transform;
            TransformHelper.ResetLocalPosition(p_go);
            p_go.transform.localPosition = new Vector3(0, 2, 0);
        }

        public void Unload()
        {
            // Destroying the root also removes objects parented under it, such as the model and
            // label; the root is nulled so pending load callbacks discard their results.
            GameObjectHelper.DestroyGameObject(m_attachment_root_go);
            m_attachment_root_go = null;

            // The effect manager itself is kept, so the view can load models again after Unload.
            FxGoManager.DestroyFxGos();

            GameObjectHelper.DestroyGameObject(m_attachment_interaction_bubble_go);
            m_attachment_interaction_bubble_go = null;

            GameObjectHelper.DestroyGameObject(m_attachment_task_guide_bubble_go);
            m_attachment_task_guide_bubble_go = null;
        }

        public void Dispose()
        {
            // Unlike Unload, Dispose drops the effect manager as well, so a late LoadFxCallback
            // destroys what it receives and a late LoadGeneralFxCallback returns without
            // registering it.
            if (FxGoManager != null)
            {
                FxGoManager.DestroyFxGos();
                FxGoManager = null;
            }

            if (m_attachment_model_go != null)
            {
                GameObject.Destroy(m_attachment_model_go);
                m_attachment_model_go = null;
            }

            if (m_attachment_name_go != null)
            {
                GameObject.Destroy(m_attachment_name_go);
                m_attachment_name_go = null;
            }

            if (m_attachment_root_go != null)
            {
                GameObject.Destroy(m_attachment_root_go);
                m_attachment_root_go = null;
            }

            if (m_attachment_interaction_bubble_go != null)
            {
                GameObject.Destroy(m_attachment_interaction_bubble_go);
                m_attachment_interaction_bubble_go = null;
            }

            if (m_attachment_task_guide_bubble_go != null)
            {
                GameObject.Destroy(m_attachment_task_guide_bubble_go);
                m_attachment_task_guide_bubble_go = null;
            }
        }

        public IAttachment Attachment
        {
            get { return m_attachment; }
        }

        public GameObject AttachmentRootGo
        {
            get { return m_attachment_root_go; }
        }

        public GameObject AttachmentModelGo
        {
            get { return m_attachment_model_go; }
        }

        public string CurPlayingAnimName
        {
            get { return m_cur_playing_anim_name; }
            set { m_cur_playing_anim_name = value; }
        }

        public Vector3 Position
        {
            get
            {
                if (m_attachment_root_go != null)
                {
                    return m_attachment_root_go.transform.position;
                }

                LogHelper.LogError("AttachmentView's go is null.");
                return Vector3.zero;
            }
        }

        public Vector2 NodeOffset_XZ
        {
            get { return m_node_offset_xz; }
        }

        public FxGoManager FxGoManager
        {
            get { return m_fx_go_manager; }
            set { m_fx_go_manager = value; }
        }

        public float RotAngle
        {
            get { return m_rot_angle; }
            set { m_rot_angle = value; }
        }

        public void ShowGeneralFx(string p_res_name, System.Action<string, GameObject> p_callback)
        {
            string tShowGo = p_res_name;

            // An effect already loaded under this name is reset and reused instead of loaded
            // again.
            if (GetFxGo(tShowGo) != null)
            {
                GameObjectHelper.ResetFxGameObject(GetFxGo(tShowGo));
            }
            else
            {
                // With a caller-supplied callback, that callback decides where the loaded object
                // goes; it is not registered here.
                UnityEngineHelper.LoadAssetBundleGo(tShowGo, p_callback);
            }
        }

        public void ShowGeneralFx(string p_res_name)
        {
            string tShowGo = p_res_name;

            if (GetFxGo(tShowGo) != null)
            {
                GameObjectHelper.ResetFxGameObject(GetFxGo(tShowGo));
            }
            else
            {
                UnityEngineHelper.LoadAssetBundleGo(tShowGo, LoadGeneralFxCallback);
            }
        }

        public void LoadGeneralFxCallback(string p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }

            // After Dispose this returns before the root check, so the loaded object is not
            // parented or registered.
            if (FxGoManager == null)
                return;

            if (m_attachment_root_go == null)
            {
                GameObject.Destroy(p_go);
                return;
            }

            FxGoManager.Add(p_res_name, p_go);

            p_go.transform.parent = m_attachment_root_go.transform;
            TransformHelper.ResetLocalPosition(p_go);

            // The effect hides itself after 5 seconds but stays registered, so the next
            // ShowGeneralFx with this name resets it instead of reloading.
            GameObjectHelper.AutoHideGoByTime(p_go, 5f);
        }

        public void PlayAnimation(string p_anim, WrapMode t_wrap_mode, TweenCallback callBack = null)
        {
            LogViewInfo(this.GetDescription() + " AttachmentView.PlayAnimation: " + p_anim);

            if (AttachmentModelGo == null)
            {
                LogHelper.LogWarnning("AttachmentModelGo is null.");
                return;
            }

            // The name stays recorded after the clip ends, so asking for the same clip again is
            // ignored until a different one is played or CurPlayingAnimName is changed.
            if (CurPlayingAnimName == p_anim)
            {
                LogViewInfo("Anim is the same.");
                return;
            }

            Animation animation = AttachmentModelGo.GetComponent<Animation>();
            if (animation == null)
            {
                LogHelper.Log("AttachmentView's animation is null: " + TransformHelper.GetHierarchyPath(AttachmentModelGo.transform));
                return;
            }
            AnimationState animationClip = animation[p_anim];

            if (animationClip == null)
            {
                LogHelper.LogError("Animation not exist: " + p_anim);
                return;
            }

            // The name is recorded only after the clip is found, so a missing clip leaves the
            // previous name in place.
            CurPlayingAnimName = p_anim;

            animation.CrossFade(p_anim, CROSS_FADE_TIME_SEC);
            animation.wrapMode = t_wrap_mode;

            if (AttachmentModelGo != null)
            {
                // Killing earlier tweens on the model without completing them drops any pending
                // completion callback from a previous PlayAnimation.
                AttachmentModelGo.transform.DOKill();
            }

            AnimationState animationState = animation[p_anim];
            if (animationState == null)
            {
                LogHelper.LogWarnning("AnimationState is null: " + p_anim);
                return;
            }

            // The tween moves the model to the position it already has, so nothing visibly moves;
            // it only waits the clip length before OnComplete fires. A clip of 1.5 seconds runs
            // the callback after 1.5 seconds.
            Tweener t_tweener = AttachmentModelGo.transform.DOLocalMove(AttachmentModelGo.transform.localPosition, animation[p_anim].length);

            t_tweener.SetEase(Ease.Linear);

            if (callBack != null)
            {
                t_tweener.OnComplete(callBack);
            }
        }

        public virtual void SetGoVisibility(bool p_visible)
        {
            SetAttachmentGoVisibility(p_visible);
            // Hiding destroys the interaction bubble; making the view visible again does not
            // recreate it.
            if (!p_visible)
            {
                this.HideInteractionBubble();
            }
        }

        protected virtual void SetAttachmentGoVisibility(bool p_visible)
        {
            FxGoManager.SetActive(p_visible);

            if (m_attachment_model_go != null)
            {
                m_attachment_model_go.SetActive(p_visible);
            }

            if (m_attachment_root_go != null)
            {
                m_attachment_root_go.SetActive(p_visible);
            }
        }

        public void ResetRotation()
        {
            if (m_attachment_model_go == null)
                return;

            // Resetting the local transform first makes the rotation absolute instead of adding to
            // whatever turn the model already had.
            TransformHelper.ResetLocalTransform(m_attachment_model_go);
            // RotateAround takes degrees, so RotAngle is in degrees about the model's own up axis.
            m_attachment_model_go.transform.RotateAround(m_attachment_model_go.transform.position, m_attachment_model_go.transform.up, RotAngle);
        }

        public void UpdateRotation(Vector3 p_target_world_pos)
        {
            if (m_attachment_model_go == null)
                return;

            // The target direction is measured from the model's XZ position at height 0.
            Vector2 attachment_position_2d = new Vector2(m_attachment_model_go.transform.position.x, m_attachment_model_go.transform.position.z);
            Vector3 attachment_position = new Vector3(attachment_position_2d.x, 0, attachment_position_2d.y);
            Vector3 relative_target_local_position = this.Attachment.GraphManager.LocalToGlobalDirection(p_target_world_pos - attachment_position);

            Vector3 cross_1st = Vector3.Cross(relative_target_local_position, m_model_up);
            // Up × (d × up) removes from direction d its part along the model's up, so the model
            // turns toward the target without tilting. With up (0,1,0) and d (3,4,0): d × up is
            // (0,0,3) and up × that is (3,0,0).
            Vector3 cross_2nd = Vector3.Cross(m_model_up, cross_1st);

            // LookAt replaces the rotation set by ResetRotation; RotAngle is not updated here.
            m_attachment_model_go.transform.LookAt(m_attachment_model_go.transform.position + cross_2nd, m_model_up);

            if (this.Attachment.GraphManager.IsPVE())
            {
                // In PVE the new facing is archived right away through PVEProxy.
                Game.PVE.PVEProxy.SaveAttachment(this.Attachment, true);
            }
        }

        public void ShowInteractionBubble_Story(string p_bubble_prefab_path, int p_story_id, bool p_is_click_to_clear)
        {
            // The old bubble is destroyed before the new one loads, so at most one interaction
            // bubble belongs to the view at a time.
            if (m_attachment_interaction_bubble_go != null)
            {
                GameObject.Destroy(m_attachment_interaction_bubble_go);
            }

            m_bubble_type = BubbleType.Story;
            m_bubble_param = p_story_id;
            m_is_click_to_clear = p_is_click_to_clear;

            UnityEngineHelper.LoadAssetBundleGo(p_bubble_prefab_path, LoadBubbleCallback);
        }

        public void ShowInteractionBubble_Callback(string p_bubble_prefab_path, Action p_bubble_callback)
        {
            if (m_attachment_interaction_bubble_go != null)
            {
                GameObject.Destroy(m_attachment_interaction_bubble_go);
            }

            // Only the type and callback change here; the click-to-clear flag keeps its previous
            // value, which the Callback branch never reads.
            m_bubble_type = BubbleType.Callback;
            m_bubble_callback = p_bubble_callback;

            UnityEngineHelper.LoadAssetBundleGo(p_bubble_prefab_path, LoadBubbleCallback);
        }

        public void ShowInteractionBubble(string p_bubble_prefab_path, DefaultBubbleAction p_default_action, object p_bubble_param_extend, bool p_is_click_to_clear)
        {
            if (m_attachment_interaction_bubble_go != null)
            {
                GameObject.Destroy(m_attachment_interaction_bubble_go);
            }

            m_bubble_type = BubbleType.DefaultAction;
            // The enum is stored as an int in the shared parameter field and cast back in
            // ExecuteBubbleDefaultAction.
            m_bubble_param = (int)p_default_action;
            m_bubble_param_extend = p_bubble_param_extend;
            m_is_click_to_clear = p_is_click_to_clear;

            UnityEngineHelper.LoadAssetBundleGo(p_bubble_prefab_path, LoadBubbleCallback);
        }

        public void ShowInteractionBubble(string p_bubble_prefab_path, int p_clicked_trigger)
        {
            if (m_attachment_interaction_bubble_go != null)
            {
                GameObject.Destroy(m_attachment_interaction_bubble_go);
            }

            m_bubble_type = BubbleType.Trigger;
            // Trigger bubbles keep the click-to-clear flag from earlier calls, but the Trigger
            // branch never reads it.
            m_bubble_param = p_clicked_trigger;

            UnityEngineHelper.LoadAssetBundleGo(p_bubble_prefab_path, LoadBubbleCallback);
        }

        void LoadBubbleCallback(string p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }

            if (m_attachment_root_go == null)
            {
                GameObject.Destroy(p_go);
                return;
            }

            m_attachment_interaction_bubble_go = p_go;
            p_go.transform.parent = m_attachment_root_go.transform;
            TransformHelper.ResetLocalPosition(p_go);
            p_go.transform.localPosition = new Vector3(0, 2, 0);
            p_go.layer = 13;

            EventHandler event_handler = p_go.AddComponent<EventHandler>();
            // Clicks on the bubble go to OnBubbleClickedEvent, which reads the type and parameters
            // stored when the bubble was shown.
            event_handler.SetClickedCallback(OnBubbleClickedEvent);

            // An interaction bubble replaces the task guide bubble, which would occupy the same
            // spot 2 units above the root.
            if (m_attachment_task_guide_bubble_go != null)
            {
                GameObject.Destroy(m_attachment_task_guide_bubble_go);
            }
        }

        public void OnBubbleClickedEvent(GameObject p_go)
        {
            LogHelper.LogWarnning("BubbleClicked: " + GetDescription() + " ==> " + m_bubble_type + ", " + m_bubble_param);

            Utility.AvoidClick();

            switch (m_bubble_type)
            {
                case BubbleType.DefaultAction:
                    ExecuteBubbleDefaultAction();
                    if (m_is_click_to_clear)
                    {
                        this.HideInteractionBubble();
                    }
                    break;
                case BubbleType.Story:
                    Proxy<GameStoryProxy>.Instance.StartStory(m_bubble_param);
                    if (m_is_click_to_clear)
                    {
                        this.HideInteractionBubble();
                    }
                    break;
                case BubbleType.Trigger:
                    // Trigger clicks pass the stored trigger id with TriggerType.none and leave
                    // the bubble in place.
                    Proxy<TriggerProxy>.Instance.CheckTrigger(m_bubble_param, TDStruct.TriggerType.none, null);
                    break;
                case BubbleType.Callback:
                    // Callback bubbles also stay after a click unless the callback removes them.
                    if (m_bubble_callback != null)
                    {
                        m_bubble_callback();
                    }
                    break;
                default:
                    LogHelper.LogError("Bubble type not defined: " + m_bubble_type);
                    break;
            }

            // Whatever the bubble type, clicking a treasure box's bubble removes the whole
            // attachment through the graph manager.
            switch (this.Attachment.InstanceType)
            {
                case Game.PVE.InstanceType.TreasureBox:
                    {
                        LogHelper.Log("TreasureBox.Bubble.Clicked, Now Delete TreasureBox.");
                        this.Attachment.GraphManager.DeleteAttachment(this.Attachment);
                    }
                    break;
            }

            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "pvesound08", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly, false, 0f, null, 0f);
        }

        void ExecuteBubbleDefaultAction()
        {
            DefaultBubbleAction t_default_action = (DefaultBubbleAction)m_bubble_param;

            switch (t_default_action)
            {
                case DefaultBubbleAction.OPEN_UI__TASK:
                    // Both task and message-box panels receive the stored extra parameter as their
                    // argument.
                    GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_story_task", true, null, m_bubble_param_extend));
                    break;
                case DefaultBubbleAction.OPEN_UI__TRIAL:
                    {
                        ui_trial_entry.OpenPanel(null, m_bubble_param_extend);
                    }
                    break;
                case DefaultBubbleAction.OPEN_UI__MESSAGEBOX:
                    GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_messagebox", false, null, m_bubble_param_extend));
                    break;
                case DefaultBubbleAction.OPEN_UI__WONDER_ENTRY:
                    {
                        ui_wonder_entry.OpenPanel(null, m_bubble_param_extend);
                    }
                    break;
                case DefaultBubbleAction.OPEN_UI__WORLDMAP:
                    {
                        // The area comes from the default section manager's chapter; the world map
                        // opens only if transfer is active in that area, otherwise a message box
                        // shows common message 1.
                        int currentArea = Proxy<WorldMapProxy>.Instance.GetSceneAreaID(this.Attachment.GraphManager.DefaultSectionManager.ChapterId);
                        if (Proxy<WorldMapProxy>.Instance.IsAreaTransferActivite(currentArea) == false)
                        {
                            GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_messagebox", false, null, Singleton<CommonMsgConfig>.instance.GetString(1)));
                        }
                        else
                        {
                            GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_worldmap", true, null, null));
                        }
                    }
                    break;
                default:
                    LogHelper.LogError("bubble has no default action: " + t_default_action);
                    break;
            }
        }

        public void HideInteractionBubble()
        {
            // Destroy leaves the field set, but Unity's overloaded equality reports a destroyed
            // object as null, so later checks treat the bubble as gone.
            if (m_attachment_interaction_bubble_go != null)
            {
                GameObject.Destroy(m_attachment_interaction_bubble_go);
            }
        }

        public void ShowTaskBubble()
        {
            // A task bubble that is already present, or whose load has already finished, is not
            // requested again.
            if (m_attachment_task_guide_bubble_go != null)
            {
                return;
            }

            UnityEngineHelper.LoadAssetBundleGo(PVE.PVEManager.Instance.GetTaskBubblePath(), LoadTaskBubbleCallback);
        }

        public void HideTaskBubble()
        {
            if (m_attachment_task_guide_bubble_go != null)
            {
                GameObject.Destroy(m_attachment_task_guide_bubble_go);
            }
        }

        void LoadTaskBubbleCallback(string p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }

            m_attachment_task_guide_bubble_go = p_go;
            // Unlike the other callbacks, this one parents without checking the root, so the root
            // must still exist when the task bubble arrives.
            p_go.transform.parent = m_attachment_root_go.transform;
            TransformHelper.ResetLocalPosition(p_go);
            p_go.transform.localPosition = new Vector3(0, 2, 0);
            p_go.layer = 13;
        }

        protected void LogViewInfo(string p_info)
        {
        }

        public string GetDescription()
        {
            return "Attachmentview ==> " + Attachment.GetDescription();
        }

        /// <summary>
        /// Needs a non-null root; LoadModels calls it right after creating one.
        /// </summary>
        public void UpdateGoName()
        {
            m_attachment_root_go.name = GetDescription();
        }

        protected GameObject GetFxGo(string p_fx_name)
        {
            // Callers treat a null result as meaning no effect is loaded under that name.
            GameObject t_fx_go = null;

            FxGoManager.TryGetValue(p_fx_name, out t_fx_go);

            return t_fx_go;
        }
    }
}
