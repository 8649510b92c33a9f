/*
 * Models an object placed on a node of a graph: it holds its ids, its initial placement, a keeper,
 * trigger lists, and a view that loads and shows its models. The life cycle is: construct, call
 * Init, apply the chainable setters, call CreateView, and finally call Dispose or Unload. Story
 * movement finds a node path and tweens to one node at a time. Each tween's completion updates
 * NodeId, saves the attachment, drops that node and starts the next tween; an empty path ends in
 * Stop. Traveller events act only on the attachment's own node, send a notification, and then run
 * triggers through TriggerProxy in a fixed order: own list, branch task, global list, then the
 * single global id gated by mask bits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TDStruct;
using Game.PVE;
using UnityEngine;
using DG.Tweening;

namespace Game.Graph
{
    public class Attachment : IAttachment, IDisposable
    {
        // ======= Runtime data =========================================
        // Owner graph manager.
        protected IGraphManager m_graph_manager;

        // View of this attachment.
        protected AttachmentView m_attachment_view;

        // Type of attachment.
        private AttachmentType m_attachment_type;

        // Keeper.
        protected IAttachmentKeeper m_attachment_keeper;

        // State.
        protected AttachmentState m_attachment_state;

        // Moving path.
        protected List<INode> m_moving_path;

        // InstanceId
        private int m_attachment_id = -1;

        // Template id of the model/prefab.
        private int m_attachment_template_id = -1;

        // Owner node id.
        private int m_node_id = -1;

        
        // Visibility.
        protected bool m_self_visibility = true;

        // OnStopped event trigger priority
        protected int m_on_stpped_priority = 99;

        // ======= Configuration data ===================================
        // Data from config.

        // Global trigger id.
        // Who's trigger id is not in the currentTriggerList,
        // then we will check global trigger.
        // This var stored in the data as GlobalTriggerID.
        private int m_global_trigger_id = -1;

        // Trigger Bits, zero bits is enter dot while
        // second bits is leave dot.
        // Leave dot need this param to check trigger.
        private int m_global_trigger_mask = -1;

        // Story move run anim name.
        protected string m_story_move_anim_name = string.Empty;

        // Visibility.
        protected bool m_config_initial_visibility = true;

        // Instance type.
        protected InstanceType m_config_instance_type = InstanceType.DEFAULT;

        // ======= Init data ============================================ 
        protected int m_init__template_id = -1;
        /// <summary>
        /// Init stores its x and y coordinates here as an x/z offset. CreateView passes the offset
        /// to the view's LoadModels.
        /// </summary>
        protected Vector2 m_init__offset_xz = Vector2.zero;
        /// <summary>
        /// Rotation passed to LoadModels together with the offset.
        /// </summary>
        public float m_init__rot = 0f;


        // ======= Abstract Interface Implement ==========================
        public Attachment(IGraphManager p_graph_manager, int p_attachment_type)
        {
            // The owner.
            m_graph_manager = p_graph_manager;

            // Type of attachments, like npc or so.
            m_attachment_type = (AttachmentType)p_attachment_type;

            // Extend functions..
            m_attachment_keeper = new AttachmentKeeper(p_graph_manager);
        }


        /// <summary>
        /// Factory hook for subclasses that need a different view. CreateView calls it only when no
        /// view exists yet.
        /// </summary>
        protected virtual AttachmentView CreateAttachmentView()
        {
            return new AttachmentView(this);
        }

        // Init.
        public void Init(int p_object_id, int p_template_id, int p_node_id, float p_coord_x, float p_coord_y, float p_rot)
        {
            // The template id is kept twice: m_attachment_template_id feeds GetDescription, and
            // m_init__template_id is the model that CreateView loads.
            m_attachment_id = p_object_id;
            m_attachment_template_id = p_template_id;
            m_node_id = p_node_id;

            // Init
            m_init__template_id = p_template_id;
            m_init__offset_xz = new Vector2(p_coord_x, p_coord_y);
            m_init__rot = p_rot;
        }

        // Instnace Type.
        public IAttachment SetInstanceType(InstanceType p_instance_type)
        {
            // Returns this, like the other Set methods, so configuration calls can be chained.
            m_config_instance_type = p_instance_type;
            return this;
        }

        // Visibile config from outside.
        public void InitAttachmentVisibilityConfig(bool p_initial_visibility)
        {
            m_config_initial_visibility = p_initial_visibility;
            // The value goes through the SelfVisibility setter, so it reaches the view at once if
            // one exists; otherwise only the flag is stored.
            SelfVisibility = m_config_initial_visibility;
        }

        // Dispose.
        public void Dispose()
        {
            // Both branches are null-checked and null their field, so a second Dispose does
            // nothing. OnRemoved ends here.
            if (AttachmentKeeper != null)
            {
                AttachmentKeeper.Dispose();
                m_attachment_keeper = null;
            }

            if (AttachmentView != null)
            {
                AttachmentView.Dispose();
                AttachmentView = null;
            }
        }

        // InstanceType
        public InstanceType InstanceType { get { return m_config_instance_type; } }

        // AttachmentType
        public AttachmentType AttachmentType { get { return m_attachment_type; } }

        // AttachmentView
        public AttachmentView AttachmentView { get { return m_attachment_view; } set { m_attachment_view = value; } }

        // Attachment keeper.
        public IAttachmentKeeper AttachmentKeeper { get { return m_attachment_keeper; } }

        // Instance id.
        public int AttachmentId { get { return m_attachment_id; } }

        // Template id of the model/prefab.
        public int AttachmentTemplateId { get { return m_attachment_template_id; } }

        // Graph manager.
        public IGraphManager GraphManager { get { return m_graph_manager; } }
        // My owner.
        public INode OwnerNode
        {
            get
            {
                // Looked up through the graph manager on every access, so changing NodeId changes
                // the owner node right away.
                return GraphManager.GetNode(m_node_id);
            }
        }

        /// <summary>
        /// DOCompleteNodePassedBy writes this as a story move reaches each node.
        /// </summary>
        public int NodeId { get { return m_node_id; } set { m_node_id = value; } }

        /// <summary>
        /// The base class only stores this value; subclasses may override it.
        /// </summary>
        public virtual int OnStoppedPriority { get { return m_on_stpped_priority; } set { m_on_stpped_priority = value; } }

        public virtual bool WillInterruptOnStopped { get { return false; } }

        public AttachmentState AttachmentState
        {
            get
            {
                return m_attachment_state;
            }
            set
            {
                m_attachment_state = value;
            }
        }

        // Visibility.
        public bool SelfVisibility
        {
            get { return m_self_visibility; }
            set
            {
                // The flag is stored even when no view exists; it is pushed to the view only when
                // one is present.
                m_self_visibility = value;
                if (AttachmentView != null)
                {
                    AttachmentView.SetGoVisibility(m_self_visibility);
                }
            }
        }

        // Position.
        public Vector3 Position
        {
            get
            {
                // Without a view, the getter logs an error and reports the origin rather than
                // throwing.
                if (AttachmentView == null)
                {
                    LogHelper.LogError("AttachmentView not exist.");
                    return Vector3.zero;
                }

                return AttachmentView.Position;
            }
        }

        // Moving path
        public List<INode> MovingPath { get { return m_moving_path; } set { m_moving_path = value; } }

        // Releas resource.
        public void Unload()
        {
            // Unlike Dispose, this calls Unload on the view and leaves the keeper untouched. It
            // also drops both trigger lists, so trigger checks that read them must not run after
            // it.
            if (GraphManager != null)
            {
                // NOT own of the RESOURCE.
                m_graph_manager = null;
            }

            if (m_trigger_list != null)
            {
                m_trigger_list.Clear();
                m_trigger_list = null;
            }

            if (m_global_trigger_list != null)
            {
                m_global_trigger_list.Clear();
                m_global_trigger_list = null;
            }

            if (AttachmentView != null)
            {
                AttachmentView.Unload();
                AttachmentView = null;
            }
        }
        // Global trigger ID.
        public IAttachment SetGlobalTrigger(int p_global_trigger_id, int p_trigger_mask)
        {
            // Mask bits: value 1 enables the global id for pass-by, checked in
            // ExecuteTravellerPassedByTrigger. Value 2 enables it for stopping, checked in
            // ExecuteTravellerStoppedTrigger. For example, a mask of 3 enables both and a mask of
            // 2 only stopping. The default id of -1 fails the > 0 test, so the all-bits default
            // mask has no effect.
            m_global_trigger_id = p_global_trigger_id;
            m_global_trigger_mask = p_trigger_mask;
            return this;
        }

        // Global triggers.
        private List<int> m_global_trigger_list;
        public int GetGlobalTrigger()
        {
            return m_global_trigger_id;
        }
        // Global trigger mask.
        public int GetGlobalTriggerMask()
        {
            return m_global_trigger_mask;
        }
        // Global trigger.
        public IAttachment SetGlobalTriggerList(int[] p_global_trigger_array)
        {
            // ToList builds a new list from the array, so later changes to the caller's array do
            // not reach it.
            m_global_trigger_list = p_global_trigger_array.ToList();
            return this;
        }
        public List<int> GetGlobalTriggerList()
        {
            return m_global_trigger_list;
        }
        // Trigger list.
        private List<int> m_trigger_list;
        public IAttachment SetTriggerList(int[] p_trigger_array)
        {
            m_trigger_list = p_trigger_array.ToList();
            return this;
        }
        public List<int> GetTriggerList()
        {
            return m_trigger_list;
        }
        // Check trigger id.
        public bool HaveTrigger(int p_trigger_id)
        {
            // Returns true if the id is in the attachment's own list or in its global list.
            // IndexOf returns -1 when the id is absent.
            if (m_trigger_list.IndexOf(p_trigger_id) >= 0)
            {
                return true;
            }
            if (m_global_trigger_list.IndexOf(p_trigger_id) >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks TriggerProxy for the nearest triggers from the attachment's own list only.
        /// Returning null when there is no proxy makes the pass-by path treat the node as having no
        /// triggers.
        /// </summary>
        public List<int> GetCurrentTrigger()
        {
            if (Proxy<TriggerProxy>.Instance == null)
            {
                LogHelper.LogError("TriggerProxy.Instance is null.");
                return null;
            }
            return Proxy<TriggerProxy>.Instance.GetNearestTrigger(m_trigger_list);
        }

        /// <summary>
        /// Checks every id in the global list, in order. It ignores the results and does not stop
        /// at a handled trigger.
        /// </summary>
        private void CheckGlobalTriggerList(TDStruct.TriggerType p_trigger_type, int p_param)
        {
            if (m_global_trigger_list == null)
            {
                return;
            }

            for (int i = 0; i < m_global_trigger_list.Count; i++)
            {
                int idTrigger = m_global_trigger_list[i];
                Proxy<TriggerProxy>.Instance.CheckTrigger(idTrigger, p_trigger_type, p_param);
            }
        }
        // Create/Destroy View.
        public virtual void CreateView(GameObject p_parent_go)
        {
            // A view is created only once; a second call logs an error and keeps the existing
            // view.
            if (m_attachment_view == null)
            {
                m_attachment_view = CreateAttachmentView();
                AttachmentView.LoadModels(m_init__template_id, p_parent_go, m_init__offset_xz, m_init__rot);
            }
            else
            {
                LogHelper.LogError("AttachmentView already exist.");
            }
        }
        public void CreateKeeperView()
        {
            if (AttachmentView != null)
            {
                // The keeper model can only be loaded after CreateView has made the view.
                AttachmentView.LoadKeeperModel();
            }
        }
        public void DestroyView()
        {
            // Only the view is disposed; the keeper stays, so CreateView can build a new view
            // later.
            if (AttachmentView != null)
            {
                AttachmentView.Dispose();
                m_attachment_view = null;
            }
            else
            {
                LogHelper.LogError("AttachmentView is null.");
            }
        }
        // Play anim.
        protected void PlayAnimation(string p_anim, WrapMode t_wrap_mode)
        {
            // This overload passes the wrap mode through the view. The single-argument overload
            // reads the Animation component directly and always loops.
            if (AttachmentView != null)
            {
                AttachmentView.PlayAnimation(p_anim, t_wrap_mode);
            }
        }
        // Rotate to init rot.
        public void ResetRotation()
        {
            if (AttachmentView != null)
            {
                AttachmentView.ResetRotation();
            }
        }
        // UpdateAppearance.
        public void UpdateAppearance()
        {
            // A hidden owner node hides the attachment whatever its state; otherwise the node
            // state decides.
            if (OwnerNode == null)
            {
                LogHelper.LogError("OwnerNode is null.");
                return;
            }
            if (!OwnerNode.SelfVisibility)
            {
                SelfVisibility = false;
                return;
            }
            OnNodeStateToSelfVisibility();
        }
        protected virtual void OnNodeStateToSelfVisibility()
        {
            // Normal, Focused and Locked show the attachment, and UnKnown hides it. Any other
            // state logs an error and leaves visibility unchanged.
            switch (OwnerNode.NodeState)
            {
                case NodeState.Normal:
                case NodeState.Focused:
                case NodeState.Locked:
                    SelfVisibility = true;
                    break;
                case NodeState.UnKnown:
                    SelfVisibility = false;
                    break;
                default:
                    LogHelper.LogError("State.Appearance not implemented.");
                    break;
            }
        }
        // Removed!.
        public virtual void OnRemoved()
        {
            if (GraphManager.IsPVE())
            {
                // In PVE, the attachment is saved with false before it is disposed;
                // DOCompleteNodePassedBy saves with true.
                PVEProxy.SaveAttachment(this, false);
            }
            Dispose();
        }
        // UI.
        public void ShowInteractionBubble_Story(string p_bubble_prefab_path, int p_story_id, bool p_is_click_to_clear)
        {
            if (AttachmentView != null)
            {
                AttachmentView.ShowInteractionBubble_Story(p_bubble_prefab_path, p_story_id, p_is_click_to_clear);
            }
            else
            {
                LogHelper.LogError("AttachmentView is null.");
            }
        }
        // Callback
        public void ShowInteractionBubble_Callback(string p_bubble_prefab_path, Action p_bubble_callback)
        {
            if (AttachmentView != null)
            {
                AttachmentView.ShowInteractionBubble_Callback(p_bubble_prefab_path, p_bubble_callback);
            }
        }
        public void ShowInteractionBubble(string p_bubble_prefab_path, DefaultBubbleAction p_default_action, object p_bubble_param_extend, bool p_is_click_to_clear)
        {

            if (AttachmentView != null)
            {
                AttachmentView.ShowInteractionBubble(p_bubble_prefab_path, p_default_action, p_bubble_param_extend, p_is_click_to_clear);
            }
            else
            {
                LogHelper.LogError("AttachmentView is null.");
            }
        }
        public void ShowInteractionBubble(string p_bubble_prefab_path, int p_clicked_trigger)
        {
            if (AttachmentView != null)
            {
                AttachmentView.ShowInteractionBubble(p_bubble_prefab_path, p_clicked_trigger);
            }
            else
            {
                LogHelper.LogError("AttachmentView is null.");
            }
            
        }
        public void HideInteractionBubble()
        {
            if (AttachmentView != null)
            {
                AttachmentView.HideInteractionBubble();
            }
        }

        public void HideTaskGuideBubble()
        {
            if (AttachmentView != null)
            {
                AttachmentView.HideTaskBubble();
            }
        }

        // Story mode
        protected float m_story_speed_per_sec = 0f;
        public void StoryMoveTo(int p_target_node_id, float p_speed_per_sec, string p_move_anim_name)
        {
            // A new story move cancels any move in progress and starts from the current owner
            // node.
            LogHelper.Log("Attachment.StoryMoveTo: " + p_target_node_id + ", " + p_speed_per_sec + ", " + p_move_anim_name);

            if (AttachmentView == null)
            {
                LogHelper.LogError("AttachmentView is null.");
                return;
            }

            m_story_speed_per_sec = p_speed_per_sec;
            m_story_move_anim_name = p_move_anim_name;

            if (MovingPath != null)
            {
                MovingPath.Clear();
            }

            // DOKill kills active tweens without completing them by default, so the old move's
            // OnComplete never reaches DOCompleteNodePassedBy and cannot advance the new path.
            AttachmentView.AttachmentRootGo.transform.DOKill();

            PlayAnimation(p_move_anim_name);

            // The path runs from the current owner node to the target, found with the keeper.
            // StoryMoveByPath treats a null or empty path as arrival and calls Stop.
            MovingPath = PathFinding.FindPath(GraphManager, OwnerNode.NodeId, p_target_node_id, AttachmentKeeper);
            StoryMoveByPath();
        }
        public virtual void Stop()
        {
            // Stop kills tweens, drops the path, and plays the Animation component's default clip.
            // StoryMoveByPath calls it when the path is done.
            if (AttachmentView.AttachmentRootGo != null)
            {
                AttachmentView.AttachmentRootGo.transform.DOKill();
            }
            MovingPath = null;
            PlayAnimation(GetDefaultAnimName());
        }
        /// <summary>
        /// Starts one leg of the move, a tween to MovingPath[0]. Its completion calls
        /// DOCompleteNodePassedBy, which starts the next leg.
        /// </summary>
        private void StoryMoveByPath()
        {
            if (MovingPath == null)
            {
                Stop();
                return;
            }

            if (MovingPath.Count <= 0)
            {
                Stop();
                return;
            }
            INode nextNode = MovingPath[0];
            Vector2 node_xz = nextNode.Position_XZ;
            // Target is the node position plus the view's node offset, at height 0, in local
            // space. For example, node (10, 5) with offset (0.5, -0.5) gives (10.5, 0, 4.5).
            Vector3 target_pos = new Vector3(node_xz.x + AttachmentView.NodeOffset_XZ.x, 0f, node_xz.y + AttachmentView.NodeOffset_XZ.y);

            UpdateRotation(target_pos);

            // Measures from the current local position to the same offset point, so the distance
            // matches the tween's path.
            float nodeDistance = CalculateNeighbourNodeDistance(
                AttachmentView.AttachmentRootGo.transform.localPosition
                , nextNode.NodeId);
            float duration = 0f;
            // Distance divided by speed gives a constant speed; for example, 4 units at 2 per
            // second takes 2 seconds. The linear ease keeps the speed even along the leg.
            duration = nodeDistance / m_story_speed_per_sec;


            var tween = AttachmentView.AttachmentRootGo.transform.DOLocalMove(target_pos, duration)
                .SetEase(Ease.Linear);
            tween.OnComplete(DOCompleteNodePassedBy);
        }
        public void DOCompleteNodePassedBy()
        {
            if (MovingPath == null)
            {
                LogHelper.LogError("KeyDotPassedby, moving.path is null.");
                return;
            }

            // The head of the path is the node just reached. NodeId is updated before the save so
            // that the save records the new node.
            INode currentNode = MovingPath[0];
            NodeId = currentNode.NodeId;

            // Save Position.
            PVEProxy.SaveAttachment(this, true);

            AttachmentView.UpdateGoName();

            // Removing the head before recursing makes the next leg target the following node. The
            // chain ends in Stop once the list is empty.
            MovingPath.RemoveAt(0);
            StoryMoveByPath();
        }

        // Travellers.
        // Passed by.
        public virtual void OnTravellerPassedBy(INode p_node)
        {
            // Only a pass over this attachment's own node counts; other nodes return quietly.
            if (OwnerNode == null)
            {
                LogHelper.LogError("OwnerDot is null: " + GetDescription());
                return;
            }

            if (OwnerNode != p_node)
            {
                return;
            }

            LogHelper.Log("Attachment.OnTravellerPassedBy ==> "
                + p_node.GetDescription() + " -- " + GetDescription());
            // The notification carries this attachment's id.
            GlobalFunction.SendNotification(ENotificationIDs.player_attachment_enter, AttachmentId);

            ExecuteTravellerPassedByTrigger(p_node);
        }
        
        /// <summary>
        /// Pass-by triggers use TriggerType.Node with parameter 2; the stopped path uses 1.
        /// Exceptions from TriggerProxy are logged and do not propagate. If CheckTrigger handles
        /// the attachment's own triggers, the method returns early. Otherwise it tries the global
        /// id, when mask bit 1 is set, and then every id in the global list.
        /// </summary>
        protected virtual void ExecuteTravellerPassedByTrigger(INode p_key_dot)
        {
            List<int> triggers = null;
            try
            {
                triggers = GetCurrentTrigger();
            }
            catch (System.Exception ex)
            {
                LogHelper.LogError("SceneObject.PassedBy.Exception.GetCurrentTrigger ==> " + ex.ToString());
            }
            // A null result from GetCurrentTrigger, or an exception while getting it, leaves
            // triggers empty and falls through to the global checks.
            if (triggers == null || triggers.Count == 0)
            {
                // No trigger, do nothing.
            }
            else
            {
                LogHelper.LogWarnning(
                    "ChapterObject.CheckTrigger.PassedBy ==> "
                    + GetDescription()
                    + " ==> "
                    + triggers
                    );
                try
                {
                    if (Proxy<TriggerProxy>.Instance.CheckTrigger(triggers, TriggerType.Node, 2))
                    {
                        // Jump out if the trigger system take care of the task,
                        // Otherwise, there will be further task arranged..
                        return;
                    }
                }
                catch (System.Exception ex2)
                {
                    LogHelper.LogError("SceneObject.PassedBy.Exception.CheckTrigger ==> " + ex2.ToString());
                }
            }

            // Bit value 1 of the mask gates the global id for pass-by.
            if (m_global_trigger_id > 0
                && (m_global_trigger_mask & 1) == 1)
            {
                LogHelper.Log("Check global trigger: " + m_global_trigger_id + " - " + m_global_trigger_mask);
                Proxy<TriggerProxy>.Instance.CheckTrigger(m_global_trigger_id,
                    TriggerType.Node, 2);
            }
            CheckGlobalTriggerList(TriggerType.Node, 2);

        }

        // Stopped.
        public virtual bool OnTravellerStopped(ITraveller p_traveller, INode p_key_dot)
        {
            // Every path returns true, so the trigger outcome below does not change what the
            // caller receives.
            if (OwnerNode == null)
            {
                LogHelper.LogError("OwnerDot is null: " + GetDescription());
                return true;
            }

            if (OwnerNode != p_key_dot)
            {
                return true;
            }
            GlobalFunction.SendNotification(ENotificationIDs.player_attachment_enter, AttachmentId);

            if (ExecuteTravellerStoppedTrigger(p_traveller, p_key_dot))
            {
                return true;
            }

            return true;
        }

        /// <summary>
        /// Click handler for the bubble that BranchLogic shows; it starts the configured branch
        /// task.
        /// </summary>
        private void BubbleClicked()
        {
            SceneInstanceCfg cfg = Singleton<SceneInstanceConfig>.instance.GetInfoById(m_attachment_id);
            if (cfg.Branch_task != 0)
            {
                BranchSceneInstance branch = Singleton<BranchSceneInstanceConfig>.instance.GetBranchSceneInstanceCfg(cfg.Branch_task);
                Proxy<BranchTaskProxy>.Instance.TriggerBranchTask(branch);
            }
        }
        /// <summary>
        /// Tries handlers in a fixed order and returns true at the first one that handles the stop.
        /// The order is: the attachment's own triggers, then BranchLogic, then the own and global
        /// triggers together, then the global id when mask bit value 2 is set. Returns false if
        /// none of them handles it.
        /// </summary>
        protected virtual bool ExecuteTravellerStoppedTrigger(ITraveller p_traveller, INode p_key_dot)
        {
            
            // Filtering works on a copy, so m_trigger_list itself is never replaced.
            List<int> tmpTriggerList = new List<int>();
            if (m_trigger_list != null)
            {
                tmpTriggerList.AddRange(m_trigger_list);
            }
            if (tmpTriggerList.Count > 0)
            {
                int trigger;
                // GetListCanTrigger returns a candidate list and may single out one trigger
                // through the out value. A positive out value is tried first; the rest of the list
                // is used only if that attempt does not handle the stop.
                tmpTriggerList = Proxy<TriggerProxy>.Instance.GetListCanTrigger(tmpTriggerList, out trigger, TriggerType.Node, 1);
                if (trigger > 0)
                {
                    LogHelper.Log("Attachment checkTrigger: " + trigger);
                    if (Proxy<TriggerProxy>.Instance.CheckTrigger(trigger, TriggerType.Node, 1))
                        return true;
                }

                if (tmpTriggerList.Count > 0)
                {
                    // The list always starts with this attachment's id, so its count is at least 1
                    // and the selection panel opens only when a conflicting trigger was added.
                    List<int> conflictList = new List<int>() { m_attachment_id };
                    SceneInstanceCfg cfg = Singleton<SceneInstanceConfig>.instance.GetInfoById(m_attachment_id);
                    // An empty conflict array, or a first entry of 0, means no conflicts are
                    // configured, and the first candidate is checked directly.
                    if (cfg.ConflictTriggerList.Length != 0 && cfg.ConflictTriggerList[0] != 0)
                    {
                        foreach (int tmpT in tmpTriggerList)
                        {
                            // For example, with candidates [12, 15] and conflicts [15, 20],
                            // conflictList becomes [id, 15], so the panel opens for the player to
                            // choose.
                            if (cfg.ConflictTriggerList.Contains(tmpT))
                            {
                                conflictList.Add(tmpT);
                            }
                        }
                        if (conflictList.Count > 1)
                        {
                            ui_trigger_select.OpenPanel(null, conflictList);
                            return true;
                        }
                    }
                    LogHelper.Log("Attachment check trigger: " + tmpTriggerList[0]);
                    // Without a conflict choice, only the first candidate is tried.
                    if (Proxy<TriggerProxy>.Instance.CheckTrigger(tmpTriggerList[0], TriggerType.Node, 1))
                        return true;
                }
            }
            // Branch tasks come after the attachment's own triggers but before any global trigger.
            if (BranchLogic())
            {
                return true;
            }

            if (m_global_trigger_list != null)
            {
                // The global ids are appended to the list returned by the first GetListCanTrigger
                // call, or to the copy of the own list when that list was empty. The second pass
                // therefore filters both sets together.
                tmpTriggerList.AddRange(m_global_trigger_list);
            }
            if (tmpTriggerList.Count > 0)
            {
                int trigger;
                tmpTriggerList = Proxy<TriggerProxy>.Instance.GetListCanTrigger(tmpTriggerList, out trigger, TriggerType.Node, 1);
                if (trigger > 0)
                {
                    LogHelper.Log("Attachment checkTrigger: " + trigger);
                    if (Proxy<TriggerProxy>.Instance.CheckTrigger(trigger, TriggerType.Node, 1))
                        return true;
                }

                if (tmpTriggerList.Count > 0)
                {
                    List<int> conflictList = new List<int>() { m_attachment_id };
                    SceneInstanceCfg cfg = Singleton<SceneInstanceConfig>.instance.GetInfoById(m_attachment_id);
                    if (cfg.ConflictTriggerList.Length != 0 && cfg.ConflictTriggerList[0] != 0)
                    {
                        foreach (int tmpT in tmpTriggerList)
                        {
                            if (cfg.ConflictTriggerList.Contains(tmpT))
                            {
                                conflictList.Add(tmpT);
                            }
                        }
                        if (conflictList.Count > 1)
                        {
                            ui_trigger_select.OpenPanel(null, conflictList);
                            return true;
                        }
                    }
                    LogHelper.Log("Attachment check trigger: " + tmpTriggerList[0]);
                    if (Proxy<TriggerProxy>.Instance.CheckTrigger(tmpTriggerList[0], TriggerType.Node, 1))
                        return true;
                }
            }

            // Bit value 2 of the mask gates the global id for stopping.
            if (m_global_trigger_id > 0 && (m_global_trigger_mask & 2) == 2)
            {
                LogHelper.Log("Attachment Check global trigger: " + m_global_trigger_id + " - " + m_global_trigger_mask);
                if (Proxy<TriggerProxy>.Instance.CheckTrigger(m_global_trigger_id,
                    TriggerType.Node, 1))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Applies only in PVE and only when the config names a branch task. Returns false if the
        /// related task is already finished or CheckBranchInstance rejects it. Otherwise, a
        /// Trigger_type of 2 starts the task at once, and any other type shows a bubble whose click
        /// calls BubbleClicked. Both of these return true.
        /// </summary>
        private bool BranchLogic()
        {
            if (!LoadingProxy.IsInPVE())
            {
                return false;
            }
            SceneInstanceCfg cfg = Singleton<SceneInstanceConfig>.instance.GetInfoById(m_attachment_id);
            if (cfg.Branch_task != 0)
            {
                BranchSceneInstance branch = Singleton<BranchSceneInstanceConfig>.instance.GetBranchSceneInstanceCfg(cfg.Branch_task);
                if (Proxy<BranchTaskProxy>.Instance.IsFinsihBranchTask(branch.Relation_task))
                {
                    return false;
                }
                if (!Proxy<BranchTaskProxy>.Instance.CheckBranchInstance(branch))
                {
                    return false;
                }
                if (branch.Trigger_type == 2)
                {
                    Proxy<BranchTaskProxy>.Instance.TriggerBranchTask(branch);
                }
                else
                {
                    SceneTemplateCfg sceneTemplate = Singleton<SceneTemplateConfig>.instance.Get(branch.Template_id);
                    // The bubble prefab path comes from the branch's scene template.
                    ShowInteractionBubble_Callback(sceneTemplate.Qipao, BubbleClicked);
                }

                return true;
            }
            return false;
        }

        // Attachments.
        // Stopped.
        public virtual bool OnAttachmentStopped(IAttachment p_src_attachment, INode p_node)
        {
            // Always returns true; a matching node only adds a log line.
            if (OwnerNode == null)
            {
                LogHelper.LogError("OwnerDot is null: " + GetDescription());
                return true;
            }

            if (OwnerNode != p_node)
            {
                return true;
            }

            LogHelper.Log("Attachment.OnAttachmentStopped ==> " + p_node.GetDescription() + " -- " + GetDescription());
            return true;
        }


        // ------- Personal attachment implement. ----------------------
        public virtual string GetDescription()
        {
            // Reads OwnerNode.NodeId, so it depends on the owner node lookup succeeding.
            return "Attachment TemplateName:"
                + GraphManager.GetAttachmentTemplateName(m_attachment_template_id)
                + " id:" + m_attachment_id + "( Template:" + m_attachment_template_id + ") at " + OwnerNode.NodeId;
        }

        // Default Animation 
        protected void PlayAnimation(string p_anim_name)
        {
            // Does nothing when the model has no Animation component; otherwise the clip plays in
            // a loop.
            Animation ani = AttachmentView.AttachmentModelGo.GetComponent<Animation>();
            if (ani == null)
                return;
            ani.Play(p_anim_name);
            ani.wrapMode = WrapMode.Loop;
        }
        protected string GetDefaultAnimName()
        {
            // Uses the name of the Animation component's default clip, which is what Stop plays.
            // Returns an empty string when the model has no Animation component.
            Animation ani = AttachmentView.AttachmentModelGo.GetComponent<Animation>();
            if (ani == null)
            {
                LogHelper.Log("Attachment's animation is null: " + AttachmentId);
                return string.Empty;
            }
            string name = ani.clip.name;
            return name;
        }

        public float CalculateNeighbourNodeDistance(Vector3 p_cur_pos, int p_2nd_node_id)
        {
            // Measure dot distance.
            INode secondNode = GraphManager.GetNode(p_2nd_node_id);
            // Returning 0 for an unknown node gives StoryMoveByPath a zero duration, so that leg
            // completes at once.
            if (secondNode == null)
            {
                LogHelper.LogError("2nd node is null: " + p_2nd_node_id);
                return 0f;
            }

            // Uses the same node-plus-offset point at height 0 that StoryMoveByPath tweens to.
            Vector3 nodePos = new Vector3(secondNode.Position_XZ.x + AttachmentView.NodeOffset_XZ.x, 0f, secondNode.Position_XZ.y + AttachmentView.NodeOffset_XZ.y);

            float distance = Vector3.Distance(p_cur_pos, nodePos);

            return distance;
        }

        public void FlashTo(float p_local_x, float p_local_y)
        {
            LogHelper.NotImplemented();
        }

        public void OnClicked()
        {
            LogHelper.NotImplemented();
        }

        public void UpdateRotation(Vector3 p_target_world_pos)
        {
            // Delegates to the view; without a view it only logs.
            if (AttachmentView != null)
            {
                AttachmentView.UpdateRotation(p_target_world_pos);
            }
            else
            {
                LogHelper.LogError("AttachmentView is null.");
            }
        }
    }
}
