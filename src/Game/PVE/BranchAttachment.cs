/*
 * Map attachment that starts branch tasks when a traveller stops on its node. OnTravellerStopped
 * reads the branch scene config for AttachmentId. Depending on that config, it either triggers the
 * task at once or shows an interaction bubble whose click handler, BubbleClicked, triggers the
 * task later. The passed-by, count-down and trigger hooks do nothing, and stopping always returns
 * false.
 */
using Game.Graph;

namespace Game.PVE
{
    public class BranchAttachment : ChapterObject
    {
        public BranchAttachment(Game.Graph.IGraphManager p_graph_manager, int p_attachment_type)
            : base(p_graph_manager, p_attachment_type)
        {

        }
        protected override void ExecuteTravellerPassedByTrigger(Game.Graph.INode p_key_dot)
        {
        }
        protected override bool ExecuteTravellerStoppedTrigger(ITraveller p_traveller, INode p_key_dot)
        {
            return false;
        }
        public override void OnTravellerPassedBy(INode p_key_dot)
        {
        }
        public override bool OnTravellerStopped(ITraveller p_traveller, INode p_key_dot)
        {
            UnityEngine.Debug.Log("################ " + AttachmentId);

            TDStruct.BranchSceneInstance l_instance = Singleton<BranchSceneInstanceConfig>.instance.GetBranchSceneInstanceCfg(AttachmentId);
            // Trigger type 2 skips the bubble and starts the task directly; every other type goes
            // through the template's cue settings.
            if (l_instance.Trigger_type == 2)
            {
                Proxy<BranchTaskProxy>.Instance.TriggerBranchTask(l_instance);
            }
            else
            {
                TDStruct.SceneTemplateCfg l_template_cfg = Singleton<SceneTemplateConfig>.instance.Get(l_instance.Template_id);
                // The proxy check picks which cue field applies: CueType2 with the template's own
                // bubble name (or the fixed fallback name) when the check passes, and CueType with
                // the fixed name otherwise. Cue values other than 1 or 3 show no bubble.
                if (Proxy<BranchTaskProxy>.Instance.CheckBranchInstance(l_instance) == true)
                {
                    if (l_template_cfg.CueType2 == 3 || l_template_cfg.CueType2 == 1)
                    {
                        string buff = l_template_cfg.Qipao;
                        if (string.IsNullOrEmpty(buff))
                            buff = "s_tb_duihua";
                        ShowInteractionBubble_Callback(buff, BubbleClicked);
                    }
                }
                else
                {
                    if (l_template_cfg.CueType == 3 || l_template_cfg.CueType == 1)
                        ShowInteractionBubble_Callback("s_tb_duihua", BubbleClicked);
                }
            }
            return false;
        }
        /// <summary>
        /// Re-reads the config by AttachmentId at click time rather than keeping the instance seen
        /// at the stop.
        /// </summary>
        private void BubbleClicked()
        {
            TDStruct.BranchSceneInstance l_instance = Singleton<BranchSceneInstanceConfig>.instance.GetBranchSceneInstanceCfg(AttachmentId);
            Proxy<BranchTaskProxy>.Instance.TriggerBranchTask(l_instance);
        }

        public override void OnUpdateCountDown()
        {
        }
    }//Class end
}//namespace end
