/*
 * Key lying on a graph node, picked up either by the player or by a passing monster. When the
 * traveller stops on it, the key id joins the player's keeper, the attachment is deleted, the
 * reward panel opens with the id and the wonderland UI is told to refresh. A box or visible
 * monster takes the key only if it carries nothing yet. OnRemoved plays a pickup effect and floats
 * the model up before calling Dispose.
 */
using DG.Tweening;
using Game.Graph;
using G = Game.Graph;

namespace Game.Wonderland
{
    public class KeyAttachment : WonderlandAttachment
    {
        public KeyAttachment(
            G.IGraphManager p_graph_manager, int p_attachment_type)
            : base(p_graph_manager, p_attachment_type)
        {
            OnStoppedPriority = 7;
        }

        public override bool WillInterruptOnStopped { get { return false; } }

        public KeyType KeyType
        {
            get
            {
                // The key type is not stored on the attachment; it is looked up on each read from
                // the instance config by AttachmentId, and its InstanceParam is cast to KeyType.
                var var_instance_info = Singleton<WonderlandInstanceConfig>.instance.GetInstanceCfg(AttachmentId);
                return (KeyType)var_instance_info.InstanceParam;
            }
        }

        public override void OnRemoved()
        {
            LogHelper.Log("KeyAttachment.OnRemoved()");

            if (AttachmentView != null)
            {
                var go = AttachmentView.AttachmentModelGo;
                if (go != null)
                {
                    // Stops tweens already running on the model without completing them, so the
                    // rise starts from where the model is now.
                    go.transform.DOKill(false);
                }

                AttachmentView.ShowGeneralFx("e_pve_xunshuikey_get", AttachmentView.LoadGeneralFxCallback);
                if (go == null)
                {
                    Dispose();
                    return;
                }
                // Moves one unit up over one second, so a local y of 0.5 ends at 1.5. Dispose
                // waits for the tween, so the model stays visible until it ends. Without a view or
                // a model, Dispose runs at once.
                var pos_tweener = go.transform.DOLocalMove(go.transform.localPosition + UnityEngine.Vector3.up * 1f, 1.0f);
                pos_tweener.SetEase(DG.Tweening.Ease.Linear);
                pos_tweener.OnComplete(() =>
                    {
                        Dispose();
                    }
                 );

            }
            else
            {
                Dispose();
            }


        }

        public override bool OnTravellerStopped(ITraveller p_traveller, INode p_key_dot)
        {

            LogHelper.Log("KeyAttachment.OnTravellerStopped: "
                + p_traveller.GetDescription()
                + " ==> "
                + GetDescription());

            GraphManager.PlayerTraveller.AttachmentKeeper.AddAttachmentObject(AttachmentId, null);
            GraphManager.DeleteAttachment(this);

            GlobalFunction.OpenPanel("ui_wonder_reward", AttachmentId);

            // 更新钥匙界面
            GlobalFunction.SendNotification(ENotificationIDs.ui_wonderland_update);


            return true; 
        }

        public override bool OnAttachmentStopped(IAttachment p_src_attachment, INode p_node)
        {
            if (p_src_attachment.AttachmentType == PVE.AttachmentType.Wonderland_BoxMonster
                || p_src_attachment.AttachmentType == PVE.AttachmentType.Wonderland_VisibleMonster)
            {
                // A monster whose keeper already holds an object leaves the key on the node; an
                // empty one stores it, passing itself as the second argument.
                if (p_src_attachment.AttachmentKeeper.AttachmentObjectList.Count == 0)
                {
                    p_src_attachment.AttachmentKeeper.AddAttachmentObject(AttachmentId, p_src_attachment);
                    GraphManager.DeleteAttachment(this);
                    return true;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        public override string GetDescription()
        {
            return "KeyAttachment ==> " + base.GetDescription();
        }
    }
}
