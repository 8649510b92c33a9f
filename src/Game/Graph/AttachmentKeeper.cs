/*
 * Keeps saved attachment records, each holding only a scene object instance id, so they can be
 * carried over to a new level graph. AddAttachmentObject appends a record.
 * DropAllAttachmentObjects reads each record's instance config and creates a matching attachment
 * and view on one node of the given graph. Edge.IsGateLocked scans the same list for key records.
 * After Dispose the list is null.
 */
using System.Collections.Generic;
using Game.Graph;

namespace Game.Graph
{
    /// <summary>
    /// 关卡物件图拥有者，用于让外部持久记录这样的信息，在关卡图发生替换时能够方便迁移。
    /// </summary>
    public class AttachmentKeeper : IAttachmentKeeper
    {
        /// <summary>
        /// Records keep the order they were added in, and nothing stops the same id from being
        /// added twice.
        /// </summary>
        protected List<IAttachmentObject> m_attachment_object_list;
        protected IGraphManager m_graph_manager;

        public AttachmentKeeper(IGraphManager manager)
        {
            m_graph_manager = manager;
            m_attachment_object_list = new List<IAttachmentObject>();
        }

        public void Dispose()
        {
            // 清空节点
            if (AttachmentObjectList != null)
            {
                AttachmentObjectList.Clear();
                m_attachment_object_list = null;
            } // if
        } // Dispose()

        public List<IAttachmentObject> AttachmentObjectList
        {
            get { return m_attachment_object_list; }
        }

        /// <summary>
        /// 增加一个物件（仅在物件产生变换，产生新的SceneObject时需要增加）
        /// </summary>
        /// <param name="p_scene_object_instance_id"></param>
        public IAttachmentObject AddAttachmentObject(int p_scene_object_instance_id, IAttachment attachment = null)
        {
            IAttachmentObject attachment_obj = new AttachmentObject(p_scene_object_instance_id);
            AttachmentObjectList.Add(attachment_obj);
            // The attachment passed in only gets its keeper view made here; it is not stored in
            // the list.
            if (attachment != null) attachment.CreateKeeperView();
            return attachment_obj;
        }

        /// <summary>
        /// 丢弃已经保存的所有 Attachment
        /// </summary>
        /// <param name="p_graph_manager">图管理器</param>
        /// <param name="p_target_node_id">将Attachment添加至的Node ID</param>
        public void DropAllAttachmentObjects(IGraphManager p_graph_manager, int p_target_node_id)
        {
            INode target_node = p_graph_manager.GetNode(p_target_node_id);
            // The list is left unchanged, so a second call places a second set of attachments.
            AttachmentObjectList.ForEach(delegate (IAttachmentObject t_attachment_obj) {
                TDStruct.WonderlandInstanceCfg instance_excel_cfg = Singleton<WonderlandInstanceConfig>.instance.GetInstanceCfg(t_attachment_obj.InstanceId);
                IAttachment attachment = p_graph_manager.DefaultSectionManager.AddAttachment(
                    instance_excel_cfg.InstanceType,
                    (int)instance_excel_cfg.Id,
                    instance_excel_cfg.TemplateId,
                    p_node_id: p_target_node_id,
                    p_coord_x: instance_excel_cfg.RelCoord[0],
                    p_coord_y: instance_excel_cfg.RelCoord[1],
                    p_rot: instance_excel_cfg.Rot);
                attachment.CreateView(p_graph_manager.GetLayerGo(LayerEnum.Attachment_Logic));
            });
        }
    }
}
