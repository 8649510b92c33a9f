/*
 * A graph attachment for the PVE chapter map. Its Init overload combines chapter and inner dot ids
 * into one node id before calling the base Init. It carries an instance parameter that stays -1
 * until InitInstanceParam sets it. The traveller callbacks pass straight to the base class, and
 * OnUpdateCountDown is an empty hook for subclasses.
 */
using DG.Tweening;
using Game.Graph;
using NetProtocal;
using UnityEngine;

namespace Game.PVE
{
    /// <summary>
    /// 章节物件
    /// </summary>
    public class ChapterObject : Attachment, IChapterObject
    {
        protected int m_instance_param = -1;

        public ChapterObject(IGraphManager p_graph_manager, int p_attachment_type)
            : base(p_graph_manager, p_attachment_type)
        {
        }

        public void Init(int p_object_id, int p_template_id, int p_chapter_id, int p_inner_id, float p_coord_x, float p_coord_y, float p_rot)
        {
            Init(p_object_id, p_template_id, Game.PVE.PVEManager.ComposeId(p_chapter_id, p_inner_id), p_coord_x, p_coord_y, p_rot);
        }

        public virtual IAttachment InitInstanceParam(int p_instance_param)
        {
            m_instance_param = p_instance_param;
            // Returns this so the call can be chained onto creation.
            return this;
        }

        public int InstanceParam
        {
            get { return m_instance_param; }
        }

        public IPVEManager PVEManager
        {
            get { return GraphManager as IPVEManager; }
        }

        public override void OnTravellerPassedBy(INode p_key_dot)
        {
            base.OnTravellerPassedBy(p_key_dot);
        }

        public override bool OnTravellerStopped(ITraveller p_traveller, INode p_key_dot)
        {
            return base.OnTravellerStopped(p_traveller, p_key_dot);
        }

        public virtual void OnUpdateCountDown()
        {
        }
    }
}
