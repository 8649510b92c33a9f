/*
 * View for a portal. It plays a start effect at the portal and a finish effect placed at the
 * destination node. When it hides or shows the portal, it toggles both the model object and the
 * root object, each only when present.
 */
using UnityEngine;
using Game.Graph;

namespace Game.Wonderland
{
    public class PortalAttachmentView : AttachmentView
    {
        protected INode m_portal_finish_node;

        public PortalAttachmentView(IAttachment p_attachment)
            : base(p_attachment)
        {

        }

        public void ShowPortalStartFx()
        {
            string t_fx_name = "e_pve_chuansong_start";
            ShowGeneralFx(t_fx_name);
        }

        /// <summary>
        /// The destination is stored before the effect starts loading because
        /// LoadPortalFinishFxCallback reads it after the load completes.
        /// </summary>
        public void ShowPortalFinishFx(INode p_dst_node)
        {
            m_portal_finish_node = p_dst_node;

            string t_fx_name = "e_pve_chuansong_over";
            ShowGeneralFx(t_fx_name, LoadPortalFinishFxCallback);
        }

        /// <summary>
        /// After the shared effect handling, moves the loaded effect to the destination node's
        /// world position.
        /// </summary>
        private void LoadPortalFinishFxCallback(string p_res_name, GameObject p_go)
        {
            LoadGeneralFxCallback(p_res_name, p_go);

            // Set pos
            p_go.transform.position = m_portal_finish_node.Position;
        }


        protected override void SetAttachmentGoVisibility(bool p_visible)
        {
            if (m_attachment_model_go != null)
            {
                m_attachment_model_go.SetActive(p_visible);
            }
            if (m_attachment_root_go != null)
            {
                m_attachment_root_go.SetActive(p_visible);
            }
        }


    }
}
