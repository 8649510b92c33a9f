/*
 * Removes a defeated visible monster: its AttachmentKeeper's objects are dropped on the monster's
 * node first, then the monster is deleted through WonderlandManager.Instance.
 */
using Game.Graph;

namespace Game.Wonderland.Event
{
    internal class MonsterDefeatedEvent
    {
        public MonsterDefeatedEvent()
        {
        }

        public static void Execute(IWonderlandManager p_wonderland_manager, IVisibleMonsterAttachment p_monster_attachment)
        {
            LogHelper.Log("MonsterDefeatedEvent.Execute()");

            IAttachment t_monster = p_monster_attachment as IAttachment;
            t_monster.AttachmentKeeper.DropAllAttachmentObjects(p_wonderland_manager, t_monster.NodeId);

            WonderlandManager.Instance.DeleteAttachment(t_monster);
        }
    }
}
