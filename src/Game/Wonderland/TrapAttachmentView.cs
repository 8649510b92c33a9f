/*
 * Base view for traps. It reaches its TrapAttachment through a cast, and UpdateTrapVisibility,
 * called by subclasses from their visibility override, shows the model object only while
 * TrapTriggered is true.
 */
using System;
using Game.Graph;
using UnityEngine;

namespace Game.Wonderland
{
    /// <summary>
    /// 陷阱
    /// </summary>
    public class TrapAttachmentView : AttachmentView
    {
        public TrapAttachmentView(IAttachment p_attachment)
            : base(p_attachment)
        {
        }

        /// <summary>
        /// Null when the attachment is not a TrapAttachment, because of the as cast.
        /// </summary>
        protected TrapAttachment TrapAttachment { get { return this.Attachment as TrapAttachment; } }

        protected void UpdateTrapVisibility()
        {
            if (this.TrapAttachment.TrapTriggered)
            {
                this.AttachmentModelGo.SetActive(true);
            }
            else
            {
                this.AttachmentModelGo.SetActive(false);
            }
        }

        protected override void LoadModelCallback(String p_res_name, GameObject p_go)
        {
            base.LoadModelCallback(p_res_name, p_go);
        }
    }
}
