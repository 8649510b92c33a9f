/*
 * Keeps the list of attachments for one graph and routes work on them through it. Every
 * AddAttachment overload ends in the seven-argument form, which asks the graph manager to create
 * an attachment of a numeric type, initializes it with node, coordinates and rotation, and appends
 * it to the shared list. The config overloads then set trigger lists and instance type and, in PVE
 * with saving requested, archive it through PVEProxy. Traveller events, bubble hiding and view
 * creation or destruction go to the whole list, while OnTravellerStopped runs only one node's
 * attachments in priority order and stops at the first that refuses passage.
 */
namespace Game.Graph
{
    using System.Collections.Generic;
    using UnityEngine;

    public class AttachmentManager : IAttachmentManager
    {
        protected IGraphManager m_graph_manager;
        protected ISectionManager m_section_manager;
        /// <summary>
        /// Holds every attachment added through this manager; lookups scan it linearly, deletions
        /// remove from it, and Unload empties it.
        /// </summary>
        protected List<IAttachment> m_attachment_list;
        /// <summary>
        /// Scratch buffer reused by each OnTravellerStopped call to hold one node's attachments
        /// while they are sorted and run; it is cleared at the start of every call, so its content
        /// means something only during that call.
        /// </summary>
        protected List<IAttachment> m_on_stopped_execution_list;

        public AttachmentManager(IGraphManager p_graph_manager, ISectionManager p_section_manager)
        {
            m_graph_manager = p_graph_manager;
            m_section_manager = p_section_manager;

            m_attachment_list = new List<IAttachment>();
            m_on_stopped_execution_list = new List<IAttachment>();
        }

        /// <summary>
        /// public IAttachment获取方式, 实例化只能通过private m_attachment_list
        /// </summary>
        public List<IAttachment> AttachmentList
        {
            get { return m_attachment_list; }
        }

        public void Unload()
        {
            if (m_attachment_list != null)
            {
                // Each attachment releases its own resources before the list is cleared, so
                // afterwards lookups find nothing and the broadcast methods do nothing.
                m_attachment_list.ForEach(t_attachment =>
                {
                    t_attachment.Unload();
                });

                m_attachment_list.Clear();
            }
        }

        public List<IAttachment> GetAttachmentsByNode(INode p_node)
        {
            // A null node yields null rather than an empty list, so callers need to handle both
            // results.
            if (p_node == null)
            {
                LogHelper.LogError("Node not exist.");
                return null;
            }

            List<IAttachment> attachment_list = new List<IAttachment>();

            for (int i = 0; i < this.AttachmentList.Count; i++)
            {
                IAttachment attachment = this.AttachmentList[i];

                // Matching is by reference to the owner node object, not by a node id.
                if (attachment.OwnerNode == p_node)
                {
                    attachment_list.Add(attachment);
                }
            }

            return attachment_list;
        }

        public IAttachment GetAttachment(int p_attachment_id)
        {
            // Returns the first attachment with the id, or null when none matches.
            for (int i = 0; i < m_attachment_list.Count; i++)
            {
                IAttachment tAttachment = m_attachment_list[i];

                if (tAttachment.AttachmentId == p_attachment_id)
                {
                    return tAttachment;
                }
            }

            return null;
        }

        //p_save_archive
        //true: attachment's archive relies attachmentarchiveproxy
        public IAttachment AddAttachment(int p_scene_instance_excel_config_id, bool p_save_archive)
        {
            TDStruct.SceneInstanceCfg excel_config = Singleton<SceneInstanceConfig>.instance.GetInfoById(p_scene_instance_excel_config_id);

            // The owner node id is composed from the config's chapter and inner ids, and the
            // rotation is the config's own.
            return AddAttachment(excel_config, p_save_archive, excel_config.Rot, Game.PVE.PVEManager.ComposeId(excel_config.OwnerDotChapterId, excel_config.OwnerDotInnerId));
        }

        public IAttachment AddAttachment(TDStruct.SceneInstanceCfg p_excel_config, bool p_save_archive)
        {
            int rot = p_excel_config.Rot;
            int node_id = Game.PVE.PVEManager.ComposeId(p_excel_config.OwnerDotChapterId, p_excel_config.OwnerDotInnerId);

            return AddAttachment(p_excel_config, p_save_archive, rot, node_id);
        }

        public IAttachment AddAttachment(TDStruct.SceneInstanceCfg p_excel_config, bool p_save_archive, int p_rot, int p_node_id)
        {
            // Factory type 0 is used for scene-instance configs; the setters are chained on the
            // returned attachment, so they run after Init and after it is already in the list.
            IAttachment attachment = AddAttachment(0, (int)p_excel_config.Id, p_excel_config.TemplateId, p_node_id,
                            p_excel_config.RelCoord[0], p_excel_config.RelCoord[1], p_rot)
                            .SetTriggerList(p_excel_config.TriggerList)
                            .SetGlobalTriggerList(p_excel_config.GlobalTriggerList)
                            .SetInstanceType((Game.PVE.InstanceType)p_excel_config.InstanceType);

            // Archiving needs both a PVE graph and the caller's request; otherwise the attachment
            // lives only in memory.
            if (m_graph_manager.IsPVE() && p_save_archive)
            {
                Game.PVE.PVEProxy.SaveAttachment(attachment, true);
            }

            return attachment;
        }

        public IAttachment AddAttachment(TDStruct.BranchSceneInstance p_excel_config, bool p_save_archive, int p_rot, int p_node_id)
        {
            // Branch instances use factory type 20, empty trigger and global trigger lists and the
            // BranchTaskUse instance type instead of values from the config.
            IAttachment attachment = AddAttachment(20, p_excel_config.Id, p_excel_config.Template_id, p_node_id,
                            p_excel_config.Rel_coord[0], p_excel_config.Rel_coord[1], p_rot)
                            .SetTriggerList(new int[0])
                            .SetGlobalTriggerList(new int[0])
                            .SetInstanceType(Game.PVE.InstanceType.BranchTaskUse);

            if (m_graph_manager.IsPVE() && p_save_archive)
            {
                Game.PVE.PVEProxy.SaveAttachment(attachment, true);
            }

            return attachment;
        }

        public IAttachment AddAttachment(int p_attachment_type, int p_object_id, int p_template_id, int p_node_id, float p_coord_x, float p_coord_y, float p_rot)
        {
            IAttachment attachment = m_graph_manager.CreateAttachment(p_attachment_type);

            // Init runs before the attachment joins the list, so code walking the list sees it
            // already initialized.
            attachment.Init(p_object_id, p_template_id, p_node_id, p_coord_x, p_coord_y, p_rot);

            m_attachment_list.Add(attachment);

            return attachment;
        }

        public void DeleteAttachment(int p_attachment_id)
        {
            // Walking backwards lets RemoveAt run without skipping the next element; every
            // attachment with the id is removed, not only the first, and OnRemoved runs on each
            // after it has left the list.
            for (int i = m_attachment_list.Count - 1; i >= 0; i--)
            {
                IAttachment tAttachment = m_attachment_list[i];

                if (tAttachment.AttachmentId == p_attachment_id)
                {
                    m_attachment_list.RemoveAt(i);
                    tAttachment.OnRemoved();
                }
            }
        }

        public void DeleteAttachment(IAttachment p_attachment)
        {
            // Same backward removal, matched by reference; an instance added twice is removed
            // twice and gets OnRemoved twice.
            for (int i = m_attachment_list.Count - 1; i >= 0; i--)
            {
                IAttachment tAttachment = m_attachment_list[i];

                if (tAttachment == p_attachment)
                {
                    m_attachment_list.RemoveAt(i);
                    tAttachment.OnRemoved();
                }
            }
        }

        public void HideInteractionBubble()
        {
            m_attachment_list.ForEach(t_attachment =>
            {
                t_attachment.HideInteractionBubble();
            });
        }

        public void OnTravellerPassedBy(INode p_key_dot)
        {
            m_attachment_list.ForEach(p_chapter_object =>
            {
                p_chapter_object.OnTravellerPassedBy(p_key_dot);
            });
        }

        /// <returns>true: traveller can pass, false: traveller cannot pass</returns>
        public virtual bool OnTravellerStopped(ITraveller p_traveller, INode p_key_dot)
        {
            // A node with no attachments leaves the buffer empty, the loop never runs and the
            // traveller may pass.
            m_on_stopped_execution_list.Clear();

            AttachmentList.ForEach(t_attachment =>
            {
                if (t_attachment.OwnerNode == p_key_dot)
                {
                    m_on_stopped_execution_list.Add(t_attachment);
                }
            });

            // Sorting ascending by OnStoppedPriority makes lower values run first.
            m_on_stopped_execution_list.Sort(AttachmentComparison);

            bool t_can_pass = true;

            for (int i = 0; i < m_on_stopped_execution_list.Count; i++)
            {
                IAttachment tAttachment = m_on_stopped_execution_list[i];

                // The first refusal ends the loop, so later attachments are not asked. Example:
                // priorities 1, 2 and 5 where the one at 2 returns false: 1 and 2 run, 5 is
                // skipped, and the result is false.
                if (tAttachment.OnTravellerStopped(p_traveller, p_key_dot))
                {
                    t_can_pass = true;
                }
                else
                {
                    t_can_pass = false;
                    break;
                }
            }

            return t_can_pass;
        }

        public void CreateView()
        {
            // All views share one parent object, the section manager's Attachment_Logic layer.
            GameObject t_parent_go = m_section_manager.GetLayerGo(LayerEnum.Attachment_Logic);

            m_attachment_list.ForEach(p_chapter_object =>
            {
                p_chapter_object.CreateView(t_parent_go);
            });
        }

        public void DestroyView()
        {
            m_attachment_list.ForEach(p_chapter_object =>
            {
                p_chapter_object.DestroyView();
            });
        }

        public int AttachmentComparison(IAttachment p_1st_attachment, IAttachment p_2nd_attachment)
        {
            if (p_1st_attachment == null)
            {
                LogHelper.LogError("1st is null.");
                return -1;
            }

            if (p_2nd_attachment == null)
            {
                LogHelper.LogError("2nd is null.");
                return -1;
            }

            // The difference orders lower priorities first: priorities 2 and 5 give -3, so 2 sorts
            // before 5. List.Sort is not stable, so attachments with equal priority may run in
            // either order.
            return p_1st_attachment.OnStoppedPriority - p_2nd_attachment.OnStoppedPriority;
        }
    }
}
